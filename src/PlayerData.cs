/*
 * Serializable save state for one player: currencies, supply regeneration settings, purchase and
 * tutorial flags, ad counters, and per-cuisine progress in CuisinData. Init is meant to run after
 * loading. It builds one CuisineData per enum value when the list is missing or empty, sets supply
 * defaults when supplyMaxAmount is 0, and creates four star slots. initCuisineData(type) then
 * creates any missing per-cuisine lists and upgrade arrays, taking their sizes from
 * LevelConfigure, the controller's Appliances enum and the kitchen's decor upgrades. The nested
 * CuisineData, ItemUpgrades and Level classes hold records per cuisine, per upgradeable thing and
 * per level.
 */
using UnityEngine;
using System;

using System.Collections.Generic;
[System.Serializable]
public class PlayerData
{



	public enum TutorialStage
    {
        None = 0,
        FirstLvlComplete,
        SecondLvlComplete,
        ThirdLvlComplete
    }

    public TutorialStage FtueStage = TutorialStage.None;

    public string userID="User01";

    public int fileID;

    public bool isLogedInGPS;

    public System.DateTime gameInstalledAtTime;

    public DateTime cuisineTwoUnlockedAtTime ;

    public DateTime cuisineThreeUnlockedAtTime = System.DateTime.Now;

    public bool isMusicDisabled;

    public bool isSFXDisabled;

    public int _supplies = 127;

    public int _coins = 1000;

    public int _PerGameSupplyCost = 0;

    public int _DiamondValueforPopUp = 0;

    // new supply unit paramets

    public TimeSpan supplytimeLeft;

    /// <summary>
    /// Init sets this from local DateTime.Now, while gameInstalledAtTime uses UtcNow.
    /// </summary>
    public DateTime supplysavingTime;

    public int supplyMaxAmount;

    public int supplyunitGenerationTime; // in seconds

    public int supplyGenerationUnits; // no of units to generat in unit time

    // End new supply unit parameters

    public int WeekNo_CoinOffer_1 = -1;

    public int WeekNo_CoinOffer_2 = -1;

    public int WeekNo_CoinOffer_3 = -1;

    public bool isCloudSyncWarningShown=false;

    public List<CuisineData> CuisinData;

    public List<int> iCurrentStars;

    public List<int> pStoryShown;  // is store poped up once

    public bool isStoryPlayed = false; // casue story need to show once(in gameplay)

    public bool isBaskedUpgradePurchased = false;
    public bool isUnlimitedLifePurchased = false;
    public bool isRemoveAdsPurchased = false;

    public bool isCombo1Purchased = false;

    public bool isDiwaliComboPurchased = false;


    public int sessionCounter = 0;
    public bool isPermissionChecked = false;

    public bool isTapAndHoldTuorialfinished = false;

    public bool isExtra50SuppliesGivn = false;

	public int Total_Success_Ads = 0;  // for ad required on supplies.
	public int  Total_Requested_Ads = 0;
	public int Total_Failed_Ads = 0;


    /// <summary>
    /// Replaces the list with one fresh entry per EnumCusine value, in the order Enum.GetValues
    /// returns them. Only the type is set on each entry.
    /// </summary>
    private void InitCuisine()
    {
        CuisinData = new List<CuisineData>();

        foreach (EnumCusine item in Enum.GetValues (typeof(EnumCusine)))
        {

            CuisinData.Add (GetInitCuisine (item));
        }
    }
		   

