/*
 * Cooks one raw item on the pot via FoodProcess each frame. A tap hands a cooked soup over as a
 * drink, or passes a burnt one to the combo process; otherwise the incoming item is placed. isBusy
 * tracks whether the pot is occupied and clears when cooking finishes, on hand-over or at game
 * over.
 */
using UnityEngine;

// The soup pot: cooks a raw crab or prawn and hands the ready soup over as a drink (pid 0 for raw item 3, else 1).
public class meSoup : meStationBase
{
    public override void Start()
    {
        base.Start();
        // The process id comes from the sibling soup station instead of the inspector.
        processID = GetComponent<meSoupStation>().processID;
        progress = GetComponentInChildren<UIKitchenItemProgress>();
        sudioInGame = meAudioController.Instance.getAudioData(gameObject.name);
    }

    public override void Update()
    {
        FoodProcess();
    }

    public override void OnGameOver()
    {
        base.OnGameOver();
        isBusy = false;
    }

    public override void PlaceItemToStation(meFoodItem tItem, bool isSingleProcess)
    {
        // A cooked soup is handed over first, and that tap places nothing new.
        if (item != null && item.currentFoodState == meFoodItem.iStates.COOKED)
        {
            HandOverSoup();
            return;
        }
        if (item != null && item.currentFoodState == meFoodItem.iStates.BURENED)
        {
            // A burnt soup is marked burnt and passed on with no incoming item; that tap also
            // places nothing.
            item.pTextureState = meFoodItem.processState.BURN;
            CheckForComboProcess(null);
            return;
        }
        if (tItem == null)
        {
            return;
        }
        base.PlaceItemToStation(tItem, false);
        // Busy whenever the base call left an item on the station.
        isBusy = itemOnStation;
    }

    void HandOverSoup()
    {
        // With full hands, the soup stays on the pot.
        if (meContainer.isPlayerHandsFull())
        {
            return;
        }
        meFoodItem soup = item;
        TransformItem(container.getPlayerHand());
        // The dish becomes a drink: a meDrink is added, then the meFoodItem component alone is
        // destroyed, keeping the GameObject.
        meDrink drink = soup.gameObject.AddComponent<meDrink>();
        drink.pid = soup.foodItem.rawItemId == 3 ? 0 : 1;
        DestroyImmediate(soup);
        item = null;
        itemOnStation = false;
        progress.StopProgressBar();
        if (meGameController.controller.isInGameTutorial())
        {
            meTutorialHandler.onProcessComplete();
        }
    }

    protected override void ItemPhase(meFoodItem.iStates phase)
    {
        if (item == null)
        {
            return;
        }
        // True only on the change into COOKED, compared with itemPhase as it stood before the base
        // call.
        bool cooked = phase == meFoodItem.iStates.COOKED && itemPhase != phase;
        base.ItemPhase(phase);
        if (cooked)
        {
            isBusy = false;
            if (meGameController.controller.isInGameTutorial())
            {
                meTutorialHandler.onProcessComplete();
            }
        }
    }
}
