/*
 * Frying appliance that, on in-game start, copies its upgrade values into defaultValue and passes
 * them to every fry slot in the kitchen. The first capacity slots are enabled and the rest
 * disabled, and the tutorial variant forces process and burning time to 1.
 */
using UnityEngine;

public class meFryingStation : meKitchenItems
{
	// Use this for initialization
	void Start () 
	{	
	}
		
	// Update is called once per frame
	void Update () 
	{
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

	public void GetCurrentChilds()
	{
		int i=0;
		for(var f=0;f<meSectionGeomatry.geomatry.kitchenController.fryStationSpace.Length;f++)
		{
			if(i<defaultValue.capacity){
				meSectionGeomatry.geomatry.kitchenController.fryStationSpace[i].GetComponent<meStationBase>().SetInitValues(true,defaultValue);
			}
			else{
				meSectionGeomatry.geomatry.kitchenController.fryStationSpace[i].GetComponent<meStationBase>().SetInitValues(false,defaultValue);
			}
			i+=1;
		}
	}
}
