/*
 * Dipping appliance that reads its upgrade level and enables that many dipping storage pots in the
 * Coastal kitchen. On in-game start it runs SetCurrentUpgrade, then GetCurrentChilds; the tutorial
 * variant forces process and burning time to 1 between the two. An inactive station gets zero
 * capacity and a disabled collider, and Activate hides the lock.
 */
using UnityEngine;

public class meDippingStation : meMiddleBase {

	//---Isinitial Chopping Is Available for Current Level--
	public bool isActivated=false;
	//---Isinitial Chopping Is Available for Current Level--

	//Activate Chopping table
	public void Activate()
	{
		isActivated= true;
		setStationLocks();
	}
	public override void SetValuestoStations ()
	{
		SetCurrentUpgrade();
		GetCurrentChilds();
	}
	//Called Only first Time of Tutorial
	public override void OnTutorialStart ()
	{
		SetCurrentUpgrade();
		defaultValue.processTime = 1;
		defaultValue.burningTime = 1;
		GetCurrentChilds();
	}
	public void SetCurrentUpgrade()
	{
		// upgrades.Length-1 is passed as the top level, and the returned upgradeLevel indexes
		// upgrades.
		PlayerData.ItemUpgrades itemUpgrades  = meGameController.controller.GetApplianceUpgrade(processID, upgrades.Length-1);
		int upgradeLevel = itemUpgrades.upgradeLevel;
		defaultValue.processTime = upgrades[upgradeLevel].processTime;
		defaultValue.capacity = upgrades[upgradeLevel].capacity;
		DisableifnotAvailforLevel();
	}
	public void DisableifnotAvailforLevel()
	{
		if(!isActivated)
		{
			defaultValue.capacity=0;
			GetComponent<BoxCollider>().enabled=false;
		}
		else
		{
			GetComponent<BoxCollider>().enabled=true;
		}
	}
	public void GetCurrentChilds()
	{
		int i=0;
		// The cast throws if the kitchen controller is not a meCoastalKitchenController.
		meCoastalKitchenController kitchenController = (meCoastalKitchenController)meSectionGeomatry.geomatry.kitchenController;
		if(defaultValue.capacity==0)
		{
			this.GetComponent<meDipping>().SetInitValues(false);
		}
		else
		{
			this.GetComponent<meDipping>().SetInitValues(true);
			for(var f=0;f<kitchenController.dippingStoragePot.Length;f++)
			{
				// Pots below capacity are enabled and the rest disabled; for example, capacity 2
				// with four pots enables pots 0 and 1.
				if(i<defaultValue.capacity){
					kitchenController.dippingStoragePot[i].GetComponent<meDippingContainer>().SetInitValues(true);
				}
				else{
					kitchenController.dippingStoragePot[i].GetComponent<meDippingContainer>().SetInitValues(false);
				}
				i+=1;
			}
		}
	}

	//Set Lock On Chopping Stations
	private void setStationLocks()
	{
		Transform lock_t = this.gameObject.transform.Find("Lock");
		
		if(lock_t!=null)
		{
			lock_t.gameObject.SetActive(!isActivated);
		}
	}
}
