/*
 * Gives an add-on to the items in a list that CanTake accepts: cooked single items whose recipe
 * allows an add-on they lack, or combos likewise lacking one. A single item whose next process is
 * this processID is also advanced with ProcessDone. Applying at least one add-on during the
 * in-game tutorial reports a completed step.
 */
using UnityEngine;
using System.Collections.Generic;

public class meSupplements : MonoBehaviour
{
	public int processID;

	protected virtual bool CanTake(meFoodItem f)
	{
		return f.currentFoodState == meFoodItem.iStates.COOKED && f.foodItem.hasAddOn && !f.hasAddOn;
	}

	protected virtual bool CanTake(meComboFoodItem c)
	{
		return c.comboItem.hasAddOn && !c.hasAddOn;
	}

	protected virtual void AddOn(meFoodItem f)
	{
		f.hasAddOn = true;
		if (f.nextPID == processID)
		{
			f.ProcessDone(processID);
		}
	}

	protected virtual void AddOn(meComboFoodItem c)
	{
		c.hasAddOn = true;
	}

	public bool alreadyHasAddon(List<meFoodItem> items)
	{
		// True when no item can take an add-on, including for an empty list.
		return !items.Exists(CanTake);
	}

	public bool alreadyHasAddon(List<meComboFoodItem> items)
	{
		return !items.Exists(CanTake);
	}

	public void SetItemForAddon(List<meFoodItem> items)
	{
		List<meFoodItem> taking = items.FindAll(CanTake);
		taking.ForEach(AddOn);
		AddOnDone(taking.Count);
	}

	public void SetItemForAddon(List<meComboFoodItem> items)
	{
		List<meComboFoodItem> taking = items.FindAll(CanTake);
		taking.ForEach(AddOn);
		AddOnDone(taking.Count);
	}

	void AddOnDone(int count)
	{
		if (count > 0 && meGameController.controller.isInGameTutorial())
		{
			meTutorialHandler.onProcessComplete();
		}
	}
}
