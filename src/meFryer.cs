/*
 * A fryer station that cooks via FoodProcess each frame. A tap first takes off a finished cooked
 * or burnt item, then lets the base class place the incoming item and reports that placement to
 * analytics.
 */
using UnityEngine;

public class meFryer : meStationBase
{
    public override void Start()
    {
        base.Start();
        // Timings and capacity come from the parent kitchen item's default values, not from an
        // upgrade table.
        stationValues = GetComponentInParent<meKitchenItems>().defaultValue;
        progress = GetComponentInChildren<UIKitchenItemProgress>();
        sudioInGame = meAudioController.Instance.getAudioData(gameObject.name);
    }

    public override void Update()
    {
        FoodProcess();
    }

    public override void PlaceItemToStation(meFoodItem tItem, bool isSingleProcess)
    {
        // Only a busy station holding a finished item gives it up. Cooked items are reported as
        // picked and shown cooked, burnt ones are shown burnt, and both are then passed to
        // CheckForComboProcess with the incoming item.
        if (!isStationAvailable() && item != null
            && (item.currentFoodState == meFoodItem.iStates.COOKED || item.currentFoodState == meFoodItem.iStates.BURENED))
        {
            if (item.currentFoodState == meFoodItem.iStates.COOKED)
            {
                meGameController.controller.pluginManager.analytics.reportItemPickAnalytics(item.foodItem.itemName);
                item.pTextureState = meFoodItem.processState.COOKED;
            }
            else
            {
                item.pTextureState = meFoodItem.processState.BURN;
            }
            CheckForComboProcess(tItem);
            if (meGameController.controller.isInGameTutorial() || UIRoot.root.tutorial.isTrashTutorial)
            {
                meTutorialHandler.onProcessComplete();
            }
        }
        // During the trash tutorial, or with nothing to place, the tap only collects.
        if (tItem == null || UIRoot.root.tutorial.isTrashTutorial)
        {
            return;
        }
        base.PlaceItemToStation(tItem, isSingleProcess);
        // Reported only when the base call actually put tItem on the station.
        if (item == tItem)
        {
            meGameController.controller.pluginManager.analytics.reportPlaceItemAnalytics(item.foodItem.itemName);
        }
    }
}