	/// <summary>
	/// Call this for a cuisine before reading its lists or upgrade arrays. GetCuisineIndex appends
	/// the cuisine if it is absent. Each list is replaced only when it is null or empty, so
	/// recorded progress is kept. Upgrade arrays are rebuilt only when they are null or
	/// zero-length, so existing upgrade levels survive.
	/// </summary>
	public void initCuisineData(EnumCusine type)
	{

		int currentCuisineIndex = GetCuisineIndex(type);

		// Must run before InitItemUpgrade below, which reads food data through
		// LevelConfigure.getInstance.
		LevelConfigure.Initialize();

        if (CuisinData[currentCuisineIndex].listLevelTutorialsFinished == null ||
                CuisinData[currentCuisineIndex].listLevelTutorialsFinished.Count == 0)
        {
            CuisinData[currentCuisineIndex].listLevelTutorialsFinished = new List<int>();
        }

        if (CuisinData[currentCuisineIndex].listUiTutorialID == null ||
                CuisinData[currentCuisineIndex].listUiTutorialID.Count == 0)
        {
            CuisinData[currentCuisineIndex].listUiTutorialID = new List<int>();
        }

        if (CuisinData[currentCuisineIndex].listPIdsIntroduced == null ||
                CuisinData[currentCuisineIndex].listPIdsIntroduced.Count == 0)
        {
            CuisinData[currentCuisineIndex].listPIdsIntroduced = new List<int>();
        }

        if(CuisinData[currentCuisineIndex].rawItemIds==null||CuisinData[currentCuisineIndex].rawItemIds.Count==0)
        {
            CuisinData[currentCuisineIndex].rawItemIds = new List<int>();
        }
		
        if(CuisinData[currentCuisineIndex].lvlswithPowerUps==null||CuisinData[currentCuisineIndex].lvlswithPowerUps.Count==0)
		{
			CuisinData[currentCuisineIndex].lvlswithPowerUps = new List<int> ();
		}
      
		
		if(CuisinData[currentCuisineIndex].levels==null||CuisinData[currentCuisineIndex].levels.Count==0)
        {
            CuisinData[currentCuisineIndex].levels = new List<Level>();
        }

		if(CuisinData[currentCuisineIndex].itemsUpgrade==null||CuisinData[currentCuisineIndex].itemsUpgrade.Length==0)
		{
			InitItemUpgrade(currentCuisineIndex,type);
		}

		if(CuisinData[currentCuisineIndex].appliancesUpgrade==null||CuisinData[currentCuisineIndex].appliancesUpgrade.Length==0)
		{
			InitApplianceUpgrade(currentCuisineIndex);
		}

		if(CuisinData[currentCuisineIndex].decorUpgrade==null||CuisinData[currentCuisineIndex].decorUpgrade.Length==0)
		{
			InitDecorUpgrade(currentCuisineIndex);
		}

	}

    /// <summary>
    /// Linear search by cuisine type. When no entry matches, it appends a new CuisineData holding
    /// only the type and returns its index. It therefore never returns -1, but it can grow the
    /// list.
    /// </summary>
    public int GetCuisineIndex(EnumCusine type)
    {
        for (int i = 0; i < CuisinData.Count; i++)
        {
            if (CuisinData[i].cusineType == type)
            {
                return i;
            }
        }
        
        PlayerData.CuisineData data = new CuisineData();
        data.cusineType = type;
        CuisinData.Add(data);
        return CuisinData.Count-1;
    }

    CuisineData GetInitCuisine(EnumCusine type)
    {

        return new CuisineData
        {
            cusineType = type
        };
    }

	/// <summary>
	/// Builds one upgrade slot per raw item, in the cuisine's rawItems order. maxLevel is
	/// levelUpgrade.Length - 1, so 4 upgrade stages give maxLevel 3. An item with no upgrades keeps
	/// maxLevel 0 and only logs a warning.
	/// </summary>
	void InitItemUpgrade(int index, EnumCusine type)
	{
		List<meRawItem> foodItems = LevelConfigure.getInstance.GetCuisineFoodData(type).rawItemList.rawItems;

		CuisinData[index].itemsUpgrade= new ItemUpgrades[foodItems.Count];

		for(int i=0;i<foodItems.Count;i++)
		{
			CuisinData[index].itemsUpgrade[i]= new ItemUpgrades();
			CuisinData[index].itemsUpgrade[i].itemID= foodItems[i].rawItemId;
			CuisinData[index].itemsUpgrade[i].upgradeLevel= 0;
			if(foodItems[i].levelUpgrade!=null && foodItems[i].levelUpgrade.Length > 0)
				CuisinData[index].itemsUpgrade[i].maxLevel= foodItems[i].levelUpgrade.Length-1;
			else
				Debug.LogWarning("Food Item does not have upgrades, raw id is "+foodItems[i].rawItemId);
		}
	}

	void InitApplianceUpgrade(int index)
	{
		// Sized to the number of values in the controller's Appliances enum type. Each slot k
		// stores the enum's integer value as itemID, and its cap comes from the market's
		// iMaxUpgrade for that value.
		CuisinData[index].appliancesUpgrade= new ItemUpgrades[System.Enum.GetValues(meGameController.controller.Appliances).Length];

		int k = 0;
		foreach (int i in System.Enum.GetValues(meGameController.controller.Appliances))
		{
			CuisinData[index].appliancesUpgrade[k]= new ItemUpgrades();
			CuisinData[index].appliancesUpgrade[k].itemID= i;
			CuisinData[index].appliancesUpgrade[k].upgradeLevel= 0;
			CuisinData[index].appliancesUpgrade[k].maxLevel=UIRoot.root.market.iMaxUpgrade(i);
			k++;
		}
	}

