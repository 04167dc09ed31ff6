/*
 * Tandoor cooking slot on meStationBase. At Start it takes its process settings from the parent
 * meTandoorStation, and each frame it runs the base food processing. PlaceItemToStation first
 * handles an occupied slot: if the item there is cooked or burned, it sets the texture state,
 * reports cooked pickups to analytics and tries a combo with the incoming item. During tutorials
 * it also signals step completion. The incoming item then goes to base placement unless the trash
 * tutorial is running.
 */
using UnityEngine;

public class meTandoor : meStationBase
{
    public override void Start()
    {
        base.Start();
        // Shares the parent station's upgrade values, so the parent's upgrade setup decides this
        // slot's timings.
        stationValues = GetComponentInParent<meTandoorStation>().defaultValue;
        progress = GetComponentInChildren<UIKitchenItemProgress>();
        sudioInGame = meAudioController.Instance.getAudioData(gameObject.name);
    }
    public override void Update()
    {
        FoodProcess();


    }
    void FoodProcess()
    {
        base.FoodProcess();
    }
    
    public override void OnGameOver()
    {
        base.OnGameOver();
    }

    public override void TransformItem(GameObject refObj)
    {
        if (refObj == null)
        {
            return;
        }
        GameObject o = getObjFromStation();
        if (o != null && refObj != null )
        {
            o.transform.parent = null;
            o.transform.parent = refObj.transform;
            
            // Puts the item from the station under refObj at local z -4.
            o.transform.localPosition = new Vector3(0f, 0f, -4f);
        }
        else
        {
            Debug.Log("obj null");
        }
        
    }

    public override void TransformItem(GameObject refObj, meFoodItem fItem, Texture2D texture)
    {
        base.TransformItem(refObj, fItem,texture);
        GameObject o = fItem.gameObject;
        // Runs after the base transform so this station's offset replaces the base position.
        o.transform.localPosition = new Vector3(0f, -0.12f, -4f);
    }

    public override void PlaceItemToStation(meFoodItem tItem, bool isSingleProcess)
    {
        if (!isStationAvailable())
        {
            // Only cooked or burned items are finished; an item still cooking stays on the
            // station.
            if (item.currentFoodState == meFoodItem.iStates.COOKED 
                || item.currentFoodState == meFoodItem.iStates.BURENED)
            {

                if (item.currentFoodState == meFoodItem.iStates.COOKED)
                {

                    meGameController.controller.pluginManager.analytics.reportItemPickAnalytics(item.foodItem.itemName);
                    item.pTextureState = meFoodItem.processState.COOKED;
                }
                if (item.currentFoodState == meFoodItem.iStates.BURENED)
                {
                    item.pTextureState = meFoodItem.processState.BURN;
                }
                CheckForComboProcess(tItem);
                
                if (meGameController.controller.isInGameTutorial() || UIRoot.root.tutorial.isTrashTutorial)
                {
                    meTutorialHandler.onProcessComplete();
                }
            }
        }
        if (tItem == null)
        {
            return;
        }
		if (!UIRoot.root.tutorial.isTrashTutorial) 
		{
			
			base.PlaceItemToStation(tItem, isSingleProcess);
			// The reported name comes from item as it stands after base placement.
			meGameController.controller.pluginManager.analytics.reportPlaceItemAnalytics (item.foodItem.itemName);
		}
    }
    
    protected override void ItemPhase(meFoodItem.iStates phase)
    {
        // Phase changes are ignored while the slot is empty.
        if (item == null)
        {
            return;
        }
        base.ItemPhase(phase);
    }
    
}
