using UnityEngine;

// A kitchen-item group that unlocks the first `capacity` of its slots and shares its upgrade values with them.
public class meApplianceGroup : meKitchenItems
{
	public override void SetValuestoStations()
	{
		SetCurrentUpgrade();
		EnableSlots();
	}

	public override void OnTutorialStart()
	{
		SetCurrentUpgrade();
		defaultValue.processTime = 1;
		defaultValue.burningTime = 1;
		EnableSlots();
	}

	protected virtual GameObject[] Slots()
	{
		return System.Array.ConvertAll(GetComponentsInChildren<meStationBase>(true), s => s.gameObject);
	}

	public void EnableSlots()
	{
		GameObject[] slots = Slots();
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i].GetComponent<meStationBase>().SetInitValues(i < defaultValue.capacity, defaultValue);
		}
	}
}
