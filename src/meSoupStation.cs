/*
 * A soup station's settings: timings and capacity come from its appliance upgrade level. Capacity
 * is zero until Activate is called. The values are pushed to the sibling meSoup, and tutorial
 * starts cut both timings to 1.
 */
using UnityEngine;

public class meSoupStation : meMiddleBase
{
	public bool isActivated = false;

	public void Activate()
	{
		isActivated = true;
	}

	public override void SetValuestoStations()
	{
		SetCurrentUpgrade();
		GetComponent<meSoup>().SetInitValues(isActivated, defaultValue);
	}

	public override void OnTutorialStart()
	{
		SetCurrentUpgrade();
		// Tutorial timings override the upgrade values to one unit each.
		defaultValue.processTime = 1;
		defaultValue.burningTime = 1;
		GetComponent<meSoup>().SetInitValues(isActivated, defaultValue);
	}

	public void SetCurrentUpgrade()
	{
		PlayerData.ItemUpgrades itemUpgrades = meGameController.controller.GetApplianceUpgrade(processID, upgrades.Length - 1);
		int upgradeLevel = itemUpgrades.upgradeLevel;
		// The stored upgradeLevel indexes upgrades directly, so it must stay within the array.
		defaultValue.processTime = upgrades[upgradeLevel].processTime;
		defaultValue.burningTime = upgrades[upgradeLevel].burningTime;
		// An inactive station gets capacity 0, which keeps it from taking food.
		defaultValue.capacity = isActivated ? upgrades[upgradeLevel].capacity : 0;
	}
}
