/*
 * Base for kitchen appliances. While enabled, it hooks SetValuestoStations to the in-game event
 * and OnTutorialStart to tutorial start; both are empty here and are overridden by stations.
 * SetCurrentUpgrade copies process time, burning time and capacity for the player's upgrade level
 * into defaultValue, and an inactive appliance gets zero capacity.
 */
using UnityEngine;

public class meKitchenItems : MonoBehaviour {

	public int processID;
	public bool isActivated=false;

	public Upgrades defaultValue;
	public Upgrades[] upgrades;
	public int iActiveLvl;

	public meStationBase[] stations;

	//Activate Chopping table
	public void Activate()
	{
		isActivated= true;
	}

	void OnDisable()
	{
		Events.onInGame -= SetValuestoStations;
		meTutorialHandler.onTutorialStart -= OnTutorialStart;
	}
	void OnEnable()
	{
		Events.onInGame += SetValuestoStations;
		meTutorialHandler.onTutorialStart += OnTutorialStart;
	}
	
	public void SetCurrentUpgrade()
	{
		//Take Upgrade value and pass to the station
		PlayerData.ItemUpgrades itemUpgrades  = meGameController.controller.GetApplianceUpgrade(processID, upgrades.Length-1);
		int upgradeLevel = itemUpgrades.upgradeLevel;

		//Add Upgrade Data to Child Station
		defaultValue.processTime =  upgrades[upgradeLevel].processTime;
		defaultValue.burningTime = upgrades[upgradeLevel].burningTime;
		defaultValue.capacity = upgrades[upgradeLevel].capacity;
		DisableifnotAvailforLevel();
	}
	//Called from outside to update upgrades
	public void DisableifnotAvailforLevel()
	{
		if(!isActivated)
		{
			defaultValue.capacity=0;
		}
	}

	public virtual void SetValuestoStations()
	{
	}

	public virtual void OnTutorialStart()
	{
	}
}
