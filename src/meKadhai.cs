/*
 * A kadhai station that cooks via FoodProcess each frame and can hold one item or several. A tap
 * while it is busy with finished food marks each finished item cooked or burnt, runs the combo
 * process and counts a tutorial step. The base class then places the incoming items. Both
 * TransformItem overrides move food to fixed kadhai offsets.
 */
using UnityEngine;

public class meKadhai : meStationBase
{
    public override void Start()
    {
        base.Start();
        stationValues = GetComponentInParent<meKitchenItems>().defaultValue;
        progress = GetComponentInChildren<UIKitchenItemProgress>();
        sudioInGame = meAudioController.Instance.getAudioData(gameObject.name);
    }

    public override void Update()
    {
        FoodProcess();
    }

    public override void TransformItem(GameObject refObj)
    {
        GameObject o = getObjFromStation();
        // Does nothing when there is no target or nothing on the station.
        if (refObj == null || o == null)
        {
            return;
        }
        o.transform.parent = refObj.transform;
        // Fixed offset for food moved off the kadhai onto refObj.
        o.transform.localPosition = new Vector3(0f, 0.16f, -0.7f);
    }

    public override void TransformItem(GameObject refObj, meFoodItem fItem, Texture2D texture)
    {
        base.TransformItem(refObj, fItem, texture);
        // Overrides the base position with the kadhai's own offset.
        fItem.transform.localPosition = new Vector3(0f, -0.12f, -0.7f);
    }

    static bool isDone(meFoodItem f)
    {
        // Both cooked and burnt count as finished and can be taken off.
        return f.currentFoodState == meFoodItem.iStates.COOKED || f.currentFoodState == meFoodItem.iStates.BURENED;
    }

    static void SetItemStatus(meFoodItem f)
    {
        // Burnt maps to the burnt texture state; every other state maps to cooked.
        f.pTextureState = f.currentFoodState == meFoodItem.iStates.BURENED ? meFoodItem.processState.BURN : meFoodItem.processState.COOKED;
    }

    public override void PlaceItemToStation(meFoodItem[] tItem)
    {
        if (!isStationAvailable())
        {
            bool ready = false;
            if (item != null && isDone(item))
            {
                SetItemStatus(item);
                ready = true;
            }
            else if (multipleItems != null && isDone(multipleItems[0]))
            {
                foreach (meFoodItem f in multipleItems)
                {
                    SetItemStatus(f);
                }
                ready = true;
            }
            if (ready)
            {
                CheckForComboProcess(tItem, true);
                if (meGameController.controller.isInGameTutorial() || UIRoot.root.tutorial.isTrashTutorial)
                {
                    meTutorialHandler.onProcessComplete();
                }
            }
        }
        // A null tItem means the tap only collects and places nothing.
        if (tItem == null)
        {
            return;
        }
        base.PlaceItemToStation(tItem);
    }
}
