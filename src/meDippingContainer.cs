/*
 * Dipping storage container that merges its item with a matching cooked item into a combo.
 * CheckItemForCombo asks meCustomerGenerator whether the two combine. If they do, it builds the
 * combo object and parents it to the matched item's hand through TransformItem, then clears the
 * station and destroys the matched cooked item.
 */
using UnityEngine;
using System.Collections.Generic;

//Container class for Dipping
public class meDippingContainer : meContainerBase
{
	//Transform Combined Item
	public virtual void TransformItem(GameObject combinedObj,GameObject refObj,Texture2D image)
	{
		GameObject nCObj = combinedObj;
		if(nCObj!=null && refObj!=null)
		{
			//First Remove from Parent
			nCObj.transform.parent = null;
			if(image!=null)
			{
				//Create Texture 2D
				Sprite sp = Sprite.Create (image, new Rect (0, 0, 128, 128), new Vector2(0.5f,0.5f));	
				nCObj.GetComponent<SpriteRenderer>().sprite = sp;
			}
			// Parented to refObj and offset by -0.5 on z from it.
			nCObj.transform.parent = refObj.transform;
			nCObj.transform.localPosition = new Vector3(0,0,-0.5f);
		}
	}
	//Check Plate for ComboItem
	public bool CheckItemForCombo()
	{ 
		List<meFoodItem>  listOfCookedItems = meContainer.Contain.getCookedItems();
		bool isCombinationAvailable = meCustomerGenerator.CGenerator.isCombinationAvailable(getItem(), listOfCookedItems);

		if(isCombinationAvailable)
		{
			GameObject nCObj = meContainer.Contain.CombineDishes(LevelConfigure.getInstance.getComboItem(meCustomerGenerator.CGenerator.getComboID()));
			GameObject refObj = meContainer.Contain.getCookedItemHand(meCustomerGenerator.CGenerator.matchingWithItem.foodItem.itemId);
			TransformItem(nCObj,refObj,meCustomerGenerator.CGenerator.getComboImage());
			DestroyStationObjects();
			GameObject dipObj = meContainer.Contain.getCookedItemByID(meCustomerGenerator.CGenerator.matchingWithItem.foodItem.itemId).gameObject;
			DestroyImmediate(dipObj);

			if(meGameController.controller.isInGameTutorial())
			{
				meTutorialHandler.onProcessComplete();
			}
		}
		// True tells the caller that a combo was made; false leaves the station and cooked items
		// untouched.
		return isCombinationAvailable;
	}
}
