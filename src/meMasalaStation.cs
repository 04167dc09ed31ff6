/*
 * Spice-mixing appliance that applies its upgraded process time and capacity, then enables the
 * meMasalaMix and that many spice storage pots. SetValuestoStations and OnTutorialStart both run
 * SetCurrentUpgrade and then GetCurrentChilds, with the tutorial forcing process and burning time
 * to 1 between them.
 */
using UnityEngine;

public class meMasalaStation : meMiddleBase {
	
	//---Isinitial Chopping Is Available for Current Level--
	public bool isActivated=false;
	//---Isinitial Chopping Is Available for Current Level--

	//Activate Chopping table
	public void Activate()
	{
		isActivated= true;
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
		PlayerData.ItemUpgrades itemUpgrades  = meGameController.controller.GetApplianceUpgrade(processID, upgrades.Length-1);
		int upgradeLevel = itemUpgrades.upgradeLevel;
		defaultValue.processTime = upgrades[upgradeLevel].processTime;
		defaultValue.capacity = upgrades[upgradeLevel].capacity;
		// Runs after capacity is read, so an inactive station ends with zero capacity and a
		// disabled collider.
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
		// Zero capacity disables the mixer and leaves the pots as they were; otherwise the first
		// capacity pots are enabled and the rest disabled.
		if(defaultValue.capacity==0)
		{
			this.GetComponent<meMasalaMix>().SetInitValues(false);
		}
		else
		{
			this.GetComponent<meMasalaMix>().SetInitValues(true);
			for(var f=0;f<meSectionGeomatry.geomatry.kitchenController.spicesStoragePot.Length;f++)
			{
				if(i<defaultValue.capacity){
					meSectionGeomatry.geomatry.kitchenController.spicesStoragePot[i].GetComponent<meMasalaContainer>().SetInitValues(true);
				}
				else{
					meSectionGeomatry.geomatry.kitchenController.spicesStoragePot[i].GetComponent<meMasalaContainer>().SetInitValues(false);
				}
				i+=1;
			}
		}
	}
}
