using UnityEngine;

public class meFoodItem : MonoBehaviour
{
	public enum iStates { NONE, COOKING, COOKED, BURENED }
	public enum processState { RAW, COOKED, BURN }

	public meItem foodItem;
	public iStates currentFoodState;
	public processState pTextureState;
	public int nextPID = -2;
	public bool hasAddOn;
	public int coastal_AddOn;

	// The process the item needs next; -1 once every process is done (a cooked item with no record counts as done).
	public int NextProcess
	{
		get
		{
			if (nextPID == -2)
				nextPID = currentFoodState != iStates.COOKED && foodItem != null && foodItem.processIds.Length > 0 ? foodItem.processIds[0] : -1;
			return nextPID;
		}
	}

	// A raw item straight from a plate: not yet on any station.
	public bool isUntouched()
	{
		return currentFoodState == iStates.NONE && (foodItem.processIds.Length == 0 || NextProcess == foodItem.processIds[0]);
	}

	public void SetFood(meItem item)
	{
		foodItem = item;
		nextPID = item.processIds.Length > 0 ? item.processIds[0] : -1;
	}

	public void ProcessDone(int processID)
	{
		int[] ids = foodItem.processIds;
		int at = System.Array.IndexOf(ids, processID);
		nextPID = at >= 0 && at + 1 < ids.Length ? ids[at + 1] : -1;
		if (!string.IsNullOrEmpty(foodItem.itemName))
			gameObject.name = foodItem.itemName;
	}

	public void ChangeSprite(Texture2D tex)
	{
		if (tex == null)
			return;
		GetComponent<SpriteRenderer>().sprite = Sprite.Create(tex, new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f));
	}

	public bool isAPowerUp()
	{
		return GetComponent<meDrink>() != null;
	}
}
