/*
 * Tapping the bin discards one held thing, counts it in analytics and drives the trash tutorial.
 * Nothing happens when the hands hold nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class meDustbin : MonoBehaviour
{
	public void ThrowItem()
	{
		if (!ThrowHeldItem())
		{
			return;
		}
		meGameController.controller.pluginManager.analytics.ItemTrashCount++;
		// Either form of trash tutorial counts the throw as its completed step.
		if (UIRoot.root.tutorial.isTrashTutorial || meGameController.controller.isTrashTutorialRunning())
		{
			meTutorialHandler.onProcessComplete();
		}
		// Only the UI trash tutorial restores the trash objects, ends itself and records the burn
		// tutorial as finished.
		if (UIRoot.root.tutorial.isTrashTutorial)
		{
			TutorialController.Instance.ReactivateTrashObjects();
			UIRoot.root.tutorial.isTrashTutorial = false;
			meGameController.CuisineInfo.isBurnTutorialFinish = true;
		}
	}

	// Drops one held thing, burnt food first, then food, a combo, a drink.
	bool ThrowHeldItem()
	{
		meContainer hands = meContainer.Contain;
		List<meFoodItem> foods = new List<meFoodItem>();
		meDrink drink = null;
		foreach (GameObject plate in hands.plates)
		{
			foods.AddRange(plate.GetComponentsInChildren<meFoodItem>());
			// Only the first drink found across the plates is kept.
			if (drink == null) drink = plate.GetComponentInChildren<meDrink>();
		}
		if (foods.Count > 0)
		{
			// A burnt dish is thrown first; otherwise the first food found is thrown.
			meFoodItem food = foods.Find(f => f.currentFoodState == meFoodItem.iStates.BURENED) ?? foods[0];
			meContainer.DeactivatePlates(food);
			DestroyImmediate(food.gameObject);
			return true;
		}
		List<meComboFoodItem> combos = hands.getComboItemFromHand();
		if (combos.Count > 0)
		{
			meContainer.DeactivatePlate(combos[0].comboItem.comboID, true);
			return true;
		}
		if (drink != null)
		{
			// The drink's parent is the hand object, which is hidden once the drink is destroyed.
			GameObject hand = drink.transform.parent.gameObject;
			meContainer.DestroyDrink(hand);
			hand.SetActive(false);
			return true;
		}
		return false;
	}
}
