/*
 * A topping station for Coastal dishes and combos. It accepts only untopped food and stamps its
 * stationId on it as the topping.
 */
using UnityEngine;

// Coastal topping station: stationId 1 adds salad, 2 adds rice.
public class meSaladAndRiceStation : meSupplements
{
	public int stationId;

	protected override bool CanTake(meFoodItem f)
	{
		// Only cooked dishes with no topping qualify, so a dish can take just one topping.
		return f.currentFoodState == meFoodItem.iStates.COOKED && f.coastal_AddOn == 0;
	}

	protected override bool CanTake(meComboFoodItem c)
	{
		return c.coastalAddonId == 0;
	}

	protected override void AddOn(meFoodItem f)
	{
		f.coastal_AddOn = stationId;
	}

	protected override void AddOn(meComboFoodItem c)
	{
		c.coastalAddonId = stationId;
	}

	public void activateVfx()
	{
		// Looks for a child named "Effects" and does nothing if there is none.
		Transform vfx = transform.Find("Effects");
		if (vfx != null)
		{
			vfx.gameObject.SetActive(true);
		}
	}
}
