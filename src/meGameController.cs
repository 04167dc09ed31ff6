/*
 * Acts as the game's central controller, reachable through the static controller field. On Awake
 * it loads binary-serialized player data from persistent storage and starts a connectivity probe.
 * Static helpers change coins and supplies on that shared data and refresh the world HUD, and
 * ChangeState stores a GameState and applies its time scale and HUD changes. A tutorial chain
 * picks a tutorial kind from the current cuisine and level, then runs delayed named calls that
 * spawn a customer and hand off to the tutorial controller. A once-per-second supply countdown
 * adds supply units; its state is written to the save on pause or quit and rebuilt from elapsed
 * time on resume.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.Collections.Generic;

public class meGameController : MonoBehaviour
{
    /// <summary>
    /// UIActionOnStateChange has cases only for Menu, InGame, Pause, End and TutorialIngame, so
    /// changing to ToIdle or None stores the value but applies no side effects.
    /// </summary>
    public enum GameState/*CURRENT GAME STATE OF THE APP*/
    {
        Menu,/*WE ARE IN MENU STATE WHEN MAIN MENU IS LIVE*/
        InGame,/*WE ARE IN GAME STATE WHEN GAMEPLAY SCREEN IS LIVE*/
        Pause,/*WE ARE IN Pause STATE WHEN PAUSE PANEL IS LIVE INSIDE GAMEPLAY SCREEN*/
        TutorialIngame,/*WE ARE IN TUTORIALGAME STATE WHEN GAMEPLAY SCREEN IS LIVE AS GAME IS IN TUTORIAL MODE*/
        End,/*WE ARE IN END STATE WHEN END PANEL IS LIVE INSIDE GAMEPLAY SCREEN*/
        ToIdle,
        None
    }
    /// <summary>
    /// Awake appends this name to Application.persistentDataPath to form dataPath. Renaming it
    /// points the game at a different file, so an existing save is no longer found and a default
    /// save is written instead.
    /// </summary>
    public string dataFilename = "CookingData";
    private string dataPath;
    /// <summary>
    /// Set in Awake. Every static helper here dereferences it, so they can only be used after this
    /// component has awoken.
    /// </summary>
    public static meGameController controller;
   
    /// <summary>
    /// The player data shared by all static members. Awake creates a default object, and LoadData
    /// replaces it when a non-empty save file deserializes without error.
    /// </summary>
    public static PlayerData playerDaya;
    public int PowerUpPreSelected;
    public int PowerUpHeadStartTime = 15;
    public mePluginManager pluginManager;

    public int intervalForComboOffer = 2;
    /// <summary>
    /// Exposed read-only through MaxSupplyCapping. The supply clamping in this class uses
    /// playerDaya.supplyMaxAmount, not this field.
    /// </summary>
    [SerializeField]
    private int maxSupplyCapping = 99999999;

    public int MaxSupplyCapping
    {
        get
        {
            return maxSupplyCapping;
        }
    }
    /// <summary>
    /// The tutorial target (an item or a combo). StartTutorialSetup builds it, and
    /// StartInstructions, the delayed process methods and OnProcessClose all read it, so it has to
    /// stay unchanged across those delayed calls.
    /// </summary>
    private iObjects iObj;

    public GameState gameState = GameState.Menu;

    private static PlayerController player;
    public int PowerUpSelectedID { get; set; }

    public FadingAudioSource globalAudio;

    [HideInInspector]
    public bool tutorialAllowBurning;

    /// <summary>
    /// Looks up the first PlayerController in the scene on first access and caches it in the static
    /// field. If none exists, it returns null and searches again on the next access.
    /// </summary>
    public static PlayerController Player
    {
        get
        {
            if (player == null)
            {
                player = FindObjectOfType<PlayerController>();
            }
            return player;
        }
    }

    /// <summary>
    /// The order matters here. controller is set first so other scripts can reach it. dataPath is
    /// built before LoadData reads it. A fresh PlayerData exists before loading, so a missing,
    /// empty or unreadable file leaves defaults. Init then runs on whichever object is left.
    /// </summary>
    void Awake()
    {
        controller = this;

        dataPath = Application.persistentDataPath + "/" + dataFilename;
        playerDaya = new PlayerData();

        LoadData();
        playerDaya.Init();
        // The probe runs asynchronously, so IsConnectedToInternet reads false until the request
        // completes and the callback stores the result.
        StartCoroutine(checkInternetConnection((isConnected) =>
        {
            isConnectedToInternet = isConnected;
        }));

        DirectoryExist();
    }

    string[] dataPaths = {
        "/data/data/com.evlara.masalaexpressgame/",
        "/data/user/0/com.evlara.masalaexpressgame/",
        "/data/user/11/com.evlara.masalaexpressgame/"
    };

    private void DirectoryExist()
    {
        for (int i = 0; i < dataPaths.Length; i++)
        {
            if (Directory.Exists(dataPaths[i]))
            {
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // Refreshes audio settings only when the audio controller singleton already exists.
        if (meAudioController.Instance != null)
        {
            meAudioController.Instance.AudioUpdate();
        }

        pluginManager = FindObjectOfType<mePluginManager>();

        // Sessions are counted only while isCombo1Purchased is false.
        if (!playerDaya.isCombo1Purchased)
            playerDaya.sessionCounter++;

        // When supplies are already at or above the cap, this hides the countdown texts and resets
        // the countdown before any tick runs.
        CheckForMaxSupply();

        // The text asset must exist at Resources/Countries/Countries, because Resources.Load
        // returns null when it is missing and reading .text would then throw. The lines are split
        // on '\n' and only their count is logged.
        TextAsset bindata = Resources.Load<TextAsset>("Countries/Countries");

        string[] countryData = bindata.text.Split(new char[] { '\n' });

        Debug.Log(countryData.Length);
    }

    #region Cuisine preperty

    /// <summary>
    /// Default cuisine, shared by all instances because it is static. Changing it through
    /// CurrentCusine also moves currentCuisineIndex.
    /// </summary>
    private static EnumCusine currentGameCusine = EnumCusine.Northen;

    public static EnumCusine CurrentCusine
    {
        get
        {
            return currentGameCusine;
        }
        // The index is refreshed only in play mode. An assignment outside play leaves
        // currentCuisineIndex unchanged, so CuisineInfo keeps pointing at the previous cuisine's
        // data.
        set
        {
            currentGameCusine = value;
            if (Application.isPlaying)
            {
                currentCuisineIndex = playerDaya.GetCuisineIndex(value);
            }
        }
    }
    private string[] countrylist;

    bool isConnectedToInternet;

    public bool IsConnectedToInternet
    {
        get
        {
            return isConnectedToInternet;
        }
    }

    /// <summary>
    /// Position in playerDaya.CuisinData that CuisineInfo reads. It starts at 0 and changes only
    /// through the CurrentCusine setter.
    /// </summary>
    private static int currentCuisineIndex;
    #endregion

    /// <summary>
    /// Issues one WWW request and yields until it finishes. A non-null error reports false and any
    /// completed response reports true, so the result reflects only whether this one host answered.
    /// </summary>
    private IEnumerator checkInternetConnection(Action<bool> callback)
    {
        WWW www = new WWW("www.google.com");
        yield return www;
        if (www.error != null)
        {
            callback(false);
        }
        else
        {
            callback(true);
        }
    }

    /// <summary>
    /// Whole days in UTC, because TimeSpan.Days truncates; for example, 47 hours since install
    /// gives 1. The stored timestamps are compared directly with DateTime.UtcNow.
    /// </summary>
    public int daysSinceGameInstalled()
    {
        return (DateTime.UtcNow - playerDaya.gameInstalledAtTime).Days;
    }

    public int daysSinceCuisineTwoUnlocked()
    {
        return (DateTime.UtcNow - playerDaya.cuisineTwoUnlockedAtTime).Days;
    }

    public int daysSinceCuisineThreeUnlocked()
    {
        return (DateTime.UtcNow - playerDaya.cuisineThreeUnlockedAtTime).Days;
    }

    /// <summary>
    /// Sums every entry of iCurrentStars across cuisines; an empty list gives 0.
    /// </summary>
    public int getTotalStars()
    {
        int iStars = 0;
        foreach (int i in playerDaya.iCurrentStars)
        {
            iStars += i;
        }
        return iStars;
    }

    /// <summary>
    /// Maps the current cuisine to an appliance enum type. Southern, Coastal and IndoChiense all
    /// return the same southern type, and any other value returns null.
    /// </summary>
    public System.Type Appliances
    {
        get
        {
            if (CurrentCusine == EnumCusine.Northen)
            {
                return typeof(DataConst.enNorthenAppliance);
            }
            else if (CurrentCusine == EnumCusine.Southern)
            {
                return typeof(DataConst.enSouhernAppliance);
            }
            else if (CurrentCusine == EnumCusine.Coastal)
            {
                return typeof(DataConst.enSouhernAppliance);
            }
            else if (CurrentCusine == EnumCusine.IndoChiense)
            {
                return typeof(DataConst.enSouhernAppliance);
            }
            return null;
        }
    }

    /// <summary>
    /// Reuses the loaded section geometry when its object name equals DataConst.CusineGeometryName
    /// and only hides the loading screen. Otherwise it destroys the old root and instantiates the
    /// prefab for CurrentCusine. Hiding the loading screen after a fresh load is not done in this
    /// method.
    /// </summary>
    public void LoadCusineGeomatry()
    {
        if (meSectionGeomatry.geomatry != null)
        {
            if (meSectionGeomatry.geomatry.gameObject.name != DataConst.CusineGeometryName)
            {
                // Unity's Destroy takes effect at the end of the frame, so the old and new
                // geometry exist together until then.
                Destroy(meSectionGeomatry.geomatry.gameObject);

                LoadAndInstantiate();
            }
            else
            {
                UIRoot.root.splash.Hideloading();
            }
        }
        else
        {
            LoadAndInstantiate();
        }
    }

    /// <summary>
    /// Loads the prefab from the Resources path DataConst gives for CurrentCusine and instantiates
    /// it.
    /// </summary>
    void LoadAndInstantiate()
    {
        string path = DataConst.getPrefabpath(CurrentCusine);

        GameObject prefab = Resources.Load<GameObject>(path);
        GameObject section = Instantiate(prefab);
        // Instantiate appends "(Clone)" to the name. Restoring the prefab name lets the name check
        // in LoadCusineGeomatry compare against the prefab's own name.
        section.name = prefab.name;
    }

    /// <summary>
    /// Copies each cuisine's level-star total into the slot with the same index. iCurrentStars must
    /// have at least as many entries as CuisinData, or the indexer throws.
    /// </summary>
    public void LoadStarsFromCuisineClass()
    {
        for (int i = 0; i < playerDaya.CuisinData.Count; i++)
        {
            playerDaya.iCurrentStars[i] = GetStarsforCuisine(i);
        }
    }

    /// <summary>
    /// Totals levelStars over the current cuisine's level records; a null list gives 0.
    /// </summary>
    public int GetStarsforCurrentCuisine()
    {
        if (CuisineInfo.levels == null)
        {
            return 0;
        }
        int iReturn = 0;

        foreach (PlayerData.Level lvl in CuisineInfo.levels)
        {
            iReturn += lvl.levelStars;
        }
        return iReturn;
    }

    public int GetStarsforCuisine(int iCuisine)
    {
        if (playerDaya.CuisinData[iCuisine].levels == null)
        {
            return 0;
        }
        int iReturn = 0;

        foreach (PlayerData.Level lvl in playerDaya.CuisinData[iCuisine].levels)
        {
            iReturn += lvl.levelStars;
        }
        return iReturn;
    }

    /// <summary>
    /// Static entry point that needs controller set; diamond and xp pass through but UpdateCurrency
    /// does not use them.
    /// </summary>
    public static void UpdateCurrencyAndUI(int coins, int diamond, int supply, int xp)
    {
        controller.UpdateCurrency(coins, diamond, supply, xp);
    }

    /// <summary>
    /// Only raises supplies and never lowers them. With 3 supplies and fillValue 10 the result is
    /// 10, while 12 supplies stay 12. The zero update refreshes the HUD and may start the
    /// regeneration countdown.
    /// </summary>
    public static void FillBasket(int fillValue)
    {
        if (playerDaya._supplies < fillValue)
        {
            playerDaya._supplies = fillValue;
            UpdateCurrencyAndUI(0, 0, 0, 0);
        }
    }

    /// <summary>
    /// Adds coins and supply without clamping. If supplies end up below supplyMaxAmount and no
    /// countdown is running, this starts one, so any update that leaves supplies short restarts
    /// regeneration.
    /// </summary>
    void UpdateCurrency(int coins, int diamond, int supply, int xp)
    {
        playerDaya._coins += coins;
        playerDaya._supplies += supply;

        if ((playerDaya._supplies < playerDaya.supplyMaxAmount) && !isSupplyAdding)
        {
            ReduceCurrentTime();
        }

        // The HUD receives coins and supplies, with fixed 0, 0 and 1 in the other slots.
        UIRoot.root.hud.worldHud.SetValues(playerDaya._coins, 0, 0, playerDaya._supplies, 1);
    }

    public static void UpdateUI()
    {
        UIRoot.root.hud.worldHud.SetValues(playerDaya._coins, 0, 0, playerDaya._supplies, 1);
    }

    /// <summary>
    /// Subtracts directly, so amounts larger than the balance leave a negative value. Unlike
    /// UpdateCurrency, it does not start the regeneration countdown.
    /// </summary>
    public static void UseCurrency(int coins, int diamond, int supply, int xp)
    {
        playerDaya._coins -= coins;
        playerDaya._supplies -= supply;
        UIRoot.root.hud.worldHud.SetValues(playerDaya._coins, 0, 0, playerDaya._supplies, 1);
    }

    /// <summary>
    /// Adds to the current cuisine's statistics only, because CuisineInfo follows
    /// currentCuisineIndex.
    /// </summary>
    public void UpdateTotalCoinCollected(int coins)
    {
        CuisineInfo._totalCoinsCollected += coins;
    }

    public void IncrementTotalCustomerServed()
    {
        CuisineInfo._totalCustomerServed++;
    }

    /// <summary>
    /// Each type maps to one argument of UpdateCurrencyAndUI. DIAMONDS fills the diamond argument,
    /// which UpdateCurrency ignores, so that branch only refreshes the HUD.
    /// </summary>
    public void UpdateCurrencyasPerType(UIDailyBonusType currncy, int quantity)
    {
        if (currncy == UIDailyBonusType.COINS)
        {
            UpdateCurrencyAndUI(quantity, 0, 0, 0);
        }
        if (currncy == UIDailyBonusType.DIAMONDS)
        {
            UpdateCurrencyAndUI(0, quantity, 0, 0);
        }
        if (currncy == UIDailyBonusType.SUPPLIES)
        {
            UpdateCurrencyAndUI(0, 0, quantity, 0);
        }
    }

    public GameState eGameState
    {
        get
        {
            return gameState;
        }
        set
        {
            gameState = value;
        }
    }

    /// <summary>
    /// Stores the new state on the singleton, then applies that state's time scale and UI changes.
    /// </summary>
    public static void ChangeState(GameState state)
    {
        controller.eGameState = state;
        controller.UIActionOnStateChange(state);
    }

    /// <summary>
    /// Sends a completion event when the highest level with at least one star is exactly 60 for
    /// Northen or Southern, or 96 for Coastal. IndoChiense sends nothing. Nothing records that the
    /// event was sent, so every call while the condition holds sends it again.
    /// </summary>
    public void reportAnalyticsForCuisineComplete()
    {
        if (CurrentCusine == EnumCusine.Northen && controller.iMaxLevelSuccessPlayed() == 60)
        {
            controller.pluginManager.analytics.setCuisine_1_Complete(/*game play days*/string.Empty + daysSinceGameInstalled(),
                                                                     /*supply used for watch video rupees*/string.Empty + CuisineInfo.adsWatchedForSupplies,
                                                                     /*double reward for watch video*/string.Empty + CuisineInfo.adsWatchedForTwoXRewards,
                                                                     /*power up using video*/string.Empty + CuisineInfo.adsWatchedForPowerups,
                                                                     /*upgrade using video*/string.Empty + CuisineInfo.adsWatchedForUpgrades,
                                                                     /*number of current stars*/string.Empty + getTotalStars());
        }

        if (CurrentCusine == EnumCusine.Southern && controller.iMaxLevelSuccessPlayed() == 60)
        {
            controller.pluginManager.analytics.setCuisine_Complete(2, string.Empty + daysSinceGameInstalled(),
                                                                    string.Empty + daysSinceCuisineTwoUnlocked(),
                                                                     /*supply used for watch video rupees*/string.Empty + CuisineInfo.adsWatchedForSupplies,
                                                                     /*double reward for watch video*/string.Empty + CuisineInfo.adsWatchedForTwoXRewards,
                                                                     /*power up using video*/string.Empty + CuisineInfo.adsWatchedForPowerups,
                                                                     /*upgrade using video*/string.Empty + CuisineInfo.adsWatchedForUpgrades,
                                                                     /*number of current stars*/string.Empty + getTotalStars());
        }

        if (CurrentCusine == EnumCusine.Coastal && controller.iMaxLevelSuccessPlayed() == 96)
        {
            controller.pluginManager.analytics.setCuisine_Complete(3, /*number of gameplay days*/string.Empty + daysSinceGameInstalled(),
                                                                       string.Empty + daysSinceCuisineThreeUnlocked(),
                                                                     /*supply used for watch video rupees*/string.Empty + CuisineInfo.adsWatchedForSupplies,
                                                                     /*double reward for watch video*/string.Empty + CuisineInfo.adsWatchedForTwoXRewards,
                                                                     /*power up using video*/string.Empty + CuisineInfo.adsWatchedForPowerups,
                                                                     /*upgrade using video*/string.Empty + CuisineInfo.adsWatchedForUpgrades,
                                                                     /*number of current stars*/string.Empty + getTotalStars());
        }
    }

    /// <summary>
    /// Sends the unlock event for the given cuisine number with days since install and the current
    /// cuisine's ad-watch counters, all turned into strings.
    /// </summary>
    public void reportAnalyticsForCuisineTwoUnlocked(int cuisineNumber)
    {
        controller.pluginManager.analytics.setCuisine_Unlocked(cuisineNumber,
                                                               /*Number of gmaeplay days*/string.Empty + daysSinceGameInstalled(),
                                                               /*supply used for watch video*/string.Empty + CuisineInfo.adsWatchedForSupplies,
                                                               /*double reward for watch video*/string.Empty + CuisineInfo.adsWatchedForTwoXRewards,
                                                               /*power up using video*/string.Empty + CuisineInfo.adsWatchedForPowerups,
                                                               /*upgrade using video */string.Empty + CuisineInfo.adsWatchedForUpgrades);
    }

    /// <summary>
    /// Runs from LoadData during Awake, before Start assigns pluginManager with FindObjectOfType,
    /// so pluginManager must already be set in the Inspector at that point.
    /// </summary>
    void reportFirstLaunch()
    {
        controller.pluginManager.analytics.setFirstLaunchEvent(string.Empty + playerDaya.gameInstalledAtTime.Date);
    }

    public bool isGameStateInGame()
    {
        return controller.eGameState == GameState.InGame;
    }

    public bool isInGameTutorial()
    {
        if (controller.gameState == GameState.TutorialIngame)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Pause sets timeScale to 0, which also stops the Invoke calls and WaitForSeconds delays used
    /// by the tutorial and supply code. The other handled states restore it to 1.
    /// </summary>
    void UIActionOnStateChange(GameState state)
    {
        switch (state)
        {
            case GameState.Menu:
                {
                    Time.timeScale = 1;
                    break;
                }
            // Records the level start time, swaps the world HUD for the in-game HUD, prepares the
            // level's process IDs, clears navigation history, raises onInGame and shows the
            // level's customer target and time.
            case GameState.InGame:
                {
                    Time.timeScale = 1;
                    pluginManager.analytics.levelStartTime = System.DateTime.Now;
                    UIRoot.root.hud.worldHud.Hide();
                    UIRoot.root.hud.ingameHud.Show();
                    UIRoot.root.dailyChallange.Hide();
                    LevelConfigure.getInstance.getProcesIdsForLevel();
                    UIRoot.root.navigations.rootObjs.Clear();
                    UIRoot.root.backGround.SetActive(false);

                    Events.onInGame();
                    UIRoot.root.hud.ingameHud.SetBeforeLevelStart(LevelConfigure.getInstance.currentLevel.totalNumberOfCustomersToServe, LevelConfigure.getInstance.currentLevel.timeForLevel);
                    break;
                }
            case GameState.Pause:
                Time.timeScale = 0;
                break;
            // Turns off the speed boost, raises game over, restores the world HUD and menu music,
            // clears the selected power-up and resets the player.
            case GameState.End:
                {
                    Time.timeScale = 1;
                    meLevelController.instance.ActivateFastPriya(false);
                    Events.onGameOver();
                    UIRoot.root.hud.worldHud.Show();
                    UIRoot.root.hud.ingameHud.Hide();
                    UIRoot.root.dailyChallange.ShowDailyButton();
                    UIRoot.root.PlayOneShot(meAudioController.Instance.uiBackgroundMusic);
                    controller.PowerUpSelectedID = 0;
                    PlayerController.Player.ResetPlayer();
                    break;
                }

            // Uses the same HUD setup as InGame but sets no analytics start time, loads no process
            // IDs and raises no onInGame event.
            case GameState.TutorialIngame:
                {
                    Time.timeScale = 1;
                    UIRoot.root.hud.worldHud.Hide();
                    UIRoot.root.hud.ingameHud.Show();
                    UIRoot.root.dailyChallange.Hide();
                    UIRoot.root.navigations.rootObjs.Clear();
                    UIRoot.root.backGround.SetActive(false);
                    UIRoot.root.hud.ingameHud.SetBeforeLevelStart(LevelConfigure.getInstance.currentLevel.totalNumberOfCustomersToServe, LevelConfigure.getInstance.currentLevel.timeForLevel);
                    break;
                }
        }
    }
    #region Wait timer and Power up

    public void ConsumePowerUp()
    {
    }

    /// <summary>
    /// Upgrades the kitchen, enters tutorial state and refreshes every raw-item plate before
    /// choosing the tutorial target. Coastal levels 8 and 9 take the salad or rice object (1 or 2)
    /// and return early. Otherwise, when no special tutorial applies, a combo unlocking this level
    /// takes priority over a single unlocking item. StartInstructions follows after about 3
    /// seconds.
    /// </summary>
    public void StartTutorialSetup()
    {
        meSectionGeomatry.geomatry.kitchenController.SetUpgradedKitchen();

        ChangeState(GameState.TutorialIngame);

        GameObject[] platesArray = meSectionGeomatry.geomatry.kitchenController.platesForRowItem;
        for (int i = 0; i < platesArray.Length; i++)
        {
            platesArray[i].GetComponent<meRawItemPlate>().CheckItemOnPlate();
        }
        // A new object on each call keeps the previous tutorial's target from carrying over.
        iObj = new iObjects();
        if (currentGameCusine == EnumCusine.Coastal)
        {
            if(CuisineInfo.currentLevel == 8)
            {
                iObj = LevelConfigure.getInstance.getObjectForSaladOrRiceTutorial(1);
                NewInvoke("StartInstructions", 3f);
                return;
            }
            if (CuisineInfo.currentLevel == 9)
            {
                iObj = LevelConfigure.getInstance.getObjectForSaladOrRiceTutorial(2);
                NewInvoke("StartInstructions", 3f);
                return;
            }
        }

        if (!isDrinkUnlocking() && !isTrashTutorial() && !IsWarmingStationTutorial() && !IsTapandHoldTutorial())
        {
            //* foodItem objcet is unlocked
            if (LevelConfigure.getInstance.getComboUnlockingInLevel() != null)
            {
                iObj = LevelConfigure.getInstance.getComboUnlockingInLevel();
            }
            else
            {
                meItem item = LevelConfigure.getInstance.getItemUnlockingInLevel();
                iObj.item = item;
            }
        }

        NewInvoke("StartInstructions", 3f);
    }

    /// <summary>
    /// Runs a method by name after roughly time + 0.01 seconds of scaled time: the coroutine waits,
    /// then Invoke adds 0.01 s. A paused time scale holds the call back.
    /// </summary>
    public void NewInvoke(string functionName, float time)
    {
        StartCoroutine(TriggerThisAfter(functionName, time));
    }

    IEnumerator TriggerThisAfter(string functionNam, float tim)
    {
        yield return new WaitForSeconds(tim);
        Invoke(functionNam, 0.01f);
        yield return null;
    }

    /// <summary>
    /// The if/else order sets the priority: drink, burn (trash), tap-and-hold, warming station,
    /// crab soup, prawn soup, then the default food intro. Only the first matching tutorial runs,
    /// each after showing the back panel and scheduling its process method.
    /// </summary>
    public void StartInstructions()
    {
        UIRoot.root.tutorial.tutorialBackPanel.SetActive(true);

        if (isDrinkUnlocking())
        {
            meCustomerGenerator.CGenerator.InitCustomer(null, drinktut: true);
            Invoke("DrinkProcess", 3f);
        }
        else if (isTrashTutorial())
        {
            //* Bruning food tutorial
            meFoodItem obj = meContainer.Contain.getUnusedFoodItems();
            tutorialAllowBurning = true;

            // isTrashTutorial requires the Northen cuisine, so this cast expects the Northern
            // kitchen controller; any other kitchen type throws InvalidCastException.
            meNorthernKitchenController kc = (meNorthernKitchenController)meSectionGeomatry.geomatry.kitchenController;
            kc.tandoorStationSpcae[0].GetComponent<meTandoor>().PlaceItemToStation(obj, false);
            kc.tandoorStationSpcae[0].GetComponent<meTandoor>().ChangeForTutorial(obj);

            Invoke("TrashProcess", 1f);
        }
        else if (IsTapandHoldTutorial())
        {
            // Replaces only the item on the iObj built earlier, using the food item the container
            // supplies for tap-and-hold.
            meFoodItem foodItem = meContainer.Contain.getFoodItemForTapAndHod();
            iObj.item = foodItem.foodItem;
            meCustomerGenerator.CGenerator.InitCustomer(iObj);
            Invoke("TapAndHoldProcess", 1f);
        }
        else if (IsWarmingStationTutorial())
        {
            //* Warming station
            meItem _item = LevelConfigure.getItemByID(11);
            iObj.item = _item;
            meCustomerGenerator.CGenerator.InitCustomer(iObj);
            Invoke("WarmingProcess", 1f);
        }
        else if (isCrabSoupUnlocking())
        {
            meCustomerGenerator.CGenerator.InitCustomer(null, false/*drinktut to false*/, false/*trashtut to false */, true);
            Invoke("CrabSoupProcss", 3f);

        }
        else if (isPrawnSoupUnlocking())
        {
            meCustomerGenerator.CGenerator.InitCustomer(null, false, false, false, true);
            Invoke("PrawnSoupProcess", 3f);
        }
        else
        {
            Debug.Log("No special tutorial.....run food tutorial");
            meCustomerGenerator.CGenerator.InitCustomer(iObj);
            NewInvoke("TutorialFoodProcess", 3f);
        }
    }

    /// <summary>
    /// Starts the tutorial handler and hands the current iObj to TutorialController, so iObj must
    /// already hold the target chosen in StartTutorialSetup or StartInstructions.
    /// </summary>
    public void OnProcessClose()
    {
        meTutorialHandler.onTutorialStart();
        TutorialController.Instance.CalculateObjects(iObj);
    }

    void DrinkProcess()
    {
        UIRoot.root.tutorial.tutorialBackPanel.SetActive(false);
        meTutorialHandler.onTutorialStart();
        TutorialController.Instance.StartDrinkProcess();
    }

    void CrabSoupProcss()
    {
        UIRoot.root.tutorial.tutorialBackPanel.SetActive(false);
        UIRoot.root.popups.foodProcess.ShowFoodIntro(iObj);
    }

    void PrawnSoupProcess()
    {
        UIRoot.root.tutorial.tutorialBackPanel.SetActive(false);
        UIRoot.root.popups.foodProcess.ShowFoodIntro(iObj);
    }

    void PowerupProcess()
    {
        UIRoot.root.tutorial.tutorialBackPanel.SetActive(false);
        TutorialController.Instance.StartPowerupProcess();
    }

    void TrashProcess()
    {
        meTutorialHandler.onTutorialStart();
        UIRoot.root.tutorial.tutorialBackPanel.SetActive(false);
        TutorialController.Instance.StartTrashProcess();
    }

    void TapAndHoldProcess()
    {
        meTutorialHandler.onTutorialStart();
        TutorialController.Instance.StartTapAndHoldTutorial();
    }

    void WarmingProcess()
    {
        meTutorialHandler.onTutorialStart();
        UIRoot.root.tutorial.tutorialBackPanel.SetActive(false);
        TutorialController.Instance.StartWarmingProcess();
        // The appliance returned for this ID must carry a meWarmingStation component, or
        // GetComponent returns null and the call throws.
        meSectionGeomatry.geomatry.kitchenController.ApplianceforID(7).GetComponent<meWarmingStation>().SetValuestoStations();
    }

    /// <summary>
    /// Parameterless overload that reuses the scheduled burn sequence; the GameObject overload
    /// instead passes the object to the tutorial controller and does not raise onTutorialStart.
    /// </summary>
    public void OnFoodBurn()
    {
        TrashProcess();
    }

    public void OnFoodBurn(GameObject obj)
    {
        UIRoot.root.tutorial.tutorialBackPanel.SetActive(false);
        TutorialController.Instance.StartTrashProcess(obj);
    }

    void TutorialFoodProcess()
    {
        UIRoot.root.tutorial.tutorialBackPanel.SetActive(false);
        UIRoot.root.popups.foodProcess.ShowFoodIntro(iObj);
    }

    /// <summary>
    /// True when the level declares a food unlock (ID other than -1) or a drink, burn or warming
    /// tutorial applies. Tap-and-hold and the soup tutorials are not checked here.
    /// </summary>
    public bool isItemUnlocking()
    {
        if (LevelConfigure.getInstance.currentLevel.foodItemUnlocksID != -1)
        {
            return true;
        }

        if (isDrinkUnlocking())
        {
            return true;
        }

        if (isTrashTutorial())
        {
            return true;
        }

        if (IsWarmingStationTutorial())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Northen only, when the level number equals the drink station's active level and the drink
    /// tutorial has not finished.
    /// </summary>
    public bool isDrinkUnlocking()
    {
        if (CurrentCusine == EnumCusine.Northen && LevelConfigure.getInstance.currentLevel.levelNumber == meDrinkStation.scriptDrink.iActiveLvl && !CuisineInfo.isDrinkTutorialFinish)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Coastal only. The crab soup station is read from stationsColliders index 3 (prawn uses index
    /// 4), and the object there must carry a meSoupStation component.
    /// </summary>
    public bool isCrabSoupUnlocking()
    {
        if (CurrentCusine == EnumCusine.Coastal && !CuisineInfo.isCrabSoupTutorialFinished)
        {
            GameObject crabSoupStation = meKitchenControllerBase.instance.stationsColliders[3].obj;

            if (crabSoupStation.GetComponent<meSoupStation>().iActiveLvl == LevelConfigure.getInstance.currentLevel.levelNumber)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    public bool isPrawnSoupUnlocking()
    {
        if (CurrentCusine == EnumCusine.Coastal && !CuisineInfo.isPrwanSoupTutorialFinished)
        {
            GameObject prawnSoupStation = meKitchenControllerBase.instance.stationsColliders[4].obj;

            if (prawnSoupStation.GetComponent<meSoupStation>().iActiveLvl == LevelConfigure.getInstance.currentLevel.levelNumber)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Northen only, on the level meLevelController names for the burn tutorial, until that
    /// tutorial is marked finished.
    /// </summary>
    bool isTrashTutorial()
    {
        if (CurrentCusine == EnumCusine.Northen && LevelConfigure.getInstance.currentLevel.levelNumber == meLevelController.instance.trashTutorialLevel && !CuisineInfo.isBurnTutorialFinish)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reads its finished flag from playerDaya directly, not from the current cuisine's data as the
    /// other tutorial checks do.
    /// </summary>
    bool IsTapandHoldTutorial()
    {
        if (CurrentCusine == EnumCusine.Northen && LevelConfigure.getInstance.currentLevel.levelNumber == meLevelController.instance.tapAndHoldTutorialLevel && !playerDaya.isTapAndHoldTuorialfinished)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A geometry without a warming station returns false before any level check.
    /// </summary>
    public bool IsWarmingStationTutorial()
    {
        meWarmingStation w = meSectionGeomatry.geomatry.GetObjectByType<meWarmingStation>();
        if (w == null)
        {
            return false;
        }
        if (CurrentCusine == EnumCusine.Northen && LevelConfigure.getInstance.currentLevel.levelNumber == w.iActiveLvl && !CuisineInfo.isWarmingTutorialFinish)
        {
            return true;
        }

        return false;
    }

    public bool isTrashTutorialRunning()
    {
        return isTrashTutorial();
    }

    /// <summary>
    /// Disables every customer's coins, waits 0.4 s of scaled time, then opens the result screen
    /// through ShowWinScreen.
    /// </summary>
    IEnumerator CallPreGameOverEvents()
    {
        PickUpCoins();
        yield return new WaitForSeconds(0.4f);
        UIRoot.root.resultScreen.ShowWinScreen();
        yield return null;
    }

    public void ReportTimeOver()
    {
        StartCoroutine(CallPreGameOverEvents());
    }

    /// <summary>
    /// Each customer location object must carry a meCustomerLocation component.
    /// </summary>
    public void PickUpCoins()
    {
        GameObject[] temp = meSectionGeomatry.geomatry.kitchenController.customerLocations;
        for (int i = 0; i < temp.Length; i++)
        {
            temp[i].GetComponent<meCustomerLocation>().DisableCoins();
        }
    }

    #endregion

    #region Save and Load

    /// <summary>
    /// File.Create truncates any existing file, then BinaryFormatter writes the whole PlayerData
    /// graph, so PlayerData and everything it references must be serializable.
    /// </summary>
    public void Save()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(dataPath);
        bf.Serialize(file, playerDaya);
        file.Close();
    }

    /// <summary>
    /// Writes to a separate "data" file, not dataPath. The player data is serialized to text
    /// through Cipher, encrypted, and the result is then binary-serialized.
    /// </summary>
    static void SaveEncrypted()
    {
        BinaryFormatter bf = new BinaryFormatter();
        XmlSerializer xs = new XmlSerializer(typeof(PlayerData));
        FileStream file = File.Create(Application.persistentDataPath + "/data");
        bf.Serialize(file, Cipher.Encrypt(Cipher.SerializeObject<PlayerData>(playerDaya)));
    }

    /// <summary>
    /// An existing non-empty file replaces playerDaya. An empty file, or any exception during
    /// deserialization, is ignored and the default object from Awake stays, and the next Save
    /// overwrites the file with it. No file means a default save is written and first launch is
    /// reported.
    /// </summary>
    public void LoadData()
    {
        BinaryFormatter bf = new BinaryFormatter();

        if (File.Exists(dataPath))
        {
            FileStream file = File.Open(dataPath, FileMode.Open);
            try
            {
                if (file.Length > 0L)
                {
                    playerDaya = (PlayerData)bf.Deserialize(file);
                }
            }
            catch
            {
            }
            file.Close();
        }
        else
        {
            Save();///no data saved..so save a default copy
            reportFirstLaunch();
        }
    }
    #endregion

    #region Game logics

    /*
     * This method will return the intger formats of day and level within that day
     * @params - totalLevelNum refers to entire cooking game total level
     */
    public Vector2 GetDaynLevelInfo(int totalLevelNum)
    {
        // Days hold 12 levels. For example, 25 gives (3, 1) and 24 gives (2, 12), because a
        // remainder of 0 maps to the last level of the previous day; 0 gives (0, 12).
        int fullDays = totalLevelNum / 12;
        int levelInDay = totalLevelNum % 12;
        if (levelInDay == 0)
        {
            return new Vector2(fullDays, 12f);
        }
        else
        {
            return new Vector2(fullDays + 1, levelInDay);
        }
    }
    #endregion

    /// <summary>
    /// Display name for the current cuisine; a cuisine value outside the four handled ones returns
    /// null.
    /// </summary>
    public string GetCuisineName()
    {
        if (currentGameCusine == EnumCusine.Northen)
        {
            return "NORTHERN DELIGHT";
        }
        else if (currentGameCusine == EnumCusine.Southern)
        {
            return "SOUTHERN DELIGHT";
        }
        else if (currentGameCusine == EnumCusine.Coastal)
        {
            return "COASTAL DELIGHT";
        }
        else if (currentGameCusine == EnumCusine.IndoChiense)
        {
            return "INDO-CHINA DELIGHT";
        }
        return null;
    }

    /// <summary>
    /// Returns the stored record itself, so changes to it change saved data. With duplicate level
    /// numbers the first match wins. When no record matches, a zero-star record is appended and
    /// returned, so even a lookup adds a level. CuisineInfo.levels must not be null.
    /// </summary>
    public PlayerData.Level GetLevelData(int levelNumber)
    {
        PlayerData.Level level = new PlayerData.Level();
        level.isLevelObjCompleted = false;
        level.levelNumber = levelNumber;
        level.levelStars = 0;

        if (CuisineInfo.levels.Count > 0)
        {
            foreach (PlayerData.Level lvl in CuisineInfo.levels)
            {
                if (lvl.levelNumber == levelNumber)
                {
                    return lvl;
                }
            }
        }

        CuisineInfo.levels.Add(level);
        return level;
    }

    public void AddXP(int xp)
    {
    }

    /// <summary>
    /// Updates every existing record with the same level number. Only a positive star gain goes to
    /// the totals. For example, stored 1 and new 3 adds 2, while stored 3 and new 1 overwrites the
    /// record to 1 and leaves the totals unchanged. isNewlvl becomes true when a match exists,
    /// which skips the append.
    /// </summary>
    public void SaveLevelData(PlayerData.Level lvl)
    {
        bool isNewlvl = false;
        if (CuisineInfo.levels.Count > 0)
        {
            foreach (PlayerData.Level gLevel in CuisineInfo.levels)
            {
                if (gLevel.levelNumber == lvl.levelNumber)
                {
                    AddTotalStars(lvl.levelStars - gLevel.levelStars);
                    gLevel.levelStars = lvl.levelStars;
                    gLevel.isLevelObjCompleted = lvl.isLevelObjCompleted;
                    isNewlvl = true;
                }
            }
        }

        // Raises the progress marker when a higher level is saved (marker 5, level 6 gives 6). It
        // also refreshes the market when level 1 is saved while the marker is 1.
        if (lvl.levelNumber > CuisineInfo.totalLevelPlayed || (lvl.levelNumber == 1 && lvl.levelNumber == CuisineInfo.totalLevelPlayed))
        {
            CuisineInfo.totalLevelPlayed = lvl.levelNumber;
            UIRoot.root.market.SetCuisineMarket();
        }

        if (isNewlvl)
            return;

        CuisineInfo.levels.Add(lvl);
    }

    /// <summary>
    /// Current cuisine's data by currentCuisineIndex. playerDaya must be set and the index must lie
    /// within CuisinData.
    /// </summary>
    public static PlayerData.CuisineData CuisineInfo
    {
        get
        {
            return playerDaya.CuisinData[currentCuisineIndex];
        }
    }

    /// <summary>
    /// Star totals here use the cuisine enum's integer value minus one as the slot, not
    /// currentCuisineIndex. If the list is too short, the method appends a zero and calls itself
    /// again until Count reaches that value. For example, value 3 with Count 1 appends twice, then
    /// adds to slot 2. Values of zero or less are ignored.
    /// </summary>
    private void AddTotalStars(int iNewStars)
    {
        if (iNewStars <= 0) return;

        if (playerDaya.iCurrentStars.Count >= (int)currentGameCusine)
        {
            playerDaya.iCurrentStars[(int)currentGameCusine - 1] += iNewStars;
        }
        else
        {
            playerDaya.iCurrentStars.Add(0);
            AddTotalStars(iNewStars);
        }
    }

    /// <summary>
    /// Highest level number with any record, including zero-star ones; a null or empty list gives
    /// 0.
    /// </summary>
    public int iMaxLevelPlayed()
    {
        if (CuisineInfo.levels == null || CuisineInfo.levels.Count == 0)
        {
            return 0;
        }
        int iMaxLevel = 0;
        foreach (PlayerData.Level lvl in CuisineInfo.levels)
        {
            if (lvl.levelNumber > iMaxLevel)
            {
                iMaxLevel = lvl.levelNumber;
            }
        }

        return iMaxLevel;
    }

    /// <summary>
    /// Like iMaxLevelPlayed but only counts records with at least one star, so a level played
    /// without stars does not raise it.
    /// </summary>
    public int iMaxLevelSuccessPlayed()
    {
        if (CuisineInfo.levels == null || CuisineInfo.levels.Count == 0)
        {
            return 0;
        }
        int iMaxLevel = 0;
        foreach (PlayerData.Level lvl in CuisineInfo.levels)
        {
            if (lvl.levelNumber > iMaxLevel && lvl.levelStars > 0)
            {
                iMaxLevel = lvl.levelNumber;
            }
        }

        return iMaxLevel;
    }

    /// <summary>
    /// The supply countdown is written into playerDaya before Save, so the saved file includes it.
    /// </summary>
    void OnApplicationQuit()
    {
        FinishDataSaving();
        SaveSupplyTime();
        Save();
    }

    /// <summary>
    /// Going to the background may pause gameplay, stores the countdown and saves. Returning
    /// rebuilds the countdown from the time spent away; in this class it is rebuilt only here.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            PauseGameOnMinimization();
            FinishDataSaving();
            SaveSupplyTime();
            Save();
        }
        else
        {
            initSupplyTime();
        }

    }

    /// <summary>
    /// Pauses only during normal gameplay and only when neither the burn tutorial nor the level
    /// start or end info panels are showing.
    /// </summary>
    public void PauseGameOnMinimization()
    {
        //* Check for Game is in InGame
        if (gameState == GameState.InGame)
        {
            if (!UIRoot.root.tutorial.isTrashTutorial && !UIRoot.root.popups.gameInfo.startObject.activeSelf && !UIRoot.root.popups.gameInfo.endObject.activeSelf)
            {
                UIRoot.root.popups.pausemenu.Show();
                ChangeState(GameState.Pause);
            }
        }
    }

    public void FinishDataSaving()
    {
    }

    #region Supply Handling

    /// <summary>
    /// Remaining time to the next supply unit, shown as mm:ss and lowered by one second per tick.
    /// </summary>
    System.TimeSpan tempSupplyTime;
    /// <summary>
    /// True while the tick chain is running. UpdateCurrency checks it so it does not start a second
    /// chain.
    /// </summary>
    bool isSupplyAdding = false;
    /// <summary>
    /// Either the moment the last unit was granted (set by AddSupply, in the past) or the predicted
    /// moment of the next unit (set by initSupplyTime, in the future). SaveSupplyTime handles both
    /// signs.
    /// </summary>
    DateTime lastSupplyUpdate;


    /// <summary>
    /// Init method for supply retrive time
    /// </summary>
    public void initSupplyTime()
    {
        // Subtracting the saved remaining time gives how far past the next due unit the game has
        // run. Example: 300 s per unit, 120 s left, 1000 s away gives an excess of 880 s.
        TimeSpan timeSpan = DateTime.Now - (playerDaya.supplysavingTime);
        timeSpan = timeSpan - playerDaya.supplytimeLeft;
        if (timeSpan > TimeSpan.Zero)
        {
            // In the example, floor(880 / 300) = 2 further units plus the one due at 120 s, so 3 ×
            // supplyGenerationUnits are added. The next unit is due in 300 − 280 = 20 s.
            int supplyTimes = (int)Math.Floor(timeSpan.TotalSeconds / playerDaya.supplyunitGenerationTime);
            TimeSpan nextSupplyTimeIn = (TimeSpan.FromSeconds(playerDaya.supplyunitGenerationTime) - TimeSpan.FromSeconds(timeSpan.TotalSeconds % (double)playerDaya.supplyunitGenerationTime));
            int supplyToAdd = playerDaya.supplyGenerationUnits * (supplyTimes + 1);

            AddSupply(supplyToAdd);
            lastSupplyUpdate = DateTime.Now + nextSupplyTimeIn;
            // Pending ticks are cancelled before restarting, so only one tick chain runs.
            CancelInvoke("ReduceCurrentTime");
            StartUpdatingSupply(nextSupplyTimeIn);
        }
        else
        {
            // A negative excess means the next unit is not due yet. For example, 50 s away with
            // 120 s left gives −70 s, so 70 s remain.
            TimeSpan timeTillNextSupply = new TimeSpan(Math.Abs(timeSpan.Ticks));
            lastSupplyUpdate = DateTime.Now + timeTillNextSupply;
            CancelInvoke("ReduceCurrentTime");
            StartUpdatingSupply(timeTillNextSupply);
        }
    }
    /// <summary>
    /// Save supply pause time
    /// </summary>
    public void SaveSupplyTime()
    {
        // A positive value means lastSupplyUpdate was a past grant, so the remaining time is one
        // period minus the time since then. A non-positive value means it was a future due time,
        // and the distance to it is stored.
        TimeSpan saveTime = (DateTime.Now - lastSupplyUpdate);

        if (saveTime > TimeSpan.Zero)
        {
            playerDaya.supplytimeLeft = (TimeSpan.FromSeconds(playerDaya.supplyunitGenerationTime) - (DateTime.Now - lastSupplyUpdate));
            playerDaya.supplysavingTime = DateTime.Now;
        }
        else
        {
            playerDaya.supplytimeLeft = new TimeSpan(Math.Abs(saveTime.Ticks));
            playerDaya.supplysavingTime = DateTime.Now;
        }

        // Schedules the supply-full notification after the timer state is stored.
        pluginManager.notification.setSuppluFullTimeNotification();
    }
    /// <summary>
    /// Adding Method for default value mentinoend
    /// </summary>
    public void AddSupply()
    {
        if (playerDaya.isUnlimitedLifePurchased)
        {
            return;
        }

        lastSupplyUpdate = System.DateTime.Now;

        if (playerDaya._supplies < playerDaya.supplyMaxAmount)
        {
            UpdateCurrencyAndUI(0, 0, playerDaya.supplyGenerationUnits, 0);
            if (playerDaya._supplies > playerDaya.supplyMaxAmount)
            {
                playerDaya._supplies = playerDaya.supplyMaxAmount;
            }
            UpdateCurrencyAndUI(0, 0, 0, 0);
        }
        UpdateCurrencyAndUI(0, 0, 0, 0);
    }

    /// <summary>
    /// Adds only when currently below the cap, then clamps. For example, cap 10, supplies 8, value
    /// 5 gives 13, which is clamped to 10. Unlike the parameterless overload, this one ignores the
    /// unlimited purchase.
    /// </summary>
    public void AddSupply(int value)
    {
        if (playerDaya._supplies < playerDaya.supplyMaxAmount)
        {
            UpdateCurrencyAndUI(0, 0, value, 0);
            if (playerDaya._supplies > playerDaya.supplyMaxAmount)
            {
                playerDaya._supplies = playerDaya.supplyMaxAmount;
            }
        }

        UpdateCurrencyAndUI(0, 0, 0, 0);
    }

    /// <summary>
    /// Shows the new countdown at once, then ticks immediately, which takes the first second off.
    /// It does not cancel pending ticks itself; initSupplyTime does that before calling it.
    /// </summary>
    public void StartUpdatingSupply(TimeSpan timeLeft)
    {
        tempSupplyTime = timeLeft;
        SetSupplyOnUI();
        ReduceCurrentTime();
    }

    void CheckForMaxSupply()
    {
        if (playerDaya._supplies >= playerDaya.supplyMaxAmount)
        {
            UIRoot.root.hud.worldHud.txTimeSupplyReplnish.transform.parent.gameObject.SetActive(false);
            UIRoot.root.shop.SupplyTextTimer.SetActive(false);
            tempSupplyTime = TimeSpan.FromSeconds(playerDaya.supplyunitGenerationTime);
            isSupplyAdding = false;
        }
    }

    /// <summary>
    /// One second per tick through Invoke, which uses scaled time, so timeScale 0 stops the
    /// countdown. The chain ends when unlimited supply is owned or supplies reach the cap; in both
    /// cases the countdown resets to one full period.
    /// </summary>
    void ReduceCurrentTime()
    {
        //if user purchased  unlimited life
        if (playerDaya.isUnlimitedLifePurchased)
        {
            UIRoot.root.hud.worldHud.txTimeSupplyReplnish.transform.parent.gameObject.SetActive(false);
            UIRoot.root.shop.SupplyTextTimer.SetActive(false);
            tempSupplyTime = TimeSpan.FromSeconds(playerDaya.supplyunitGenerationTime);
            isSupplyAdding = false;
            return;
        }

        // The countdown texts are shown only when a chain starts, not on every tick.
        if (!isSupplyAdding)
        {
            UIRoot.root.hud.worldHud.txTimeSupplyReplnish.transform.parent.gameObject.SetActive(true);
            UIRoot.root.shop.SupplyTextTimer.SetActive(true);
        }

        isSupplyAdding = true;
        SetSupplyOnUI();
        tempSupplyTime = tempSupplyTime - TimeSpan.FromSeconds(1d);

        //if user has supply more than the capping..dont refill supply
        if (playerDaya._supplies >= playerDaya.supplyMaxAmount)
        {
            UIRoot.root.hud.worldHud.txTimeSupplyReplnish.transform.parent.gameObject.SetActive(false);
            UIRoot.root.shop.SupplyTextTimer.SetActive(false);
            tempSupplyTime = TimeSpan.FromSeconds(playerDaya.supplyunitGenerationTime);
            isSupplyAdding = false;
            return;
        }

        // When the countdown runs out, one grant is made. If that fills supplies, the chain stops;
        // otherwise the countdown restarts at a full period and ticking continues.
        if (tempSupplyTime <= TimeSpan.Zero)
        {
            AddSupply();

            //if user has supply more than the capping..dont refill supply
            if (playerDaya._supplies >= playerDaya.supplyMaxAmount)
            {
                UIRoot.root.hud.worldHud.txTimeSupplyReplnish.transform.parent.gameObject.SetActive(false);
                UIRoot.root.shop.SupplyTextTimer.SetActive(false);
                tempSupplyTime = TimeSpan.FromSeconds(playerDaya.supplyunitGenerationTime);
                isSupplyAdding = false;
                return;
            }
            else
            {
                tempSupplyTime = TimeSpan.FromSeconds(playerDaya.supplyunitGenerationTime);
            }

            Invoke("ReduceCurrentTime", 1f);
        }
        else
        {
            Invoke("ReduceCurrentTime", 1f);
        }
    }

    public void SetSupplyOnUI()
    {
        // TimeSpan.Minutes covers only 0–59, so an hour or more drops the hours part; for example,
        // 65 minutes shows "05:00".
        UIRoot.root.hud.worldHud.txTimeSupplyReplnish.text = string.Format("{0}:{1}", tempSupplyTime.Minutes.ToString("00"), tempSupplyTime.Seconds.ToString("00"));
        UIRoot.root.shop.SupplyTextTimer.GetComponent<Text>().text = "Next supply in : " + UIRoot.root.hud.worldHud.txTimeSupplyReplnish.text;
    }



    #endregion

    #region Upgrades Processing


    /// <summary>
    /// This method will retrive the Upgrade data for decor items
    /// </summary>
    /// <param name="StationID">StationID unique station ID</param>
    /// <returns>Item upgrade data will be returned</returns>
    public PlayerData.ItemUpgrades GetDecorUpgrade(int StationID)
    {

        // Linear search of the current cuisine's decor records; returns the first record whose
        // itemID matches, or null when none match.
        foreach (PlayerData.ItemUpgrades ps in CuisineInfo.decorUpgrade)
        {
            if (ps.itemID == StationID)
            {
                return ps;
            }
        }
        return null;
    }


    /// <summary>
    /// This method will retrive the Upgrade data for food items
    /// </summary>
    /// <param name="StationID">StationID unique station ID</param>
    /// <returns>Item upgrade data will be returned</returns>
    public PlayerData.ItemUpgrades GetItemUpgrade(int StationID)
    {
        foreach (PlayerData.ItemUpgrades ps in CuisineInfo.itemsUpgrade)
        {
            if (ps.itemID == StationID)
            {
                return ps;
            }
        }
        return null;
    }
    /// <summary>
    /// This method will retrive the Upgrade data for appliance
    /// </summary>
    /// <param name="StationID">StationID unique station ID</param>
    /// <returns>Item upgrade data will be returned</returns>
    public PlayerData.ItemUpgrades GetApplianceUpgrade(int StationID)
    {
        foreach (PlayerData.ItemUpgrades ps in CuisineInfo.appliancesUpgrade)
        {
            if (ps.itemID == StationID)
            {
                return ps;
            }
        }
        return null;
    }

    /// <summary>
    /// Besides returning the match, this overwrites the stored maxLevel, so the value passed in
    /// becomes part of the saved data.
    /// </summary>
    public PlayerData.ItemUpgrades GetApplianceUpgrade(int StationID, int MaxLevel)
    {
        foreach (PlayerData.ItemUpgrades ps in CuisineInfo.appliancesUpgrade)
        {
            if (ps.itemID == StationID)
            {
                ps.maxLevel = MaxLevel;
                return ps;
            }
        }
        return null;
    }

    /// <summary>
    /// Incremet the  upgrade level for the appliance
    /// </summary>
    /// <param name="StationID">Unique ID </param>
    public void IncrementApplianceUpgrade(int StationID)
    {
        // Increments every record with a matching ID and does not check against maxLevel.
        foreach (PlayerData.ItemUpgrades ps in CuisineInfo.appliancesUpgrade)
        {
            if (ps.itemID == StationID)
            {
                ps.upgradeLevel = ps.upgradeLevel + 1;
            }
        }
    }
    /// <summary>
    /// Incremet the  upgrade level for the food
    /// </summary>
    /// <param name="FoodID">Unique ID </param>
    public void IncrementFoodUpgrade(int FoodID)
    {
        foreach (PlayerData.ItemUpgrades ps in CuisineInfo.itemsUpgrade)
        {
            if (ps.itemID == FoodID)
            {
                ps.upgradeLevel = ps.upgradeLevel + 1;
            }
        }
    }
    /// <summary>
    /// Incremet the  upgrade level for the decor
    /// </summary>
    /// <param name="DecorID">Unique ID </param>
    public void IncrementDecorUpgrade(int DecorID)
    {
        foreach (PlayerData.ItemUpgrades ps in CuisineInfo.decorUpgrade)
        {
            if (ps.itemID == DecorID)
            {
                ps.upgradeLevel = ps.upgradeLevel + 1;
            }
        }
    }

    #endregion

    #region Users progress to show on upgrade page
    /// <summary>
    /// Returns the percentage of total appliances upgraded
    /// </summary>
    /// <returns></returns>
    public int getAppliancesUpgradePercentage()
    {
        // Sum of upgrade levels over sum of max levels, rounded up. For example, 7/20 gives 35,
        // and 1/30 (3.33%) gives 4, so any progress shows at least 1%. The food and decor versions
        // work the same way.
        int maxLevelCount = 0;
        int upgradedLevelCount = 0;
        if (CuisineInfo.appliancesUpgrade != null && CuisineInfo.appliancesUpgrade.Length > 0)
        {
            //* get Total level for upgradation
            for (int i = 0; i < CuisineInfo.appliancesUpgrade.Length; i++)
            {
                maxLevelCount += CuisineInfo.appliancesUpgrade[i].maxLevel;
                upgradedLevelCount += CuisineInfo.appliancesUpgrade[i].upgradeLevel;
            }
            
            float percent = (float)upgradedLevelCount / maxLevelCount;
            return Mathf.CeilToInt(percent * 100f);
        }

        return 0;
    }

    /// <summary>
    /// Get user status for item upgrade. The percentage is returned
    /// </summary>
    /// <returns>precentage in integer will be return</returns>
    public int getFoodUpgradePercentage()
    {
        int maxLevelCount = 0;
        int upgradedLevelCount = 0;

        if (CuisineInfo.itemsUpgrade != null && CuisineInfo.itemsUpgrade.Length > 0)
        {
            //* get Total level for upgradation
            for (int i = 0; i < CuisineInfo.itemsUpgrade.Length; i++)
            {
                maxLevelCount += CuisineInfo.itemsUpgrade[i].maxLevel;
                upgradedLevelCount += CuisineInfo.itemsUpgrade[i].upgradeLevel;
            }

            float percent = (float)upgradedLevelCount / maxLevelCount;
            return Mathf.CeilToInt(percent * 100f);
        }

        return 0;
    }

    /// <summary>
    /// Get current status of Decor items. The progress is shown in percentage
    /// </summary>
    /// <returns>The percentage of progress in integer</returns>
    public int getDecoreUpgradePercentage()
    {
        int maxLevelCount = 0;
        int upgradedLevelCount = 0;

        if (CuisineInfo.decorUpgrade != null && CuisineInfo.decorUpgrade.Length > 0)
        {
            //* get Total level for upgradation
            for (int i = 0; i < CuisineInfo.decorUpgrade.Length; i++)
            {
                maxLevelCount += CuisineInfo.decorUpgrade[i].maxLevel;
                upgradedLevelCount += CuisineInfo.decorUpgrade[i].upgradeLevel;
            }

            float percent = (float)upgradedLevelCount / maxLevelCount;
            return Mathf.CeilToInt(percent * 100f);
        }

        return 0;
    }

    #endregion
}