	void InitDecorUpgrade(int index)
	{
		// One slot per kitchen decor upgrade. itemID is the decor type cast to int, and maxLevel
		// is the last index of its upgrades array.
		CuisinData[index].decorUpgrade= new ItemUpgrades[meSectionGeomatry.geomatry.kitchenController.decorUpgrades.Length];

		for(int i=0;i<meSectionGeomatry.geomatry.kitchenController.decorUpgrades.Length;i++)
		{
			CuisinData[index].decorUpgrade[i]= new ItemUpgrades();
			CuisinData[index].decorUpgrade[i].itemID= (int)meSectionGeomatry.geomatry.kitchenController.decorUpgrades[i].type;
			CuisinData[index].decorUpgrade[i].upgradeLevel= 0;
			CuisinData[index].decorUpgrade[i].maxLevel=meSectionGeomatry.geomatry.kitchenController.decorUpgrades[i].upgrades.Length-1;
		}
	}

	public void Init()
	{

        // Runs before any of this object's own setup.
        UIRoot.Init();


        // Only when there is no cuisine data, such as a first install. This is also the only place
        // gameInstalledAtTime is stamped, in UTC.
        if (CuisinData == null || CuisinData.Count == 0)
        {
            LevelConfigure.Initialize();
            InitCuisine();
            gameInstalledAtTime = DateTime.UtcNow;
        }

        // A supplyMaxAmount of 0 marks supply settings that were never set up. The cap becomes 100
        // with the basket upgrade or 50 without it. Supplies then regenerate one unit every 180
        // seconds, with the countdown starting at the full interval.
        if(supplyMaxAmount == 0)
        {

            if(isBaskedUpgradePurchased)
            {
                supplyMaxAmount = 100;
            }
            else
            {
                supplyMaxAmount = 50;
            }
       
            supplyunitGenerationTime =180;

            supplyGenerationUnits =1;

            supplytimeLeft = TimeSpan.FromSeconds(supplyunitGenerationTime);

            supplysavingTime = System.DateTime.Now;
        }



        // Four slots, all starting at 0 stars.
        if(iCurrentStars == null||iCurrentStars.Count==0)
        {
            iCurrentStars = new List<int>();

            for (int i = 0; i < 4; i++)
            {
                iCurrentStars.Add(0);
            }
        }
        

	}

	[System.Serializable]
	public class CuisineData
	{
		public EnumCusine cusineType;
		public bool isCuisineIntroduced;
        public int _totalCoinsCollected;
        public int _totalCustomerServed;
        /// <summary>
        /// New cuisines start at day 1, level 1 and one level played.
        /// </summary>
        public int day=1;
		public int currentLevel=1;
		public int totalLevelPlayed=1;
		public List<int> listLevelTutorialsFinished;
        public List<int> listUiTutorialID;
		
        public bool isBurnTutorialFinish;

        public bool isDrinkTutorialFinish;
 
        public bool isPowerUpTutorialFinish;

        public bool isWarmingTutorialFinish;

        public bool isPrwanSoupTutorialFinished;

        public bool isCrabSoupTutorialFinished;

        public bool isSaladTutorialFinished;

        public bool isRiceTutorialFinished;

        public List<int> listPIdsIntroduced; // in order to get show them all tutorials for available powerups.

        public List<int> rawItemIds;

		public List<int> lvlswithPowerUps;

		public List<Level> levels;

		public ItemUpgrades[] itemsUpgrade;

		public ItemUpgrades[] appliancesUpgrade;

		public ItemUpgrades[] decorUpgrade;
				                           
        public int adsWatchedForSupplies;
        public int adsWatchedForTwoXRewards;
        public int adsWatchedForPowerups;
        public int adsWatchedForUpgrades;

       
	}

	[System.Serializable]
	public class ItemUpgrades
	{
		/// <summary>
		/// upgradeLevel starts at 0 and is bounded by maxLevel, which the init methods above set
		/// from the configured upgrade counts.
		/// </summary>
		public int itemID=0;

		public int upgradeLevel=0;

		public int maxLevel=0;
	}






	[System.Serializable]
	public class Level
	{
		public int levelNumber;
		public int timesLevelPlayed;
		public int levelStars;
		public bool isLevelObjCompleted =false;
        public bool isNewLevel = true;
	}
}
