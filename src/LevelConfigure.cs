/*
 * Loads every cuisine's dish, raw-item and combo lists from JSON text assets in Resources and
 * links them, then builds each level's unlocked dishes and combos from the level's JSON. The
 * static lookups go through Current, which rebuilds the id dictionaries whenever the current
 * cuisine differs from the one they were built for. On Events.onLevelLoad the raw ids of unlocked
 * dishes and of combo members, including the items they depend on, are added to the cuisine's raw
 * item list, and the level controller then loads them. getProcesIdsForLevel collects the stations
 * those dishes need in the same way.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelConfigure : MonoBehaviour
{
	public enum BonusType { Money, Supply }

	[Serializable]
	public class LevelData
	{
		public int levelNumber = 1;
		public int timeForLevel = 120;
		public int totalNumberOfCustomersToServe = 5;
		/// <summary>
		/// -1 by default; getItemUnlockingInLevel looks this id up, and an id with no dish logs a
		/// warning and gives null.
		/// </summary>
		public int foodItemUnlocksID = -1;
		public BonusType bonusType;
		public int levelBojectiveBonusAmount;
		public bool isOfferedfromStart;
		public EnumPowerUps powerUp;
		/// <summary>
		/// LoadLevel copies entries 0, 1 and 2 into the three star values, so the level JSON needs
		/// all three.
		/// </summary>
		public int[] starCoins = new int[3];
		/// <summary>
		/// Starting list for getProcesIdsForLevel, before the dishes add their own process ids.
		/// </summary>
		public int[] applianceIds = new int[0];
	}

	private static LevelConfigure instance;
	public static LevelConfigure getInstance { get { return instance; } }

	/// <summary>
	/// One slot per EnumCusine value, read as (int)cuisine - 1, so each value must lie in 1..count.
	/// </summary>
	public CusineData[] cusineData;
	public LevelData currentLevel = new LevelData();
	public int OneStarCoinsValue, TwoStarCoinsValue, ThreeStarCoinsValue;
	public List<meItem> levelItems = new List<meItem>();
	public List<meComboItem> levelCombos = new List<meComboItem>();

	/// <summary>
	/// The cuisine the four dictionaries below were built for; Current compares it with the current
	/// cuisine.
	/// </summary>
	private EnumCusine dictionaryCusine;
	private Dictionary<int, meItem> itemsById = new Dictionary<int, meItem>();
	private Dictionary<int, meRawItem> rawById = new Dictionary<int, meRawItem>();
	/// <summary>
	/// A raw item can become several dishes, so each raw id maps to a list.
	/// </summary>
	private Dictionary<int, List<meItem>> itemsByRawId = new Dictionary<int, List<meItem>>();
	private Dictionary<int, meComboItem> combosById = new Dictionary<int, meComboItem>();

	void Awake()
	{
		instance = this;
		LoadCuisineData();
	}

	//A loaded level (Events.onLevelLoad) and a replay both put the level's raw items on the kitchen's plates
	void OnEnable()
	{
		Events.onLevelLoad += SetConfiguredItem;
	}

	void OnDisable()
	{
		Events.onLevelLoad -= SetConfiguredItem;
	}

	/// <summary>
	/// For callers that run before Awake. LoadCuisineData returns at once when the data is already
	/// there, so repeated calls do no extra work.
	/// </summary>
	public static void Initialize()
	{
		if (instance == null)
			instance = FindObjectOfType<LevelConfigure>();
		instance.LoadCuisineData();
	}

	void LoadCuisineData()
	{
		if (cusineData != null && cusineData.Length > 0)
			return;
		cusineData = new CusineData[Enum.GetValues(typeof(EnumCusine)).Length];
		for (int i = 0; i < cusineData.Length; i++)
		{
			// Folders are numbered from 1 ("Cusine 1", "Cusine 2", ...), matching the minus one in
			// GetCuisineFoodData.
			string folder = "Cusine " + (i + 1);
			cusineData[i].foodListObject = Load<meFoodItemList>(folder + DataConst.itemDataPath);
			cusineData[i].rawItemList = Load<meRawItemList>(folder + DataConst.rawDataPath);
			cusineData[i].comboItemList = Load<meComboItemList>(folder + DataConst.comboItemDataPath);
			LinkItems(cusineData[i]);
		}
	}

	static T Load<T>(string assetPath) where T : new()
	{
		TextAsset text = Resources.Load<TextAsset>(assetPath.Replace(".asset", ""));
		// A missing asset gives a new empty T, not null.
		return text == null ? new T() : JsonUtility.FromJson<T>(text.text);
	}

	/// <summary>
	/// Raw items get their textures first: one per upgrade level, named art_0, art_1 and so on.
	/// Each dish then takes its raw item's name and the same upgrade array, so those textures are
	/// seen through the dish as well. Every dish's rawItemId must be present in the raw list.
	/// </summary>
	static void LinkItems(CusineData data)
	{
		foreach (meRawItem raw in data.rawItemList.rawItems)
			for (int i = 0; i < raw.levelUpgrade.Length; i++)
				raw.levelUpgrade[i].upgradeTexture = meItem.LoadArt(raw.art + "_" + i);
		foreach (meItem item in data.foodListObject.foodItems)
		{
			meRawItem raw = data.rawItemList.rawItems.Find(r => r.rawItemId == item.rawItemId);
			item.rawItemName = raw.rawItemName;
			item.levelUpgrade = raw.levelUpgrade;
			item.dependentTexture = meItem.LoadArt(item.art + "_dependent");
		}
		foreach (meComboItem combo in data.comboItemList.comboItems)
		{
			// List.Find gives null for a member id that has no dish, leaving a null slot in the
			// combo.
			combo.combo = Array.ConvertAll(combo.itemIds, id => data.foodListObject.foodItems.Find(f => f.itemId == id));
			combo.comboTexture = meItem.LoadArt(combo.art);
			combo.comboTextureWithAdOns = meItem.LoadArt(combo.art + "_addon");
		}
	}

	public CusineData GetCuisineFoodData(EnumCusine type)
	{
		return cusineData[(int)type - 1];
	}

	public void AddItemsToList()
	{
		CusineData data = GetCuisineFoodData(meGameController.CurrentCusine);
		levelItems = data.foodListObject.foodItems.FindAll(f => isUnlocked(f.unlocksInLevel) && !isDrink(f));
		levelCombos = data.comboItemList.comboItems.FindAll(c => isUnlocked(c.unlocksInLevel));
	}

	bool isUnlocked(int unlocksInLevel)
	{
		// Zero or less never unlocks. At level 4 an item with 4 qualifies and one with 5 does not.
		return unlocksInLevel > 0 && unlocksInLevel <= currentLevel.levelNumber;
	}

	//Coastal items 2 and 3 are the soups, served as drinks: no plate, no food order
	static bool isDrink(meItem item)
	{
		return meGameController.CurrentCusine == EnumCusine.Coastal && (item.itemId == 2 || item.itemId == 3);
	}

	/// <summary>
	/// Clears and refills all four maps. A duplicate id keeps the later entry.
	/// </summary>
	public void InitDictionary()
	{
		dictionaryCusine = meGameController.CurrentCusine;
		CusineData data = GetCuisineFoodData(dictionaryCusine);
		itemsById.Clear();
		rawById.Clear();
		itemsByRawId.Clear();
		combosById.Clear();
		foreach (meItem item in data.foodListObject.foodItems)
		{
			itemsById[item.itemId] = item;
			if (!itemsByRawId.ContainsKey(item.rawItemId))
				itemsByRawId[item.rawItemId] = new List<meItem>();
			itemsByRawId[item.rawItemId].Add(item);
		}
		foreach (meRawItem raw in data.rawItemList.rawItems)
			rawById[raw.rawItemId] = raw;
		foreach (meComboItem combo in data.comboItemList.comboItems)
			combosById[combo.comboID] = combo;
	}

	static LevelConfigure Current
	{
		get
		{
			// An empty raw map means the maps were never built, so the first lookup builds them.
			if (instance.dictionaryCusine != meGameController.CurrentCusine || instance.rawById.Count == 0)
				instance.InitDictionary();
			return instance;
		}
	}

	public void LoadLevel(int levelNumber)
	{
		TextAsset text = Resources.Load<TextAsset>(DataConst.LoadLevel + levelNumber);
		// currentLevel must be replaced before AddItemsToList, which filters by its levelNumber.
		currentLevel = JsonUtility.FromJson<LevelData>(text.text);
		OneStarCoinsValue = currentLevel.starCoins[0];
		TwoStarCoinsValue = currentLevel.starCoins[1];
		ThreeStarCoinsValue = currentLevel.starCoins[2];
		AddItemsToList();
	}

	/// <summary>
	/// Adds to the shared CuisineInfo list in place without clearing it, so ids accumulate. Drinks
	/// are included here because only the unlock level is checked. levelCombos must already be set
	/// by LoadLevel.
	/// </summary>
	public void SetConfiguredItem()
	{
		List<int> rawIds = meGameController.CuisineInfo.rawItemIds;
		foreach (meItem item in GetCuisineFoodData(meGameController.CurrentCusine).foodListObject.foodItems.FindAll(f => isUnlocked(f.unlocksInLevel)))
			AddRawId(rawIds, item);
		foreach (meComboItem combo in levelCombos)
			foreach (meItem item in combo.combo)
				AddRawId(rawIds, item);
		meLevelController.instance.LoadRawItems();
	}

	static void AddRawId(List<int> rawIds, meItem item)
	{
		// The dependency is added first, so its raw id comes before the dish's own. Chains are
		// followed until an item with -1.
		if (item.dependentItemID != -1)
			AddRawId(rawIds, getItemByID(item.dependentItemID));
		if (!rawIds.Contains(item.rawItemId))
			rawIds.Add(item.rawItemId);
	}

	public int[] getProcesIdsForLevel()
	{
		// Works on a copy, so currentLevel.applianceIds stays unchanged. With applianceIds [5] and
		// one dish needing [2, 5], the result is [5, 2].
		List<int> ids = new List<int>(currentLevel.applianceIds);
		foreach (meItem item in GetCuisineFoodData(meGameController.CurrentCusine).foodListObject.foodItems)
			if (isUnlocked(item.unlocksInLevel))
				AddProcessIds(ids, item);
		foreach (meComboItem combo in levelCombos)
			foreach (meItem item in combo.combo)
				AddProcessIds(ids, item);
		return ids.ToArray();
	}

	static void AddProcessIds(List<int> ids, meItem item)
	{
		if (item.dependentItemID != -1)
			AddProcessIds(ids, getItemByID(item.dependentItemID));
		foreach (int id in item.processIds)
			if (!ids.Contains(id))
				ids.Add(id);
	}

	public meItem getItemUnlockingInLevel()
	{
		return getItemByID(currentLevel.foodItemUnlocksID);
	}

	public iObjects getComboUnlockingInLevel()
	{
		// Only the combo that unlocks exactly at this level is returned; otherwise the result is
		// null.
		meComboItem combo = levelCombos.Find(c => c.unlocksInLevel == currentLevel.levelNumber);
		if (combo == null)
			return null;
		iObjects obj = new iObjects();
		obj.isComboitem = true;
		obj.comboItem = combo;
		obj.hasAddOn = combo.hasAddOn;
		obj.coastal_AddOn = combo.coastal_AddOn;
		return obj;
	}

	public iObjects getObjectForSaladOrRiceTutorial(int addOn)
	{
		iObjects obj = new iObjects();
		// Uses the first level dish, so levelItems must not be empty.
		obj.item = levelItems[0];
		obj.coastal_AddOn = addOn;
		return obj;
	}

	public meComboItem getComboItem(int comboID)
	{
		meComboItem combo;
		Current.combosById.TryGetValue(comboID, out combo);
		return combo;
	}

	public static meItem getItemByID(int itemId)
	{
		meItem item;
		if (!Current.itemsById.TryGetValue(itemId, out item))
			Debug.LogWarning("No food item with id " + itemId);
		return item;
	}

	public static List<meItem> getItemsFromRawID(int rawItemId)
	{
		List<meItem> items;
		// A known id returns the stored list itself, so changes made by the caller change the map;
		// an unknown id gets a new empty list.
		return Current.itemsByRawId.TryGetValue(rawItemId, out items) ? items : new List<meItem>();
	}

	public static meRawItem getRawItem(int rawItemId)
	{
		meRawItem raw;
		Current.rawById.TryGetValue(rawItemId, out raw);
		return raw;
	}

	public static List<meRawItem> getRawItems()
	{
		// A copy of the list, read through instance and not through Current.
		return new List<meRawItem>(instance.GetCuisineFoodData(meGameController.CurrentCusine).rawItemList.rawItems);
	}
}
