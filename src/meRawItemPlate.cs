using UnityEngine;

// A plate of raw ingredient in the kitchen; it can be tapped only while it holds an item.
public class meRawItemPlate : MonoBehaviour
{
	public meFoodItem FoodItem
	{
		get { return getItem(); }
	}

	void OnEnable()
	{
		Events.onLevelDataLoaded += CheckItemOnPlate;
	}

	void OnDisable()
	{
		Events.onLevelDataLoaded -= CheckItemOnPlate;
	}

	public meFoodItem getItem()
	{
		return GetComponentInChildren<meFoodItem>();
	}

	public void CheckItemOnPlate()
	{
		GetComponent<BoxCollider>().enabled = getItem() != null;
	}
}
