/*
 * A processor that cooks with NoBurnProcess each frame. A tap first tries to take off a finished
 * dish, then places the incoming food. In the list form, new food is refused while an item stays
 * on the station.
 */
using System.Collections.Generic;

// Southern processor: cooks without burning and hands the ready dish over on the next tap.
public class meSouthernProcessor : meStationPlusControl
{
    public override void Update()
    {
        NoBurnProcess();
    }

    void PickUpReady(meFoodItem tItem)
    {
        // Acts only on a finished dish; otherwise the tap goes on to placing.
        if (item == null || (item.currentFoodState != meFoodItem.iStates.COOKED && item.currentFoodState != meFoodItem.iStates.BURENED))
        {
            return;
        }
        item.pTextureState = item.currentFoodState == meFoodItem.iStates.COOKED ? meFoodItem.processState.COOKED : meFoodItem.processState.BURN;
        // The station is freed only when CheckForComboProcess reports success.
        if (CheckForComboProcess(tItem))
        {
            isBusy = false;
        }
        if (meGameController.controller.isInGameTutorial())
        {
            meTutorialHandler.onProcessComplete();
        }
    }

    public override void PlaceItemToStation(meFoodItem tItem, bool isSingleProcess)
    {
        PickUpReady(tItem);
        if (tItem == null)
        {
            return;
        }
        base.PlaceItemToStation(tItem, isSingleProcess);
    }

    public override void PlaceItemToProcessor(List<meFoodItem> tItem)
    {
        // The pickup runs first; if the item is still there afterwards, the new food is refused.
        if (itemOnStation)
        {
            PickUpReady(null);
            if (itemOnStation)
            {
                return;
            }
        }
        // An empty or null list only collects.
        if (tItem == null || tItem.Count == 0)
        {
            return;
        }
        base.PlaceItemToProcessor(tItem);
    }
}
