/*
 * Cooking slot on meStationBase. At Start it reads its settings from the parent meTawaStation, and
 * it runs the base food processing every frame. Its child Effects object is shown only while the
 * station is enabled. PlaceItemToStation takes item arrays. When the slot is occupied it checks
 * the single item first and then falls back to the first element of multipleItems. For a cooked or
 * burned result it sets texture state, attempts a combo and reports tutorial progress, then hands
 * the new items to base placement.
 */
using UnityEngine;

public class meTawa : meStationBase
{
    Transform effects;

    public override void Start()
    {
        base.Start();
        stationValues = GetComponentInParent<meTawaStation>().defaultValue;
        progress = GetComponentInChildren<UIKitchenItemProgress>();
        sudioInGame = meAudioController.Instance.getAudioData(gameObject.name);
        FindEffects();
    }

    void FindEffects()
    {
        // ApplyStationEffects dereferences this result, so the object needs a direct child named
        // Effects.
        effects = transform.FindChild("Effects");
    }

    public override void ApplyStationEffects()
    {
         if(enabledStation)
            effects.gameObject.SetActive(true);
        else
            effects.gameObject.SetActive(false);
    }

    public override void Update()
    {
        FoodProcess();
    }

    void FoodProcess()
    {
        base.FoodProcess();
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
            
            // Puts the item from the station under refObj at local y 0.16 and z -0.7.
            o.transform.localPosition = new Vector3(0f, 0.16f, -0.7f);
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
        // Runs after the base transform so this offset replaces the base position.
        o.transform.localPosition = new Vector3(0f, -0.12f, -0.7f);
    }

    /// <summary>
    /// Each item gets its own texture state; items that are neither cooked nor burned stay
    /// unchanged.
    /// </summary>
    void SetItemStatus(meFoodItem[] fItems)
    { 
        foreach(meFoodItem singleItem in fItems)
        {
            if (singleItem.currentFoodState == meFoodItem.iStates.COOKED)
            {
                singleItem.pTextureState = meFoodItem.processState.COOKED;
            }
            if (singleItem.currentFoodState == meFoodItem.iStates.BURENED)
            {
                singleItem.pTextureState = meFoodItem.processState.BURN;
            }
        }
    }
    /// <summary>
    /// Reads the state from the station's item but writes to the argument; the one caller passes
    /// item itself.
    /// </summary>
    void SetItemStatus(meFoodItem fItems)
    {
        if (item.currentFoodState == meFoodItem.iStates.COOKED)
        {
            fItems.pTextureState = meFoodItem.processState.COOKED;
        }
        if (item.currentFoodState == meFoodItem.iStates.BURENED)
        {
            fItems.pTextureState = meFoodItem.processState.BURN;
        }
    }
    public override void PlaceItemToStation(meFoodItem[] tItem)
    {
        if (!isStationAvailable())
        {
            // Set once the single item is handled, so the multiple-item branch is skipped and the
            // combo and tutorial step run at most once.
            bool handled = false;
            if (item != null)
            {
                if (item.currentFoodState == meFoodItem.iStates.COOKED 
                    || item.currentFoodState == meFoodItem.iStates.BURENED)
                {
                    SetItemStatus(item);
                    CheckForComboProcess(tItem, true);

                    if (meGameController.controller.isInGameTutorial() || UIRoot.root.tutorial.isTrashTutorial)
                    {
                        meTutorialHandler.onProcessComplete();
                    }
                    handled = true;
                }
            }
			if (!handled && multipleItems != null)
			{
				// The first element's state alone decides for the whole group.
				if (multipleItems[0].currentFoodState == meFoodItem.iStates.COOKED
					|| multipleItems[0].currentFoodState == meFoodItem.iStates.BURENED)
				{
					SetItemStatus(multipleItems);
					CheckForComboProcess(tItem, true);

					if (meGameController.controller.isInGameTutorial() || UIRoot.root.tutorial.isTrashTutorial)
					{
						meTutorialHandler.onProcessComplete();
					}
				}
			

			}
        }
        // Base placement runs whenever tItem is non-null, whichever branch ran above.
        if (tItem == null)
        {
            return;
        }
        base.PlaceItemToStation(tItem);
    }
    
    protected override void ItemPhase(meFoodItem.iStates phase)
    {
        if (item == null)
        {
            // Phase changes are ignored while no single item is set.
            return;
        }
        base.ItemPhase(phase);
    }
    
}
