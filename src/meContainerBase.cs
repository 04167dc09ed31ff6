/*
 * Base component for a slot holding meFoodItem children. Its enabled state is mirrored to the
 * kitchen controller's SetLocks at Start and on every SetInitValues call. While enabled it listens
 * for game over and then destroys all held food. getItem finds the item among its children on each
 * call and caches it in itemInChild. DestroyItem acts only on that cached item, so it needs a
 * prior getItem call to act on the current one.
 */
using UnityEngine;

public class meContainerBase : MonoBehaviour
{

    public bool isEnabled = false;
    GameObject lockObject = null;
    meFoodItem itemInChild = null;

    public string RawItemPlacedName()
    {

        if (getItem() != null)
        {
            return getItem().foodItem.rawItemName;
        }
        return null;
    }

    void Start()
    {
        meSectionGeomatry.geomatry.kitchenController.SetLocks(this.gameObject, isEnabled);
    }

    void OnDisable()
    {
        Events.onGameOver -= OnGameOver;
    }

    void OnEnable()
    {
        Events.onGameOver += OnGameOver;
    }
    void OnGameOver()
    {
        DestroyStationObjects();
    }
    public meFoodItem getItem()
    {
        itemInChild = GetComponentInChildren<meFoodItem>();
        if (itemInChild != null)
        {
            return itemInChild;
        }
        return null;
    }
    
    protected void DestroyStationObjects()
    {
        meFoodItem[] item = GetComponentsInChildren<meFoodItem>();

        if (item != null)
        {
            for (int i = 0; i < item.Length; i++)
            {
                // DestroyImmediate removes the objects at once, so lookups later in the same frame
                // no longer find them.
                DestroyImmediate(item[i].gameObject);
            }
        }
    }
    public void DestroyItem()
    {
        if (itemInChild != null)
        {
            DestroyImmediate(itemInChild.gameObject);
        }
    }
    public void TranformItem(GameObject obj)
    {
        meFoodItem[] items = GetComponentsInChildren<meFoodItem>();

        // A null target exits before any item moves.
        if (obj == null || items == null)
        {
            return;
        }
        for (int i = 0; i < items.Length; i++)
        {
            items[i].transform.parent = null;
            items[i].transform.parent = obj.transform;
            // Every held item moves under obj at local z -0.5, and in the in-game tutorial the
            // move counts as a completed process step.
            items[i].transform.localPosition = new Vector3(0f, 0f, -0.5f);
        }
        if(meGameController.controller.isInGameTutorial())
        {
            meTutorialHandler.onProcessComplete();
        }
    }
    public void SetInitValues(bool enable)
    {
        isEnabled = enable;
        meSectionGeomatry.geomatry.kitchenController.SetLocks(this.gameObject, enable);
    }
}
