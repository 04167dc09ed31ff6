/*
 * Warming slot that holds one finished dish and shows a plate object while it does. Single-item
 * placement rejects an unfinished Southern add-on item, a power-up, or a same-id item when the
 * player's hands are full. On an occupied slot it runs CheckForComboProcess instead of placing.
 * That call either returns the held dish to the player's hand or combines it with a cooked
 * container item into a combo dish. The list overload places or combines the first item whose
 * add-on state is complete, then stops.
 */
using UnityEngine;

public class meWarming : meStationBase
{
    public GameObject plate;
    public override void Start()
    {
        base.Start();
        source = GetComponentInParent<AudioSource>();
        // Audio data is looked up by the parent's name, which matches the AudioSource taken from
        // the parent.
        sudioInGame = meAudioController.Instance.getAudioData(transform.parent.gameObject.name);
    }

    public override void OnGameOver()
    {
        base.OnGameOver();
        DisablePlate();
    }
    public override void PlaceItemToStation(meFoodItem tItem, bool isSingleProcess)
    {
        meFoodItem stationitem = getItemFromStation();

        // A same-id item with full hands exits before the tutorial step, the combo or placement
        // can run.
        if (stationitem != null && tItem != null && stationitem.foodItem.itemId == tItem.foodItem.itemId && meContainer.isPlayerHandsFull())
        {
            return;
        }
        // Runs before the later rejections, so the tutorial step counts even when the item is not
        // placed.
        if (meGameController.controller.isInGameTutorial())
        {
            meTutorialHandler.onProcessComplete();
            Events.onCustomerAppear();
            meGameController.CuisineInfo.isBurnTutorialFinish = true;
        }
        
        //If Southern item need to check good deal or not
        if (meGameController.CurrentCusine == EnumCusine.Southern && tItem!=null && tItem.foodItem.hasAddOn && !tItem.hasAddOn)
        {
            return;
        }

        
        //Already Item in Warming Station
        if (stationitem != null)
        {
            // The plate is hidden only when the held dish left the station through a return or a
            // combo.
            if(CheckForComboProcess(tItem))
            {
                 DisablePlate();
            }
            return;
        }

        //Not to accept Powerup
        if (tItem == null || tItem.isAPowerUp())
        {
            return;
        }

        meContainer.DeactivatePlates(tItem);
        TransformItem(gameObject, tItem, null);
        EnablePlate();
        meAudioController.Instance.PlayLocationAudio(source, sudioInGame.processingClip, false);

        // Only a fresh placement counts toward the warming daily task; combos and rejections do
        // not.
        AssignTask.instance.checkDailyTask(DailyTaskName.useWarming, 1);

    }

    //KEBABS ONLY
    public void PlaceItemToStation(System.Collections.Generic.List<meFoodItem> tItem, bool isSingleProcess)
    {
        // Signals the tutorial step before the list is validated, as in the single-item overload.
        if (meGameController.controller.isInGameTutorial())
        {
            meTutorialHandler.onProcessComplete();
            Events.onCustomerAppear();
            meGameController.CuisineInfo.isBurnTutorialFinish = true;
        }

        if (tItem == null || (tItem!=null &&tItem.Count == 0))
        {
            return;
        }

        for (int i = 0; i < tItem.Count; i++)
        {
            //If Southern item need to check good deal or not
			if (!tItem[i].isAPowerUp())
			{
				// Qualifies when the add-on state matches the recipe: an add-on that is needed and
				// present, or not needed and absent.
				if (((tItem[i].foodItem.hasAddOn && tItem[i].hasAddOn)
					|| (!tItem[i].foodItem.hasAddOn && !tItem[i].hasAddOn)))
				{
					// Returns as soon as one item is placed or combined; a failed combo moves on
					// to the next item.
					if (!isStationAvailable ())
					{
						if (CheckForComboProcess (tItem[i])) {
							DisablePlate ();
							return;
						}
					} 
					else
					{
						meContainer.DeactivatePlates (tItem[i]);
						TransformItem (gameObject, tItem[i], null);
						EnablePlate ();
						meAudioController.Instance.PlayLocationAudio (source, sudioInGame.processingClip, false);
						return;
					}
				}
			}
        }
    }
    void EnablePlate()
    {
        plate.SetActive(true);
    }
    void DisablePlate()
    {
        plate.SetActive(false);
    }


    protected bool CheckForComboProcess(meFoodItem tItem)
    {
        // Without a cooked container item nothing can combine, so isCombining is cleared and the
        // held dish can only go back to a free hand.
        if (container.getCookedItem() != null)
        {
            meFoodItem sitem = getItemFromStation();
            // A burned item on either side cannot combine; the station item moves to the hand only
            // if there is room, and otherwise nothing changes.
            if (sitem.currentFoodState == meFoodItem.iStates.BURENED
                || container.getCookedItem().currentFoodState == meFoodItem.iStates.BURENED)
            {
                if (!meContainer.isPlayerHandsFull())
                {
                    TransformItem(container.getPlayerHand());
                    return true;
                }
                return false;
            }
            else
            {
                var stationItems = container.getCookedItems();
                // isCombining and combinedObj are fields, so their values carry into the steps
                // below and into later calls.
                isCombining = meCustomerGenerator.CGenerator.isCombinationAvailable(sitem, stationItems);
                if (isCombining)
                {
                    combinedObj = container.CombineDishes(LevelConfigure.getInstance.getComboItem(meCustomerGenerator.CGenerator.getComboID()));
                }
            }
        }
        else
        {
            isCombining = false;
        }

        if (!isCombining)
        {
            // With full hands this returns false and the dish stays on the station.
            if (!meContainer.isPlayerHandsFull())
            {
                TransformItem(container.getPlayerHand());
                itemOnStation = false;
                item = null;
                return true;
            }
        }
        else
        {
            // The id matched by the customer generator's isCombinationAvailable call picks both
            // the hand object and the container item to destroy.
            GameObject obj = container.getCookedItemHand(meCustomerGenerator.CGenerator.matchingWithItem.foodItem.itemId);
            //transform combined dishes to player hand
            TransformItem(combinedObj, obj, meCustomerGenerator.CGenerator.getComboImage());
            //destroy station items
            DestroyStationFood();

            //destory container items
            GameObject matchedObj = container.getCookedItemByID(meCustomerGenerator.CGenerator.matchingWithItem.foodItem.itemId).gameObject;
            DestroyAnyObject(matchedObj);

            itemOnStation = false;
            return true;
        }
        return false;
    }

}
