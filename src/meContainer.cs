/*
 * Tracks what the chef carries. Any direct child of a plate that has a food, combo or drink
 * component counts as an item. Sync runs every frame: it shows a plate only while it holds an item
 * and copies that into PlayerController's isLeft/isRight, with plates[0] as the left hand.
 * Stations query held meFoodItems by state and next process, and getItemsFromBothHands can also
 * decide which dish an untouched raw item becomes. Game over destroys every carried item.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

// The chef's two hands: each is a plate whose direct children are the carried items.
public class meContainer : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; the static helpers reach the hands through it.
	/// </summary>
	public static meContainer Contain;
	/// <summary>
	/// Sync reads plates[0] as the left hand and plates[1] as the right.
	/// </summary>
	public GameObject[] plates;
	PlayerController player;

	void Awake()
	{
		Contain = this;
		foreach (GameObject p in plates)
			p.SetActive(HasItem(p));
	}

	void OnEnable()
	{
		Events.onGameOver += OnGameOver;
	}

	void OnDisable()
	{
		Events.onGameOver -= OnGameOver;
	}

	void OnGameOver()
	{
		// Goes backwards because DestroyImmediate removes the child at once and shifts the
		// indices. Children that are not items are kept.
		foreach (GameObject p in plates)
			for (int i = p.transform.childCount - 1; i >= 0; i--)
				if (IsItem(p.transform.GetChild(i)))
					DestroyImmediate(p.transform.GetChild(i).gameObject);
		// Resets the plates and hand flags in the same frame.
		Sync();
	}

	void Update()
	{
		Sync();
	}

	static bool IsItem(Transform t)
	{
		return t.GetComponent<meFoodItem>() != null || t.GetComponent<meComboFoodItem>() != null || t.GetComponent<meDrink>() != null;
	}

	static bool HasItem(GameObject plate)
	{
		foreach (Transform t in plate.transform)
			if (IsItem(t))
				return true;
		return false;
	}

	static bool Finished(meFoodItem f)
	{
		// Cooked with no further process; a next process of 9 counts the same as -1.
		return f.currentFoodState == meFoodItem.iStates.COOKED && (f.NextProcess == -1 || f.NextProcess == 9);
	}

	// A plate is shown only while it holds something; the chef's hand flags follow the plates.
	void Sync()
	{
		for (int i = 0; i < plates.Length; i++)
		{
			bool has = HasItem(plates[i]);
			if (plates[i].activeSelf != has)
				plates[i].SetActive(has);
		}
		SetHands(HasItem(plates[0]), HasItem(plates[1]));
	}

	void SetHands(bool left, bool right)
	{
		if (player == null)
			player = GetComponent<PlayerController>();
		if (player == null)
			player = PlayerController.Player;
		if (player == null)
			return;
		if (player.isLeft != left || player.isRight != right)
		{
			player.isLeft = left;
			player.isRight = right;
			player.CheckHandStatus();
		}
	}

	/// <summary>
	/// The left plate is tried first; null means both hands hold something.
	/// </summary>
	GameObject FreePlate()
	{
		foreach (GameObject p in plates)
			if (!HasItem(p))
				return p;
		return null;
	}

	public static bool isPlayerHandsFull()
	{
		return Contain.FreePlate() == null;
	}

	/// <summary>
	/// Shows the plate and sets its hand flag before anything is put on it. The caller must parent
	/// an item before the next Update, or Sync hides the plate again.
	/// </summary>
	public GameObject getPlayerHand()
	{
		GameObject p = FreePlate();
		if (p == null)
			return null;
		p.SetActive(true);
		bool left = p == plates[0];
		SetHands(left || HasItem(plates[0]), !left || HasItem(plates[1]));
		return p;
	}

	List<T> Held<T>() where T : Component
	{
		List<T> all = new List<T>();
		foreach (GameObject p in plates)
			foreach (Transform t in p.transform)
			{
				T c = t.GetComponent<T>();
				if (c != null)
					all.Add(c);
			}
		return all;
	}

	List<meFoodItem> Held()
	{
		return Held<meFoodItem>();
	}

	public List<meComboFoodItem> getComboItemFromHand()
	{
		return Held<meComboFoodItem>();
	}

	// Gives an untouched raw item the dish it becomes at the station processID, preferring a dish a customer waits for.
	bool Resolve(meFoodItem f, int processID)
	{
		if (f.foodItem.processIds.Length > 0 && f.foodItem.processIds[0] == processID)
			return true;
		meItem best = null;
		int bestScore = -1;
		foreach (meItem c in LevelConfigure.getItemsFromRawID(f.foodItem.rawItemId))
		{
			if (c.processIds.Length == 0 || c.processIds[0] != processID)
				continue;
			int score = (meCustomerGenerator.isOrdered(c) ? 2 : 0) + (c.unlocksInLevel <= meGameController.CuisineInfo.currentLevel ? 1 : 0);
			if (score > bestScore)
			{
				best = c;
				bestScore = score;
			}
		}
		if (best == null)
			return false;
		f.SetFood(best);
		return true;
	}

	bool Matches(meFoodItem f, int processID, bool strict)
	{
		if (f.currentFoodState == meFoodItem.iStates.BURENED || f.isAPowerUp())
			return false;
		if (f.isUntouched())
			return Resolve(f, processID);
		if (f.NextProcess == processID)
		{
			// A cooked item sent on to its next process goes back to NONE. Because of this, strict
			// queries change the items they return.
			if (strict && f.currentFoodState == meFoodItem.iStates.COOKED)
				f.currentFoodState = meFoodItem.iStates.NONE;
			return true;
		}
		if (strict)
			return false;
		return System.Array.IndexOf(f.foodItem.processIds, processID) >= 0
			|| Finished(f);
	}

	public List<meFoodItem> getItemsFromBothHands(int processID, bool strict = true)
	{
		return Held().FindAll(f => Matches(f, processID, strict));
	}

	public List<meFoodItem> getSelectedFromHand(int processID)
	{
		return getItemsFromBothHands(processID);
	}

	public List<meFoodItem> getItemsOnPriority(List<meFoodItem> items)
	{
		if (items == null)
			return new List<meFoodItem>();
		// OrderBy is stable, so ordered dishes come first and the rest keep their order.
		return items.OrderBy(f => meCustomerGenerator.isOrdered(f.foodItem) ? 0 : 1).ToList();
	}

	public List<meComboFoodItem> getCombosOnPriority(List<meComboFoodItem> items)
	{
		if (items == null)
			return new List<meComboFoodItem>();
		return items.OrderBy(c => meCustomerGenerator.isComboOrdered(c.comboItem.comboID) ? 0 : 1).ToList();
	}

	public List<meFoodItem> getRawIdSortedItems(List<meFoodItem> items)
	{
		// Null gives null here, while the priority helpers give an empty list.
		if (items == null)
			return null;
		return items.OrderBy(f => f.foodItem.rawItemId).ToList();
	}

	public List<meFoodItem> getItemsForSameFamily(List<meFoodItem> items)
	{
		// Needs at least one item. Keeps the items with the same dish and next process as the
		// first.
		meFoodItem first = items[0];
		return items.FindAll(f => f.foodItem.itemId == first.foodItem.itemId && f.NextProcess == first.NextProcess);
	}

	public List<meFoodItem> getItemsForSameFamily(List<meFoodItem> items, meFoodItem itemOnStation)
	{
		if (itemOnStation == null)
			return items;
		meItem s = itemOnStation.foodItem;
		// Keeps the items that depend on the dish on the station, or the dish it depends on.
		return items.FindAll(f => f.foodItem.dependentItemID == s.itemId || (s.dependentItemID != -1 && s.dependentItemID == f.foodItem.itemId));
	}

	public meFoodItem getCompleteCookedItem()
	{
		return Held().Find(f => f.isAPowerUp() || Finished(f));
	}

	public meFoodItem getCookedItemToServe(int itemId, int coastalAddOn)
	{
		return Held().Find(f => Finished(f) && f.foodItem.itemId == itemId && f.coastal_AddOn == coastalAddOn);
	}

	public meComboFoodItem getComboItemByID(int comboID)
	{
		return getComboItemFromHand().Find(c => c.comboItem.comboID == comboID);
	}

	public GameObject getDrinkHandWithID(int drinkID)
	{
		meDrink d = Held<meDrink>().Find(x => x.pid == drinkID);
		return d != null ? d.transform.parent.gameObject : null;
	}

	public void CreateFoodItem(meItem item)
	{
		GameObject hand = getPlayerHand();
		// Does nothing when both hands are full.
		if (hand == null)
			return;
		meFoodItem f = NewFood(item);
		f.transform.parent = hand.transform;
		f.transform.localPosition = new Vector3(0, 0, -0.5f);
		f.transform.localScale = Vector3.one;
		if (meGameController.controller.isInGameTutorial())
			meTutorialHandler.onProcessComplete();
	}

	meFoodItem NewFood(meItem item)
	{
		// Without the level prefab, a bare object with a SpriteRenderer is used.
		GameObject prefab = meLevelController.instance != null ? meLevelController.instance.rowItemPrefab : null;
		GameObject go = prefab != null ? Instantiate(prefab) : new GameObject("Food");
		meFoodItem f = go.GetComponent<meFoodItem>();
		if (f == null)
		{
			go.AddComponent<SpriteRenderer>();
			f = go.AddComponent<meFoodItem>();
		}
		f.foodItem = item;
		// nextPID -2 with NONE/RAW marks a fresh item.
		f.nextPID = -2;
		f.currentFoodState = meFoodItem.iStates.NONE;
		f.pTextureState = meFoodItem.processState.RAW;
		go.name = item.rawItemName;
		if (item.levelUpgrade != null && item.levelUpgrade.Length > 0)
		{
			// The raw item's upgrade level is clamped to the last texture: level 3 with two
			// textures uses index 1. The sprite rect is 128x128.
			Texture2D tex = item.levelUpgrade[Mathf.Min(GetItemUpgradeLevelByID(item.rawItemId), item.levelUpgrade.Length - 1)].upgradeTexture;
			if (tex != null)
				go.GetComponent<SpriteRenderer>().sprite = Sprite.Create(tex, new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f));
		}
		return f;
	}

	public meFoodItem getCookedItem()
	{
		// Unlike getCookedItems, this includes burned items.
		return Held().Find(f => f.currentFoodState == meFoodItem.iStates.COOKED || f.currentFoodState == meFoodItem.iStates.BURENED);
	}

	public List<meFoodItem> getCookedItems()
	{
		return Held().FindAll(f => Finished(f) && !f.isAPowerUp());
	}

	public GameObject CombineDishes(meComboItem combo)
	{
		meLevelController lc = meLevelController.instance;
		GameObject go = lc != null && lc.comboItemPrefab != null ? lc.getComboObject() : new GameObject("Combo");
		if (go.GetComponent<SpriteRenderer>() == null)
			go.AddComponent<SpriteRenderer>();
		meComboFoodItem c = go.GetComponent<meComboFoodItem>();
		if (c == null)
			c = go.AddComponent<meComboFoodItem>();
		c.comboItem = combo;
		// The add-on is cleared here; callers set it afterwards.
		c.hasAddOn = false;
		c.coastalAddonId = 0;
		go.name = combo.comboItemName;
		return go;
	}

	public meFoodItem getCookedItemByID(int itemId)
	{
		return getCookedItems().Find(f => f.foodItem.itemId == itemId);
	}

	public GameObject getCookedItemHand(int itemId)
	{
		meFoodItem f = getCookedItemByID(itemId);
		return f != null ? f.transform.parent.gameObject : null;
	}

	public GameObject getItemHand(int itemId, bool notCooked, int processID = -1)
	{
		// A negative processID matches any next process; notCooked leaves out cooked and burned
		// items.
		meFoodItem f = Held().Find(i => i.foodItem.itemId == itemId && (processID < 0 || i.NextProcess == processID)
			&& (!notCooked || (i.currentFoodState != meFoodItem.iStates.COOKED && i.currentFoodState != meFoodItem.iStates.BURENED)));
		return f != null ? f.transform.parent.gameObject : null;
	}

	public GameObject getItemHand(meFoodItem[] items)
	{
		// Returns the plate of the first item that is actually on a plate.
		foreach (meFoodItem f in items)
			if (f != null && f.transform.parent != null && System.Array.IndexOf(plates, f.transform.parent.gameObject) >= 0)
				return f.transform.parent.gameObject;
		return null;
	}

	public int GetItemUpgradeLevelByID(int rawItemId)
	{
		PlayerData.ItemUpgrades up = meGameController.controller.GetItemUpgrade(rawItemId);
		return up != null ? up.upgradeLevel : 0;
	}

	public meFoodItem getUnusedFoodItems()
	{
		// Works only in the Northern kitchen. Returns a new, unparented dish for the first tandoor
		// station's process.
		meNorthernKitchenController kc = (meNorthernKitchenController)meSectionGeomatry.geomatry.kitchenController;
		int pid = kc.tandoorStationSpcae[0].GetComponent<meTandoor>().processID;
		foreach (int raw in meGameController.CuisineInfo.rawItemIds)
			foreach (meItem c in LevelConfigure.getItemsFromRawID(raw))
				if (c.processIds.Length > 0 && c.processIds[0] == pid)
				{
					meFoodItem f = NewFood(c);
					f.SetFood(c);
					return f;
				}
		return null;
	}

	public meFoodItem getFoodItemForTapAndHod()
	{
		foreach (int raw in meGameController.CuisineInfo.rawItemIds)
			foreach (meItem c in LevelConfigure.getItemsFromRawID(raw))
				if (c.dependentItemID == -1 && c.unlocksInLevel <= meGameController.CuisineInfo.currentLevel)
				{
					// The object is destroyed at the end of the frame, so the returned component
					// holds data only and must be read at once.
					GameObject go = new GameObject("TapAndHold");
					meFoodItem f = go.AddComponent<meFoodItem>();
					f.SetFood(c);
					Destroy(go);
					return f;
				}
		return null;
	}

	/// <summary>
	/// The leaving item is ignored, so the plate hides before that item is removed.
	/// </summary>
	static void HidePlateIfEmpty(GameObject plate, Object leaving)
	{
		foreach (Transform t in plate.transform)
			if (t.gameObject != leaving && IsItem(t))
				return;
		plate.SetActive(false);
	}

	public static void DeactivatePlates(meFoodItem item)
	{
		if (item.transform.parent != null)
			HidePlateIfEmpty(item.transform.parent.gameObject, item.gameObject);
	}

	public static void DeactivatePlate(int comboID, bool destroy)
	{
		meComboFoodItem c = Contain.getComboItemByID(comboID);
		if (c == null)
			return;
		GameObject plate = c.transform.parent.gameObject;
		HidePlateIfEmpty(plate, c.gameObject);
		if (destroy)
			DestroyImmediate(c.gameObject);
		Contain.Sync();
	}

	public static void DestroyDrink(GameObject hand)
	{
		foreach (meDrink d in hand.GetComponentsInChildren<meDrink>(true))
			DestroyImmediate(d.gameObject);
		Contain.Sync();
	}
}
