/*
 * Runs the market popup. It fills four card grids (appliances, food, decor, and a
 * recommended-upgrades tab) for the current cuisine, switches which tab is shown, and handles
 * opening and closing. SetCusineData must run before the tabs are shown, because it sets the
 * availability flags that Show, UpdateButtons and ShowRecommended read. It also fills AnimArray,
 * which every card setter draws animation instances from. Loading the recommended data builds the
 * RidsAppliance, RidsFood and RidsDecor lists, which isIDStillRecommended and
 * SetRecommendWindowStatus later shrink and inspect as upgrades are bought. Closing can be
 * interrupted by a once-per-week coin offer based on how far the recommended costs exceed the
 * player's coins.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Globalization;

public class UIMarket : UIBaseProperty
{
	public GameObject applianceMarket;
	public GameObject foodMarket;
	public GameObject decorMarket;
	public GameObject recommendedMarket;
	/// <summary>
	/// Each tab has a light and a dark base. Every tab handler turns on the light base of the
	/// chosen tab and the dark bases of the other three, so exactly one light base is visible.
	/// </summary>
	public GameObject lightBaseAppliance;
	public GameObject lightBaseDecor;
	public GameObject lightBaseFood;
	public GameObject lightBaseRecommended;
	public GameObject darkBaseAppliance;
	public GameObject darkBaseDecor;
	public GameObject darkBaseFood;
	public GameObject darkBaseRecommended;
	/// <summary>
	/// Shown when the recommended tab has nothing left to offer. It is set by
	/// OpenRecommendedMarket, SetRecommendWindowStatus and SetRecommendPanelMsg.
	/// </summary>
	public GameObject recomendedNoUpgradeMsg;
	public GameObject upgradeEffect;
	
	/// <summary>
	/// Food, decor and recommended each have a tab button and a base button that UpdateButtons
	/// enables together. The appliance button is never disabled there.
	/// </summary>
	public Button decorbutn;
	public Button decorbasebtn;
	public Button recommendbutn;
	public Button recommdendbasebtn;
	public Button foodbutn;
	public Button foodbasebtn;
	public Button applianceBtn;
	public Button closeBtn;
	
	/// <summary>
	/// After a tab's panel is activated, its handler calls CalculateChild on the matching delta.
	/// </summary>
	public UIScaleDelta applicanceDelta;
	public UIScaleDelta foodDelta;
	public UIScaleDelta decoreDelta;
	public UIScaleDelta recommendedDelta;

	/// <summary>
	/// Indexed by the integer value of Enum_Market_Card_Detail, so the array order must follow that
	/// enum.
	/// </summary>
	public Sprite[] NotifyImages;

	public Sprite videoAdsCard;
	public Sprite PreminumCard;
	public Text marketHeading;

	public GameObject recommendedRibbin;

	/// <summary>
	/// Resources folder paths loaded by LoadCuisineAnimation, one per cuisine.
	/// </summary>
	private string AnimNorthernPath = "Market_Northern_Animation";
	private string AnimSouthernPath = "Market_Southern_Animation";
	private string AnimCoastalPath = "Market_Coastal_Animation";

	/// <summary>
	/// Per-cuisine recommendation tables. LoadTheseRecommended uses an entry only once the player's
	/// level reaches its iLevelNum.
	/// </summary>
	public RecommendedMap[] recommendedNorthernData;
	public RecommendedMap[] recommendedSouthernData;
	public RecommendedMap[] recommendedCoastalData;

	/// <summary>
	/// Guards OnClose while the out animation plays. Hide and HideRoot clear it so the next opening
	/// can be closed.
	/// </summary>
	private bool isClosingPopUp = false;

	/// <summary>
	/// Set when the tutorial path falls through to the recommended tab. SetRecommendPanelMsg
	/// consumes it to decide whether an empty recommended tab redirects to appliances.
	/// </summary>
	public bool isAutoDirectFromRecommended;


	public bool IsRecommedCardinMarket
	{
		get
		{
			return isRecommedCardinMarket;
		}
	}

	/// <summary>
	/// Disables closing while an upgrade runs. UpgradeDone must follow, or the close button stays
	/// disabled.
	/// </summary>
	public void WaitTillUpgrade ()
	{
		closeBtn.interactable = false;
	}

	public void UpgradeDone ()
	{
		closeBtn.interactable = true;
	}

	/// <summary>
	/// Any cuisine value other than the three listed falls back to the Northern array, unlike
	/// GetApplianceForCuisine, which returns null.
	/// </summary>
	public MarketCard[] GetMarketCardsbyCuisine ()
	{
		if (meGameController.CurrentCusine == EnumCusine.Northen) {
			return ApplianceNorthern;
		} else if (meGameController.CurrentCusine == EnumCusine.Southern) {
			return ApplianceSouthern;
		} else if (meGameController.CurrentCusine == EnumCusine.Coastal) {
			return ApplianceCoastal;
		} else
			return ApplianceNorthern;
	}
	/// <summary>
	/// Returns the last index of the station's upgrades array. For example, four upgrade entries
	/// give 3. An unknown station ID also returns 0, the same as a station with a single entry.
	/// </summary>
	public int iMaxUpgrade(int iStationID)
	{

		MarketCard[] cards = GetMarketCardsbyCuisine();

		foreach (var item in cards) {
			if(item.id == iStationID)
			{
				return item.upgrades.Length-1;
			}
		}
		return 0;

	}
	
	/// <summary>
	/// The enum value is used directly as an array index, so it must be below NotifyImages.Length.
	/// </summary>
	public Sprite GetNotifySprite(Enum_Market_Card_Detail card)
	{
		return (NotifyImages [(int)card]);
	}

	public void SetCuisineMarket ()
	{
		SetCusineData (meGameController.CurrentCusine);
	}
	/// <summary>
	/// For a cuisine value outside the three cases, AnimArray keeps whatever it held before.
	/// </summary>
	public void LoadCuisineAnimation (EnumCusine cuisine)
	{
		if (cuisine == EnumCusine.Northen) {
			AnimArray = new List<GameObject> (Resources.LoadAll<GameObject> (AnimNorthernPath));
		} else if (cuisine == EnumCusine.Southern) {
			AnimArray = new List<GameObject> (Resources.LoadAll<GameObject> (AnimSouthernPath));
		} else if (cuisine == EnumCusine.Coastal) {
			AnimArray = new List<GameObject> (Resources.LoadAll<GameObject> (AnimCoastalPath));
		}
	}
	/// <summary>
	/// Animations are loaded first because each loader below passes instances from AnimArray to the
	/// cards.
	/// </summary>
	private void SetCusineData (EnumCusine cuisine)
	{
		LoadCuisineAnimation (cuisine);
		LoadApplianceData (cuisine);
		LoadRawItemData (cuisine);
		LoadDecorData (cuisine);
		LoadRecommendedData (cuisine);
	}

	private void LoadApplianceData (EnumCusine enumCusine)
	{
		if (enumCusine == EnumCusine.Northen) {
			LoadTheseAppliances (ApplianceNorthern);
		} else if (enumCusine == EnumCusine.Southern) {
			LoadTheseAppliances (ApplianceSouthern);
		} else if (enumCusine == EnumCusine.Coastal) {
			LoadTheseAppliances (ApplianceCoastal);
		}
	}

	/// <summary>
	/// An iActiveLvl of 0 means the card is unlocked by ID, via the introduced list. Otherwise it
	/// unlocks by level count: iActiveLvl 5 shows once totalLevelPlayed reaches 5.
	/// </summary>
	public bool isThisApplianceIntroduced (MarketCard card)
	{
		if (card.iActiveLvl == 0) {
			return meGameController.CuisineInfo.listPIdsIntroduced.Contains (card.id);
		} else {
			return meGameController.CuisineInfo.totalLevelPlayed >= card.iActiveLvl;
		}
	}
	public bool isThisRawIntroduced (meRawItem item)
	{
	
		return meGameController.CuisineInfo.rawItemIds.Contains (item.rawItemId);
	
	}

	
	/// <summary>
	/// Position in these arrays maps to the slot of the same index in AppliancesCards.
	/// </summary>
	public MarketCard[] ApplianceNorthern;
	public MarketCard[] ApplianceSouthern;
	public MarketCard[] ApplianceCoastal;
	
	
	/// <summary>
	/// Fixed pools of UI cards. Slots without matching data are hidden, and data beyond a pool's
	/// length is never shown.
	/// </summary>
	public UIUpgradeCard[] AppliancesCards;
	public UIUpgradeCard[] FoodCards;
	public UIUpgradeCard[] DecorCards;
	public UIUpgradeCard[] RecommendedCards;

	/// <summary>
	/// Slot i shows cards[i] only when that card is introduced. An unintroduced card hides its slot
	/// while later slots may still show, so gaps are possible. isAppliaceCardinMarket records
	/// whether any slot is visible. isAnyApplianceAvailable records whether any SetCurrentAppliance
	/// returned true.
	/// </summary>
	private void LoadTheseAppliances (MarketCard[] cards)
	{
		isAppliaceCardinMarket = false;
		isAnyApplianceAvailable = false;
		for (int iIndex=0; iIndex<AppliancesCards.Length; iIndex++) {
			if (iIndex < cards.Length && isThisApplianceIntroduced (cards [iIndex])) {
				AppliancesCards [iIndex].gameObject.SetActive (true);
				isAppliaceCardinMarket = true;
				if (AppliancesCards [iIndex].SetCurrentAppliance (cards [iIndex], GetCurrentApplianceUpgradeLevel (cards [iIndex].id), GetCurrentApplianceAnimation(cards [iIndex].id)))
                {
                    isAnyApplianceAvailable = true;
                }
			} else {
				AppliancesCards [iIndex].gameObject.SetActive (false);
			}
		}
	}
	
	/// <summary>
	/// Sorts the raw items with RawItemSort before filling FoodCards, so slot order follows that
	/// comparer.
	/// </summary>
	private void LoadRawItemData (EnumCusine enumCusine)
	{
		var rawItemLists = LevelConfigure.getRawItems ();
		RawItemSort comparer = new RawItemSort ();
		rawItemLists.Sort (comparer);
		LoadtheseRawItems (rawItemLists);
	}

	/// <summary>
	/// Same sorted list as LoadRawItemData, returned instead of displayed, for the recommended
	/// lookups in ReturnRawitem.
	/// </summary>
	private List<meRawItem> LoadRawItemsData (EnumCusine enumCusine)
	{
		var rawItemLists = LevelConfigure.getRawItems ();
		RawItemSort comparer = new RawItemSort ();
		rawItemLists.Sort (comparer);
		return rawItemLists;
	}

	/// <summary>
	/// Same slot rules as the appliance loader. A slot is hidden both when it is past the end of
	/// the list and when its item is not yet introduced.
	/// </summary>
	private void LoadtheseRawItems (List<meRawItem> rawItemList)
	{
		isAnyFoodAvailable = false;
		isFoodCardinMarket = false;
		for (int iIndex=0; iIndex<FoodCards.Length; iIndex++) {
			if (iIndex < rawItemList.Count) {
				if (isThisRawIntroduced (rawItemList [iIndex])) {
					isFoodCardinMarket = true;
					FoodCards [iIndex].gameObject.SetActive (true);
					if (FoodCards [iIndex].SetCurrentFoodInfo (rawItemList [iIndex], GetCurrentFoodUpgradeLevel (rawItemList [iIndex].rawItemId), GetCurrentFoodAnimation(rawItemList [iIndex].rawItemId))) {
                        isAnyFoodAvailable = true;
                    }
				} else {
					FoodCards [iIndex].gameObject.SetActive (false);
				}

			} else {
				FoodCards [iIndex].gameObject.SetActive (false);
			}
		}
	}
	
	
	private void LoadDecorData (EnumCusine enumCusine)
	{
		// Copies the kitchen's decor array into a new list, so sorting does not reorder the
		// source.
		var decorsLists = new List<UIDecorUpgrades> (meSectionGeomatry.geomatry.kitchenController.decorUpgrades);
		DecorSort comparer = new DecorSort ();
		decorsLists.Sort (comparer);
		LoadtheseDecorItems (decorsLists);
	}

	private List<UIDecorUpgrades> LoadDecorsData (EnumCusine enumCusine)
	{
		var decorsLists = new List<UIDecorUpgrades> (meSectionGeomatry.geomatry.kitchenController.decorUpgrades);
		DecorSort comparer = new DecorSort ();
		decorsLists.Sort (comparer);
		return decorsLists;
	}
	/// <summary>
	/// A decor unlocks when its first upgrade's levelAvailableOn is at or below totalLevelPlayed. A
	/// decor with no upgrades is never introduced.
	/// </summary>
	public bool isThisDecorIntroduced (UIDecorUpgrades decor)
	{
		if (decor.upgrades.Length > 0) {
			return decor.upgrades [0].levelAvailableOn <= meGameController.CuisineInfo.totalLevelPlayed;
		}
		return false;
	}

	
	private void LoadtheseDecorItems (List<UIDecorUpgrades> decorList)
	{
		isDecorCardinMarket = false;
		isAnyDecorAvailable = false;
		
		for (int iIndex=0; iIndex<DecorCards.Length; iIndex++) {
			if (iIndex < decorList.Count && isThisDecorIntroduced (decorList [iIndex])) {
				isDecorCardinMarket = true;
				DecorCards [iIndex].gameObject.SetActive (true);
				// Decor slots have their card type set explicitly before being filled.
				DecorCards [iIndex].SetCardType (UpgradeCardType.DecorUpgrade);
				// Decor cards are keyed by the integer value of their type, which serves as their
				// ID.
				if (DecorCards [iIndex].SetCurrentDecorInfo (decorList [iIndex], GetCurrentDecorUpgradeLevel ((int)decorList [iIndex].type), GetCurrentDecorAnimation((int)decorList[iIndex].type))) {
                    isAnyDecorAvailable = true;
                }
			} else {
				DecorCards [iIndex].gameObject.SetActive (false);
			}
		}
		
	}

	private void LoadRecommendedData (EnumCusine enumCusin)
	{
		// The level comes from GetUserLvlForCuisine and is the same for every cuisine.
		int iLvl = GetUserLvlForCuisine (enumCusin);
		if (enumCusin == EnumCusine.Northen) {
			LoadTheseRecommended (recommendedNorthernData, iLvl, enumCusin);
		} else if (enumCusin == EnumCusine.Southern) {
			LoadTheseRecommended (recommendedSouthernData, iLvl, enumCusin);
		} else if (enumCusin == EnumCusine.Coastal) {
			LoadTheseRecommended (recommendedCoastalData, iLvl, enumCusin);
		}
	}

	private List<RecommendedMap> availableRecommended;

	/// <summary>
	/// Rebuilds the recommended tab. Every entry at or below the player level marks the tab as
	/// present. An entry becomes a card only if its suggested upgrade level is above the current
	/// one, and only for the first entry with a given type and ID. For example, two appliance
	/// entries with ID 3 that both qualify give one card, while ID 3 is recorded in RidsAppliance
	/// more than once. isIDStillRecommended relies on those repeats.
	/// </summary>
	private void LoadTheseRecommended (RecommendedMap[] data, int iLvl, EnumCusine enumCusin)
	{
		availableRecommended = new List<RecommendedMap> ();
		isRecommedCardinMarket = false;
		isAnyRecommedAvailable = false;
		// These lists are nulled here and reloaded below, so ReturnRawitem and ReturnDecorUpgrade
		// search fresh sorted data.
		rawItemLists = null;
		decorsLists = null;
		RidsAppliance = new List<int> ();
		RidsFood = new List<int> ();
		RidsDecor = new List<int> ();
		for (int iIndex = 0; iIndex < data.Length; iIndex++) {

			if (data [iIndex].iLevelNum <= iLvl) {

				
				isRecommedCardinMarket = true;
				if (data [iIndex].iSujectUpgradeLvl > GetCurrentUpgradeLevel (data [iIndex].type, data [iIndex].ID)) {
					if (isIdAvailable (data [iIndex].type, data [iIndex].ID))
						availableRecommended.Add (data [iIndex]);
						else
						isIdAvailable (data [iIndex].type, data [iIndex].ID);
				}
			}
		}
		if (rawItemLists == null) {
			rawItemLists = LoadRawItemsData (enumCusin);
		}

		if (decorsLists == null) {
			decorsLists = LoadDecorsData (enumCusin);
		}
		// Every slot is hidden first, so cards left over from an earlier load do not remain
		// visible.
		for (int iIndex=0; iIndex<RecommendedCards.Length; iIndex++) {
			RecommendedCards [iIndex].gameObject.SetActive (false);
		}

		
		// Recommendation j goes into RecommendedCards[j], so the pool must be at least as long as
		// availableRecommended.
		for (int JIndex = 0; JIndex < availableRecommended.Count; JIndex++) {
			isAnyRecommedAvailable = true;
			if (availableRecommended [JIndex].type == UpgradeCardType.ApplianceUpgrade) {
				// ReturnCard returns null when the ID is not in this cuisine's appliance array.
				MarketCard card = ReturnCard (availableRecommended [JIndex].ID, GetApplianceForCuisine (enumCusin));
				int icurrUpgr = GetCurrentUpgradeLevel(availableRecommended [JIndex].type, availableRecommended [JIndex].ID);
				GameObject animObj = GetCurrentApplianceAnimation (availableRecommended [JIndex].ID);
				RecommendedCards [JIndex].SetCurrentAppliance (card, icurrUpgr, animObj);
			}
			if (availableRecommended [JIndex].type == UpgradeCardType.FoodUpgrade) {
				var item = ReturnRawitem (availableRecommended [JIndex].ID);
				int icurrUpgr = GetCurrentFoodUpgradeLevel (availableRecommended [JIndex].ID);
				GameObject animObj = GetCurrentFoodAnimation (availableRecommended [JIndex].ID);
				RecommendedCards [JIndex].SetCurrentFoodInfo (item, icurrUpgr, animObj);
			}
			if (availableRecommended [JIndex].type == UpgradeCardType.DecorUpgrade) {
				var decor = ReturnDecorUpgrade (availableRecommended [JIndex].ID);
				// For decor, the recommendation ID is the decor type's integer value, matching
				// ReturnDecorUpgrade.
				int icurrUpgr = GetCurrentDecorUpgradeLevel (availableRecommended [JIndex].ID);
				GameObject animObj = GetCurrentDecorAnimation (availableRecommended [JIndex].ID);
				RecommendedCards [JIndex].SetCurrentDecorInfo (decor, icurrUpgr, animObj);
			}

			RecommendedCards [JIndex].gameObject.SetActive (true);
			RecommendedCards [JIndex].SetRecommended ();	
		}

	}
	/// <summary>
	/// Returns the live list that LoadTheseRecommended builds, not a copy.
	/// </summary>
	public List<RecommendedMap> GetRecomandedList ()
	{
		return availableRecommended;
	}
	private List<meRawItem> rawItemLists;
	private List<UIDecorUpgrades> decorsLists;
	private List<int> RidsAppliance;
	private List<int> RidsFood;
	private List<int> RidsDecor;

	/// <summary>
	/// Returns true only the first time an ID is seen for its type since the last reset, yet
	/// appends the ID on every call. The Rids lists therefore count occurrences. Any other card
	/// type returns false and records nothing.
	/// </summary>
	private bool isIdAvailable (UpgradeCardType type, int id)
	{
		bool isAvailable = false;
		if (type == UpgradeCardType.ApplianceUpgrade) {
			if (!RidsAppliance.Contains (id)) {
				isAvailable = true;
				RidsAppliance.Add (id);
			} else {
				RidsAppliance.Add (id);
			}
		}
		if (type == UpgradeCardType.FoodUpgrade) {
			if (!RidsFood.Contains (id)) {
				isAvailable = true;
				RidsFood.Add (id);
			} else {
				RidsFood.Add (id);
			}
		}
		if (type == UpgradeCardType.DecorUpgrade) {
			if (!RidsDecor.Contains (id)) {
				isAvailable = true;
				RidsDecor.Add (id);
			} else {
				RidsDecor.Add (id);
			}
		}
		return isAvailable;
	}

	/// <summary>
	/// Linear search by id. Returns null when there is no match.
	/// </summary>
	private MarketCard ReturnCard (int iD, MarketCard[] cards)
	{
		for (int iIndex=0; iIndex<cards.Length; iIndex++) {
			if (cards [iIndex].id == iD) {
				return cards [iIndex];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns null for a cuisine outside the three cases.
	/// </summary>
	private MarketCard[] GetApplianceForCuisine (EnumCusine enumCusin)
	{
		if (enumCusin == EnumCusine.Northen) {
			return ApplianceNorthern;
		} else if (enumCusin == EnumCusine.Southern) {
			return ApplianceSouthern;
		} else if (enumCusin == EnumCusine.Coastal) {
			return ApplianceCoastal;
		} 
		return null;
	}


	/// <summary>
	/// Searches the list that LoadTheseRecommended loads, so it must not be called before that
	/// method has run.
	/// </summary>
	private meRawItem ReturnRawitem (int iD)
	{
		for (int iIndex=0; iIndex<rawItemLists.Count; iIndex++) {
			if (rawItemLists [iIndex].rawItemId == iD) {
				return rawItemLists [iIndex];
			}
		}
		return null;
	}

	/// <summary>
	/// Matches on the decor type cast to int, the same key used by the decor cards.
	/// </summary>
	private UIDecorUpgrades ReturnDecorUpgrade (int iD)
	{
		for (int iIndex=0; iIndex<decorsLists.Count; iIndex++) {
			if ((int)decorsLists [iIndex].type == iD) {
				return decorsLists [iIndex];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the controller's highest successfully played level, whatever cuisine is passed.
	/// </summary>
	public int GetUserLvlForCuisine (EnumCusine enumCusine)
	{
		return (meGameController.controller.iMaxLevelSuccessPlayed ());
	}


	/// <summary>
	/// Chooses the per-kind level lookup. Any other card type counts as level 0.
	/// </summary>
	private int GetCurrentUpgradeLevel (UpgradeCardType upgradeCardType, int ID)
	{
		if (upgradeCardType == UpgradeCardType.ApplianceUpgrade) {

			return GetCurrentApplianceUpgradeLevel (ID);

		} else if (upgradeCardType == UpgradeCardType.FoodUpgrade) {

			return GetCurrentFoodUpgradeLevel (ID);

		} else if (upgradeCardType == UpgradeCardType.DecorUpgrade) {

			return GetCurrentDecorUpgradeLevel (ID);

		}
		return 0;
	}



	private int GetCurrentApplianceUpgradeLevel (int iStationID)
	{
		return meGameController.controller.GetApplianceUpgrade (iStationID).upgradeLevel;
	}

	private int GetCurrentFoodUpgradeLevel (int iStationID)
	{
		return meGameController.controller.GetItemUpgrade (iStationID).upgradeLevel;
	}

	
	private int GetCurrentDecorUpgradeLevel (int iStationID)
	{
		return meGameController.controller.GetDecorUpgrade (iStationID).upgradeLevel;
	}



	public GameObject GetCurrentApplianceAnimation (int icardID)
	{
		return GetGenericAnimation (UpgradeCardType.ApplianceUpgrade, icardID);
	}
	
	public GameObject GetCurrentFoodAnimation (int icardID)
	{
		return GetGenericAnimation (UpgradeCardType.FoodUpgrade, icardID);
	}
	
	public GameObject GetCurrentDecorAnimation (int icardID)
	{
		return GetGenericAnimation (UpgradeCardType.DecorUpgrade, icardID);
	}
	
	/// <summary>
	/// Returns a new instance of the first prefab in AnimArray whose Market_UpgradeCapacity matches
	/// both objID and type. Each call creates a new object, which the caller then owns. Returns
	/// null when nothing matches. Every prefab in AnimArray needs that component.
	/// </summary>
	public GameObject GetGenericAnimation (UpgradeCardType type, int staionID)
	{
		foreach (GameObject anim in AnimArray) {
			if (anim.GetComponent<Market_UpgradeCapacity>().objID == staionID && 
			    anim.GetComponent<Market_UpgradeCapacity>().type == type) {
				
				return Instantiate (anim);
			}
		}
		return null;
	}


	public List<GameObject> AnimArray;

	/// <summary>
	/// List.Remove drops one occurrence of the ID, then the check reports whether another remains.
	/// For example, [3,3] becomes [3] and returns true; [3] becomes [] and returns false.
	/// </summary>
	public bool isIDStillRecommended (int ID, UpgradeCardType type)
	{
		if (type == UpgradeCardType.FoodUpgrade) {
			RidsFood.Remove (ID);
			return RidsFood.Contains (ID);
		} else if (type == UpgradeCardType.DecorUpgrade) {
			RidsDecor.Remove (ID);
			return RidsDecor.Contains (ID);
		} else if (type == UpgradeCardType.ApplianceUpgrade) {
			RidsAppliance.Remove (ID);
			return RidsAppliance.Contains (ID);
		}
		return false;
	}

	/// <summary>
	/// Only when all three Rids lists are empty does it show the no-upgrade message and clear
	/// isAnyRecommedAvailable.
	/// </summary>
	public void SetRecommendWindowStatus ()
	{
		if (RidsFood.Count == 0 && RidsDecor.Count == 0 && RidsAppliance.Count == 0) {
			recomendedNoUpgradeMsg.SetActive (true);
			isAnyRecommedAvailable = false;
		} else {
			recomendedNoUpgradeMsg.SetActive (false);
		}
	}

	public void UpdateGivenID (int ID, UpgradeCardType type)
	{
		// GetArryforType returns null for any other card type.
		FindAndUpdateID (GetArryforType (type), ID);
	}

	public void UpdateRecommendedID (int ID)
	{
		FindAndUpdateID (RecommendedCards, ID);
	}

	public UIUpgradeCard[] GetArryforType (UpgradeCardType type)
	{
		if (type == UpgradeCardType.ApplianceUpgrade) {
			return AppliancesCards;
		} else if (type == UpgradeCardType.FoodUpgrade) {
			return FoodCards;
		} else if (type == UpgradeCardType.DecorUpgrade) {
			return DecorCards;
		}
		return null;
	}

	/// <summary>
	/// Considers only active cards and updates just the first one whose GetID matches.
	/// </summary>
	public void FindAndUpdateID (UIUpgradeCard[] array, int id)
	{
		for (int iIndex = 0; iIndex < array.Length; iIndex++) {
			if (array [iIndex].gameObject.activeSelf && array [iIndex].GetID () == id) {
				array [iIndex].UpdateDuplicateCard ();
				return;
			}
		}
	}

	public void PlayTapSound ()
	{
		meAudioController.Instance.PlayLocationAudio (UIRoot.root.UiAudioSource, meAudioController.Instance.uiButtonTap, false);
	}


	/// <summary>
	/// Invoke finds the method by name, so renaming DisableMarketComponent would silently stop this
	/// delayed call.
	/// </summary>
	void Start ()
	{
		Invoke ("DisableMarketComponent", 1.0f);
	}
	
	void LoadNorthren ()
	{
		SetCusineData (EnumCusine.Northen);
	}
	
	/// <summary>
	/// Re-centres the root's RectTransform before deactivating it and the three main tab panels.
	/// </summary>
	void DisableMarketComponent ()
	{		
		root.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		
		root.SetActive (false);
		applianceMarket.SetActive (false);
		decorMarket.SetActive (false);
		foodMarket.SetActive (false);
		
	}
	
	private List<meRawItem> getSortedRawItems ()
	{
		System.Collections.Generic.List<meRawItem> rawItemLists = LevelConfigure.getRawItems ();
		RawItemSort comparer = new RawItemSort ();
		rawItemLists.Sort (comparer);
		return rawItemLists;
		
	}
	
	private List<UIDecorUpgrades> getSortedDecorItems ()
	{
		List<UIDecorUpgrades> decorsLists = null;
		// Copied before sorting, as in LoadDecorData.
		decorsLists = new List<UIDecorUpgrades> (meSectionGeomatry.geomatry.kitchenController.decorUpgrades);
		DecorSort comparer = new DecorSort ();
		decorsLists.Sort (comparer);
		return decorsLists;
	}
	
	
	
	/// <summary>
	/// Northern goes through the tutorial path, which may open a tutorial tab or hide the market
	/// again. Other cuisines enable the tab buttons and go straight to the recommended tab. The
	/// analytics, onUpgradeDone event and daily-challenge check run afterwards in both cases.
	/// </summary>
	public override void Show ()
	{
		base.Show ();
		animatorRoot.GetComponent<Animator> ().SetTrigger ("In");
		
		if (meGameController.CurrentCusine == EnumCusine.Northen) {
			InvokeMarketTutorialPending ();
		} else {
			UpdateButtons ();
			OnRecommendedMarketButn ();
		}
		setAnalyiticsEvent ();
		Events.onUpgradeDone.Invoke ();
		UIRoot.root.dailyChallenges.CheckForDailyChallange ();
    }
	
	
	private void setAnalyiticsEvent ()
	{
		meGameController.controller.pluginManager.analytics.onMarketOpen ();
	}
	
	
	/// <summary>
	/// Same as Show, except it sends no analytics event and does no daily-challenge check.
	/// </summary>
	public override void ShowRoot ()
	{
		base.ShowRoot ();
		animatorRoot.GetComponent<Animator> ().SetTrigger ("In");
		if (meGameController.CurrentCusine == EnumCusine.Northen) {
			InvokeMarketTutorialPending ();
		} else {
			UpdateButtons ();
			OnRecommendedMarketButn ();
		}
		Events.onUpgradeDone.Invoke ();
	}
	
	/// <summary>
	/// Clears both flags so the next opening can auto-direct and close normally. Only the three
	/// main tab panels are deactivated here.
	/// </summary>
	public override void Hide ()
	{
		isAutoDirectFromRecommended = false;

		isClosingPopUp = false;
		
		applianceMarket.SetActive (false);
		foodMarket.SetActive (false);
		decorMarket.SetActive (false);

		base.Hide ();

		// Once five or more levels have been played this session, every market close also opens
		// the rate-us popup.
		if (UIRoot.root.preLevelSelect.LevelsPlayedInCurrentSession >= 5) {
			UIRoot.root.rateUs. Show();
		}

		meGameController.controller.pluginManager.analytics.onMarketClose ();

	}

	/// <summary>
	/// Like Hide, but it does not deactivate the tab panels or send the close analytics event.
	/// </summary>
	public override void HideRoot ()
	{
		isAutoDirectFromRecommended = false;

		isClosingPopUp = false;
		base.HideRoot ();

		if (UIRoot.root.preLevelSelect.LevelsPlayedInCurrentSession >= 5) {
			UIRoot.root.rateUs. Show();
		}

	}

	/// <summary>
	/// Returns an offer tier (0, 1 or 2), or -1 for none. The shortfall is the summed cost of the
	/// active recommended cards minus the player's coins. The tiers cover shortfalls in
	/// (5000,10000], (10000,22000] and above 22000, and each tier is given at most once per week
	/// number. For example, costs of 8000 and 9000 with 4000 coins leave a shortfall of 13000,
	/// which gives tier 1 if WeekNo_CoinOffer_2 differs from this week.
	/// </summary>
	int CheckForCoinOffer()
	{
		if (!isAnyRecommedAvailable)
			return -1;

		// No offer at all while the combo shop's isDiwaliUpdate flag is false.
		if (!UIRoot.root.comboShop.isDiwaliUpdate)
			return -1;

		int coinDiff = 0;
		for (int i = 0; i < RecommendedCards.Length; i++) {
			// Each active card's cost text must parse as a plain integer, or int.Parse throws.
			if(RecommendedCards[i].gameObject.activeSelf)
				coinDiff +=  int.Parse(RecommendedCards[i].GetComponent<UIUpgradeCard>().txCoinCost.text);
		}
		
		coinDiff -= meGameController.playerDaya._coins;

		if (coinDiff <= 0)
			return -1;
		
		int week = GetCurrentWeekNumber();

		if (coinDiff > 5000 && coinDiff <= 10000 && meGameController.playerDaya.WeekNo_CoinOffer_1 != week)
		{
			// The week is stored as soon as the tier is chosen, before the offer is actually
			// displayed.
			meGameController.playerDaya.WeekNo_CoinOffer_1 = week;
			return 0;
		}
			
		if (coinDiff > 10000 && coinDiff <= 22000 && meGameController.playerDaya.WeekNo_CoinOffer_2 != week)
		{
			meGameController.playerDaya.WeekNo_CoinOffer_2 = week;

			return 1;
		}
		
		if (coinDiff > 22000 && meGameController.playerDaya.WeekNo_CoinOffer_3 != week)
		{
			meGameController.playerDaya.WeekNo_CoinOffer_3 = week;

			return 2;
		}

		return -1;
	}
	
	/// <summary>
	/// Uses the device's current culture for the calendar, the week rule and the first day of the
	/// week, so the number can differ between locales.
	/// </summary>
	private int GetCurrentWeekNumber()
	{
		DateTimeFormatInfo formatInfo = DateTimeFormatInfo.CurrentInfo;
		System.DateTime date = System.DateTime.Now;
		DateTimeFormatInfo mfi = DateTimeFormatInfo.CurrentInfo;
		
		Calendar cal = formatInfo.Calendar;
		
		int weekNum = cal.GetWeekOfYear(date,
		                                mfi.CalendarWeekRule,
		                                mfi.FirstDayOfWeek);

		return weekNum;
	}
	
	public void OnClose ()
	{


        // Ignores repeated taps while the out animation runs.
        if (isClosingPopUp)
            return;


        if (UIRoot.root.tutorial.isInUITutorial () == false) {

			int index = CheckForCoinOffer();
			
			if (index != -1)
			{		
				// A coin offer replaces closing. isClosingPopUp stays false, so the next tap
				// checks again, and the tier already used this week is skipped.
				UIRoot.root.coinOffer.CoinOffer().ShowCoinOffer (index);
				return;
			}
		}

		isClosingPopUp = true;
		
		meAudioController.Instance.PlayLocationAudio (UIRoot.root.UiAudioSource, meAudioController.Instance.uiPopupOut, false);
		animatorRoot.GetComponent<Animator> ().SetTrigger ("Out");
		
		// Hide is delayed half a second so the Out animation can play. Invoke finds it by name, so
		// it must keep that name.
		base.Invoke ("Hide", 0.5f);
		if (UIRoot.root.tutorial.isInUITutorial() && meGameController.controller.iMaxLevelPlayed () == 2)
			meGameController.controller.pluginManager.analytics.setScreenEvent(Screens.Tutorial_MarketClose_Select);


			
	}

	/// <summary>
	/// Resets all four tab buttons to normal scale and enlarges the chosen one to 1.3.
	/// </summary>
	public void ResizeBtns (Button btn)
	{
		applianceBtn.gameObject.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		decorbutn.gameObject.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		foodbutn.gameObject.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		recommendbutn.gameObject.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		btn.gameObject.GetComponent<RectTransform> ().localScale = new Vector3 (1.3f, 1.3f, 1.3f);
	}

	/// <summary>
	/// The tutorial analytics event is sent before the early return, so it fires even when the
	/// appliance tab is already open.
	/// </summary>
	public void OnApplianceMarketButn ()
	{
		recommendedRibbin.SetActive (false);

		marketHeading.text = "APPLIANCE";
		if (UIRoot.root.tutorial.isInUITutorial () && meGameController.controller.iMaxLevelPlayed () == 2)
			meGameController.controller.pluginManager.analytics.setScreenEvent (Screens.Tutorial_KitchenUpgradeTab_Select);
		if (applianceMarket.activeSelf) {
			return;
		}
		ResizeBtns (applianceBtn);
		
		darkBaseAppliance.SetActive (false);
		darkBaseDecor.SetActive (true);
		darkBaseFood.SetActive (true);
		darkBaseRecommended.SetActive (true);
		
		lightBaseAppliance.SetActive (true);
		lightBaseDecor.SetActive (false);
		lightBaseFood.SetActive (false);
		lightBaseRecommended.SetActive (false);
		
		applianceMarket.SetActive (true);
		foodMarket.SetActive (false);
		decorMarket.SetActive (false);
		recommendedMarket.SetActive (false);
		applicanceDelta.CalculateChild ();
		
		marketHeading.text = "APPLIANCE";

		recommendedRibbin.SetActive (false);
	}
	public void OnDecorMarketButn ()
	{
		if (decorMarket.activeSelf) {
			return;
		}
		ResizeBtns (decorbutn);
		
		darkBaseAppliance.SetActive (true);
		darkBaseDecor.SetActive (false);
		darkBaseFood.SetActive (true);
		darkBaseRecommended.SetActive (true);
		
		lightBaseAppliance.SetActive (false);
		lightBaseDecor.SetActive (true);
		lightBaseFood.SetActive (false);
		lightBaseRecommended.SetActive (false);
		
		applianceMarket.SetActive (false);
		foodMarket.SetActive (false);
		decorMarket.SetActive (true);
		recommendedMarket.SetActive (false);
		decoreDelta.CalculateChild ();
		
		marketHeading.text = "INTERIOR";

		recommendedRibbin.SetActive (false);
	}
	public void OnFoodMarketButn ()
	{
		if (foodMarket.activeSelf) {
			return;
		}
		ResizeBtns (foodbutn);
		
		darkBaseAppliance.SetActive (true);
		darkBaseDecor.SetActive (true);
		darkBaseFood.SetActive (false);
		darkBaseRecommended.SetActive (true);
		
		lightBaseAppliance.SetActive (false);
		lightBaseDecor.SetActive (false);
		lightBaseFood.SetActive (true);
		lightBaseRecommended.SetActive (false);
		
		applianceMarket.SetActive (false);
		foodMarket.SetActive (true);
		decorMarket.SetActive (false);
		recommendedMarket.SetActive (false);
		foodDelta.CalculateChild ();
		
		marketHeading.text = "FOOD";

		recommendedRibbin.SetActive (false);
	}
	public void OnRecommendedMarketButn ()
	{
		ShowRecommended ();
		
	}
	
	/// <summary>
	/// Unlike ShowRecommended, this always opens the recommended tab and shows the no-upgrade
	/// message when nothing is available.
	/// </summary>
	public void OpenRecommendedMarket ()
	{
		recomendedNoUpgradeMsg.SetActive (!isAnyRecommedAvailable);
		ResizeBtns (recommendbutn);
		
		darkBaseAppliance.SetActive (true);
		darkBaseDecor.SetActive (true);
		darkBaseFood.SetActive (true);
		darkBaseRecommended.SetActive (false);
		
		lightBaseAppliance.SetActive (false);
		lightBaseDecor.SetActive (false);
		lightBaseFood.SetActive (false);
		lightBaseRecommended.SetActive (true);
		
		applianceMarket.SetActive (false);
		foodMarket.SetActive (false);
		decorMarket.SetActive (false);
		recommendedMarket.SetActive (true);
		recommendedDelta.CalculateChild ();
		
		marketHeading.text = "UPGRADES";
		
		recommendedRibbin.SetActive (true);
	}
	
	private void ShowRecommended ()
	{
		// With nothing recommended, it falls back to the appliance tab. OnApplianceMarketButn then
		// overwrites the heading with APPLIANCE.
		if (!isAnyRecommedAvailable) {
			marketHeading.text = "UPGRADES";
			OnApplianceMarketButn ();
			return;
		}
		recomendedNoUpgradeMsg.SetActive (false);
		
		ResizeBtns (recommendbutn);
		
		darkBaseAppliance.SetActive (true);
		darkBaseDecor.SetActive (true);
		darkBaseFood.SetActive (true);
		darkBaseRecommended.SetActive (false);
		
		lightBaseAppliance.SetActive (false);
		lightBaseDecor.SetActive (false);
		lightBaseFood.SetActive (false);
		lightBaseRecommended.SetActive (true);
		
		recommendedMarket.SetActive (true);
		
		applianceMarket.SetActive (false);
		foodMarket.SetActive (false);
		decorMarket.SetActive (false);
		recommendedDelta.CalculateChild ();
		
		isrunning = false;
		
		marketHeading.text = "UPGRADES";
		
		recommendedRibbin.SetActive (true);
		
	}
	
	private UIUpgradeCard recommendCard;
	
	private bool isrunning;
	
	/// <summary>
	/// The isAny...Available flags record whether a card setter returned true. The
	/// is...CardinMarket flags record whether a tab shows at least one card.
	/// </summary>
	private bool isAnyApplianceAvailable = false;
	
	private bool isAnyFoodAvailable = false;
	
	private bool isAnyDecorAvailable = false;
	
	private bool isAnyRecommedAvailable = false;
	
	private bool isAppliaceCardinMarket = false;
	
	private bool isFoodCardinMarket = false;
	
	private bool isDecorCardinMarket = false;
	
	private bool isRecommedCardinMarket = false;
	
	/// <summary>
	/// Each constant is both the level threshold for its tab and that tab's tutorial ID. Below a
	/// threshold the tab flag is forced off: at level 4, appliance (2) and food (3) stay on and
	/// decor is switched off. If no tab remains, the market hides. Otherwise the first tab whose
	/// tutorial is not yet in listUiTutorialID opens, in the order appliance, decor, food, and its
	/// tutorial starts 0.3 s later. When none is pending, the recommended tab opens with
	/// auto-direct set.
	/// </summary>
	public void InvokeMarketTutorialPending ()
	{
		int APPLIANCE_IDS_INTRODUCED = 2;
		int DECOR_IDS_INTRODUCED =10;
		int FOODS_IDS_INTRODUCED = 3;

		int totalCount = meGameController.controller.iMaxLevelSuccessPlayed ();

		if (totalCount < APPLIANCE_IDS_INTRODUCED)
		{
			isAppliaceCardinMarket = false;
		}

		if (totalCount < DECOR_IDS_INTRODUCED)
		{
			isDecorCardinMarket = false;
		}
		
		if (totalCount < FOODS_IDS_INTRODUCED)
		{
			isFoodCardinMarket = false;
		}
        
		if (ianyMarketActive () == false) {

			Hide ();
			return;
		}
		UpdateButtons ();
		if (totalCount >= APPLIANCE_IDS_INTRODUCED && 
			!meGameController.CuisineInfo.listUiTutorialID.Contains (APPLIANCE_IDS_INTRODUCED)) {
			OnApplianceMarketButn();
			
			tutorialId = APPLIANCE_IDS_INTRODUCED;
			Invoke ("StartTutorial", 0.3f);
			
		} else if (totalCount >= DECOR_IDS_INTRODUCED && 
			!meGameController.CuisineInfo.listUiTutorialID.Contains (DECOR_IDS_INTRODUCED)) {
			OnDecorMarketButn();
			
			tutorialId = DECOR_IDS_INTRODUCED;
			Invoke ("StartTutorial", 0.3f);
			
		} else if (totalCount >= FOODS_IDS_INTRODUCED && 
			!meGameController.CuisineInfo.listUiTutorialID.Contains (FOODS_IDS_INTRODUCED)) {
			OnFoodMarketButn();
			
			tutorialId = FOODS_IDS_INTRODUCED;
			Invoke ("StartTutorial", 0.3f);
		} else {
			isAutoDirectFromRecommended = true;
			OnRecommendedMarketButn();
		}
	}
	/// <summary>
	/// The recommended tab does not count here, so a market with only recommendations still hides.
	/// </summary>
	private bool ianyMarketActive ()
	{
		return (isAppliaceCardinMarket || isDecorCardinMarket || isFoodCardinMarket);
	}

	private void UpdateButtons ()
	{
		foodbutn.interactable = isFoodCardinMarket;
		foodbasebtn.interactable = isFoodCardinMarket;
		decorbutn.interactable = isDecorCardinMarket;
		decorbasebtn.interactable = isDecorCardinMarket;
		recommendbutn.interactable = isRecommedCardinMarket;
		recommdendbasebtn.interactable = isRecommedCardinMarket;

	}
	
	/// <summary>
	/// Places a copy of the prefab under the recommended panel's first child. The scale is reset to
	/// 1 because SetParent keeps world scale by default.
	/// </summary>
	public void InitThisObject (GameObject obj)
	{
		GameObject RecomendGrid = recommendedMarket.transform.GetChild (0).gameObject;
		GameObject card = Instantiate (obj, RecomendGrid.transform.position, RecomendGrid.transform.rotation) as GameObject;
		card.transform.SetParent (RecomendGrid.transform);
		card.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		recommendCard = card.GetComponent<UIUpgradeCard> ();
	}
	
	/// <summary>
	/// When nothing is available and the tab was reached automatically, it moves to the appliance
	/// tab instead of showing an empty recommended tab. The auto-direct flag is cleared in both
	/// branches.
	/// </summary>
	public void SetRecommendPanelMsg (bool aviailable)
	{
		if (aviailable == false && isAutoDirectFromRecommended == true) {
			isAutoDirectFromRecommended = false;

			recomendedNoUpgradeMsg.SetActive (false);

			OnApplianceMarketButn();
		}
		else
		{	
			isAutoDirectFromRecommended = false;
			recomendedNoUpgradeMsg.SetActive (!aviailable);
		}
	}

	/// <summary>
	/// Written just before the delayed StartTutorial call, which reads it when it runs.
	/// </summary>
	private int tutorialId;
	
	public void StartTutorial ()
	{
		TutorialController.Instance.StartUITutorial (tutorialId);
	}
}
