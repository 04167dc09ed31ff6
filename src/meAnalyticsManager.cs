/*
 * Sends gameplay, economy and ad analytics to Flurry and keeps one instance alive across scene
 * loads. Start opens the session with the per-platform API keys and reports a device ID that is
 * stored in PlayerPrefs so it stays the same between runs. Each public report method builds a
 * string-to-string dictionary, keyed by the Value strings of EventParameter entries, and hands it
 * to the private setEvent. setEvent is the single point where the disableAnalytics flag and the
 * service null check are applied. Several payloads also read live values such as coins, supplies
 * and ad totals from meGameController.playerDaya at the moment of the call.
 */
using Analytics;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// Unity component: other code reaches it through the static instance field or through the game
/// controller's plugin manager.
/// </summary>
public class meAnalyticsManager : MonoBehaviour
{
    /// <summary>
    /// When set, Start leaves service unassigned and every event path returns before touching it.
    /// </summary>
    public bool disableAnalytics;

    /// <summary>
    /// Holds the first instance created; Awake destroys any later duplicates.
    /// </summary>
    public static meAnalyticsManager instance;

    /// <summary>
    /// Assigned only in Start, and only when analytics are enabled, so it stays null before Start
    /// runs or when the flag is set.
    /// </summary>
    private IAnalytics service;

    /// <summary>
    /// Overwritten on each getLevelDuration call with the time elapsed since levelStartTime.
    /// </summary>
    public TimeSpan LevelDuration;

    /// <summary>
    /// Must be set by gameplay code when a level begins, before getLevelDuration is called.
    /// Otherwise the default DateTime value is used and the reported duration is enormous.
    /// </summary>
    public DateTime levelStartTime
    {
        get;
        set;
    }

    /// <summary>
    /// Read through getItemBurenCount to fill the Items_Burned key of the Level_Win and Level_Lost
    /// payloads.
    /// </summary>
    public int ItemBurenCount
    {
        get;
        set;
    }


    public int ItemTrashCount
    {
        get;
        set;
    }


    /// <summary>
    /// Set in the Inspector and passed unchanged to StartSession, which receives both the iOS and
    /// Android keys.
    /// </summary>
    [Header("Flurry Settings")]
    [SerializeField]
    private string _iosApiKey = string.Empty;
    [SerializeField]
    private string _androidApiKey = string.Empty;



    /// <summary>
    /// Runs before Start, so the singleton is resolved before any session is opened.
    /// </summary>
    private void Awake()
    {
        // Unity objects convert to false once destroyed, so a destroyed previous instance lets
        // this one take its place.
        if (!instance)
        {
            instance = this;
        }
        else
        {
            // Removes the whole duplicate GameObject, not just this component.
            Destroy(this.gameObject);
        }

        // Keeps the surviving instance alive when scenes change, so the session and device ID
        // outlive level loads.
        DontDestroyOnLoad(this);

    }


    // Use this for initialization
    void Start()
    {
        // Returning here keeps service null, which the null checks in setScreenEvent and setEvent
        // rely on.
        if (disableAnalytics)
        {
            return;
        }
        else
        {
            // The service is obtained as the IAnalytics interface, so all later calls go through
            // that interface.
            service = MonoSingleton<Flurry>.Instance;
            service.SetLogLevel(LogLevel.All);

            // The session is started before the user ID is logged, so setUserName must run only
            // after this call.
            service.StartSession(_iosApiKey, _androidApiKey);
            setUserName();
        }
    }

    /// <summary>
    /// Gives each install a stable identifier. The same GUID is reused on every launch once it has
    /// been written to PlayerPrefs.
    /// </summary>
    private void setUserName()
    {
        if (disableAnalytics)
        {
            return;
        }

        // Starts empty and is always replaced in one of the two branches below.
        string deviceKey = string.Empty;
        if (PlayerPrefs.HasKey("DeviceID"))
        {
            deviceKey = PlayerPrefs.GetString("DeviceID");
        }
        else
        {
            // First launch only: a fresh GUID is generated and saved under the same key, so later
            // runs take the branch above.
            deviceKey = Guid.NewGuid().ToString();
            PlayerPrefs.SetString("DeviceID", deviceKey);

        }
        // Assumes service is assigned. Only Start calls this, and it does so right after
        // StartSession.
        service.LogUserID(deviceKey);

    }

    /// <summary>
    /// Set user gender.
    /// </summary>
    /// <param name="UserGender">User gender.</param>
    public void setPlayerGender(UserGender UserGender)
    {
        if (disableAnalytics)
        {
            return;
        }
        Debug.Log("Set Player Gender " + UserGender);
        // Unlike setScreenEvent and setEvent, there is no null check on service, so Start must
        // already have run with analytics enabled.
        service.LogUserGender(UserGender);
    }

    /// <summary>
    /// Set user age.
    /// </summary>
    /// <param name="age">Age.</param>
    public void setPlayerAge(int age)
    {
        if (disableAnalytics)
        {
            return;
        }

        // Also depends on service having been assigned by Start, since only the disable flag is
        // checked.
        service.LogUserAge(age);
    }

    /// <summary>
    /// Logs a screen view as an event with no parameters, using the screen's Value string as the
    /// event name.
    /// </summary>
    public void setScreenEvent(Screens screen)
    {
        if (disableAnalytics)
        {
            return;
        }

        // Guards calls made before Start has run, or while service is unassigned.
        if (service != null)
        {
            service.LogEvent(screen.Value);
        }
    }

    /// <summary>
    /// The single sink for every dictionary-based report in this class, applying both the disable
    /// flag and the null-service check.
    /// </summary>
    private void setEvent(EventName eventName, Dictionary<string, string> data)
    {
        if (disableAnalytics)
        {
            return;
        }

        if (service != null)
        {
            service.LogEvent(eventName.Value, data);
        }

    }

    /// <summary>
    /// Writes the event name and each key/value pair to the Unity console, followed by an end
    /// marker.
    /// </summary>
    private void PrintDictionary(EventName eventName, Dictionary<string, string> data)
    {
        Debug.Log("eventName : " + eventName.Value);
        foreach (KeyValuePair<string, string> entry in data)
        {
            Debug.Log(entry.Key + " : " + entry.Value);
        }
        Debug.Log(eventName.Value + " List end");
    }



    /// <summary>
    /// The Conditional attribute removes calls to this method from builds where UNITY_EDITOR is not
    /// defined. In the editor it logs an error only when the condition is false.
    /// </summary>
    [Conditional("UNITY_EDITOR")]
    private void Assert(bool condition, string message, UnityEngine.Object context)
    {
        if (condition)
        {
            return;
        }
        Debug.LogError(message, context);
    }

    [Conditional("UNITY_EDITOR")]
    private void AssertNotNull(System.Object target, string message, UnityEngine.Object context)
    {
    }

	/// <summary>
	/// Public overload taking typed EventParameter keys. It converts them to their Value strings
	/// and forwards the result to the private string-keyed setEvent.
	/// </summary>
	public void setEvent(EventName eventName,Dictionary<EventParameter,string> data)
	{
		if (disableAnalytics)
		{
			return;
		}
		
		
		// A new dictionary is built so the caller's dictionary is not modified.
		Dictionary<string,string> analyticsData = new Dictionary<string, string>();

		foreach (KeyValuePair<EventParameter,string> entry in data)
		{
			// Dictionary.Add throws ArgumentException if two EventParameter entries share the same
			// Value string.
			analyticsData.Add(entry.Key.Value,entry.Value);
		}

		setEvent(eventName,analyticsData);
	}
	private Dictionary<string,string> getAnalyticsData(object o)
	{

		Dictionary<string,string> data = null;

		return data;
	}


	/// <summary>
	/// Always logs under Coins_Spent with amount, balance, location and last unlocked level,
	/// whatever eventName is passed.
	/// </summary>
	public void setSpentEvent(EventName eventName,	string Amount,
	                          string Balance,		string Location, string Last_Unlocked_Level)
	{

		// The event name is fixed here rather than taken from the argument.
		EventName name1 											= EventName.Coins_Spent;
		Dictionary<string,string>	data1 							= new Dictionary<string, string>();
		data1.Add(EventParameter.Coin_Amount.Value,					Amount);
		data1.Add(EventParameter.Coin_Balance.Value,				Balance);
		data1.Add(EventParameter.Location.Value,					Location);
		data1.Add(EventParameter.Last_Unlocked_Level.Value,			Last_Unlocked_Level);


		setEvent(name1,data1);

	}
	/// <summary>
	/// Chooses the payload by comparing Value strings. For example, an eventName whose Value
	/// matches Supplies_Earned stores Amount under Supply_Amount instead of Coin_Amount. Names
	/// matching neither branch log nothing.
	/// </summary>
	public void setEarnedEvent(
		EventName eventName,string Amount,	string Balance,
		string Location, string Last_Unlocked_Level,
		string cuisine_number)
	{

		// Comparison is by Value string, so distinct EventName objects with the same Value still
		// match.
		if (eventName.Value.Equals(EventName.Coins_Earned.Value)) 
		{
			EventName name1 											= EventName.Coins_Earned;
			Dictionary<string,string>	data1 							= new Dictionary<string, string>();
			data1.Add(EventParameter.Coin_Amount.Value,					Amount);
			data1.Add(EventParameter.Coin_Balance.Value,				Balance);
			data1.Add(EventParameter.Location.Value,					Location);
			data1.Add(EventParameter.Last_Unlocked_Level.Value,			Last_Unlocked_Level);
			data1.Add(EventParameter.Cuisine_Number.Value,				cuisine_number);

			setEvent(name1,data1);
		} else if (eventName.Value.Equals(EventName.Supplies_Earned.Value)) {


			// Same five values as the coin branch, but amount and balance use the supply keys.
			EventName name2 											= EventName.Supplies_Earned;
			Dictionary<string,string>	data2 							= new Dictionary<string, string>();
			data2.Add(EventParameter.Supply_Amount.Value,				Amount);
			data2.Add(EventParameter.Supply_Balance.Value,				Balance);
			data2.Add(EventParameter.Location.Value,					Location);
			data2.Add(EventParameter.Last_Unlocked_Level.Value,			Last_Unlocked_Level);
			data2.Add(EventParameter.Cuisine_Number.Value,				cuisine_number);
			setEvent(name2,data2);
		}

	}


	public int getItemBurenCount()
	{

		return ItemBurenCount;
	}


	/// <summary>
	/// Recomputes the duration on every call and returns whole and fractional seconds as text. For
	/// example, a start at 10:00:00 read at 10:01:30.5 gives "90.5".
	/// </summary>
	public string getLevelDuration()
	{

		LevelDuration=DateTime.Now-levelStartTime;
		// Concatenating with "" converts the double to its default string form.
		return (LevelDuration.TotalSeconds+"");
	}

	/// <summary>
	/// Sends the id and email passed in under the GPS_Login event.
	/// </summary>
	public void setGPSEvent(string id,string email)
	{
		EventName name1 											= EventName.GPS_Login;
		Dictionary<string,string>	data1 							= new Dictionary<string, string>();
		data1.Add(EventParameter.Id.Value,						id);
		data1.Add(EventParameter.Email.Value,					email);
		setEvent(name1,data1);
	}


	/// <summary>
	/// Reports only during levels 1 to 3 while the game is in the InGame state. It goes through the
	/// game controller's plugin manager analytics object rather than calling this instance
	/// directly.
	/// </summary>
	public	void reportItemPickAnalytics (string itemName)
	{
		// Both conditions are checked on every pick, so the level configuration and the game
		// controller must already exist at that point.
		if (LevelConfigure.getInstance.currentLevel.levelNumber<=3 && meGameController.controller.gameState == meGameController.GameState.InGame) {
			// The time value is the level's time limit minus the HUD timer truncated to an int.
			// For example, timeForLevel 120 with the HUD at 87.6 gives 120 - 87, sent as "33".
			meGameController.controller.pluginManager.analytics.setItemPicked (EventName.Item_Picked, itemName, ""+LevelConfigure.getInstance.currentLevel.levelNumber,(LevelConfigure.getInstance.currentLevel.timeForLevel - (int)UIRoot.root.hud.ingameHud.time).ToString());
		}
	}

	/// <summary>
	/// Same guard and time calculation as reportItemPickAnalytics, but tagged Item_Placed so
	/// setItemPicked takes its second branch.
	/// </summary>
	public	void reportPlaceItemAnalytics (string itemName)
	{
		if (LevelConfigure.getInstance.currentLevel.levelNumber<=3 && meGameController.controller.gameState == meGameController.GameState.InGame) {
			meGameController.controller.pluginManager.analytics.setItemPicked (EventName.Item_Placed, itemName, ""+LevelConfigure.getInstance.currentLevel.levelNumber,(LevelConfigure.getInstance.currentLevel.timeForLevel - (int)UIRoot.root.hud.ingameHud.time).ToString());
		}
	}


	/// <summary>
	/// Same level 1 to 3 and InGame guard. It sends only the item name and level number through
	/// setItemBurned.
	/// </summary>
	public void reportItemBurn (string itemName)
	{
		if (LevelConfigure.getInstance.currentLevel.levelNumber<=3 && meGameController.controller.gameState == meGameController.GameState.InGame) {
			// setItemBurned is private, so this call compiles only because the plugin manager's
			// analytics object is of this class.
			meGameController.controller.pluginManager.analytics.setItemBurned (itemName, ""+LevelConfigure.getInstance.currentLevel.levelNumber);
		}
	}

    /// <summary>
    /// Records the date string supplied by the caller under Very_First_Launch.
    /// </summary>
    public void setFirstLaunchEvent(string todaysDate)
    {
        EventName name1 = EventName.First_Launch;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Very_First_Launch.Value, todaysDate);

        setEvent(name1, data1);
    }




    /// <summary>
    /// All count parameters arrive already formatted as strings. Coins in hand is filled in here
    /// from player data.
    /// </summary>
    public void setCuisine_1_Complete(string days, string adsWatchedForSupplies, string adsWatchedFor2x, string adsWatchedForPowers, string adsWatchedForUpgrades, string totalStartsEarned)
    {
        EventName name1 = EventName.Cuisine_1_Complete;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Days.Value, days);
        data1.Add(EventParameter.Ads_watched_for_Supplies.Value, adsWatchedForSupplies);
        data1.Add(EventParameter.Ads_Watched_For_2X.Value, adsWatchedFor2x);
        data1.Add(EventParameter.Ads_Watched_For_Powers.Value, adsWatchedForPowers);
        data1.Add(EventParameter.Ads_Watched_For_Upgrades.Value, adsWatchedForUpgrades);
        data1.Add(EventParameter.Total_Starts_Earned.Value, totalStartsEarned);
        // Reads the coin total at the moment of the call, so it reflects any rewards granted
        // before this report.
        data1.Add(EventParameter.Coins_In_Hands.Value, "" + meGameController.playerDaya._coins);

        setEvent(name1, data1);
    }

    /// <summary>
    /// Like setCuisine_1_Complete but without the total-stars value, and logged under
    /// Cuisine_2_Unlocked.
    /// </summary>
    public void setCuisine_2_Unlocked(string days, string adsWatchedForSupplies, string adsWatchedFor2x, string adsWatchedForPowers, string adsWatchedForUpgrades)
    {
        EventName name1 = EventName.Cuisine_2_Unlocked;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Days.Value, days);
        data1.Add(EventParameter.Ads_watched_for_Supplies.Value, adsWatchedForSupplies);
        data1.Add(EventParameter.Ads_Watched_For_2X.Value, adsWatchedFor2x);
        data1.Add(EventParameter.Ads_Watched_For_Powers.Value, adsWatchedForPowers);
        data1.Add(EventParameter.Ads_Watched_For_Upgrades.Value, adsWatchedForUpgrades);
        data1.Add(EventParameter.Coins_In_Hands.Value, "" + meGameController.playerDaya._coins);

        setEvent(name1, data1);
    }

    /// <summary>
    /// Adds the days-since-unlock value to the fields sent by setCuisine_1_Complete and logs under
    /// Cuisine_2_Complete.
    /// </summary>
    public void setCuisine_2_Complete(string days, string daysSinceUnlock, string adsWatchedForSupplies, string adsWatchedFor2x, string adsWatchedForPowers, string adsWatchedForUpgrades, string totalStartsEarned)
    {
        EventName name1 = EventName.Cuisine_2_Complete;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Days.Value, days);
        data1.Add(EventParameter.Days_Since_Unlock.Value, daysSinceUnlock);
        data1.Add(EventParameter.Ads_watched_for_Supplies.Value, adsWatchedForSupplies);
        data1.Add(EventParameter.Ads_Watched_For_2X.Value, adsWatchedFor2x);
        data1.Add(EventParameter.Ads_Watched_For_Powers.Value, adsWatchedForPowers);
        data1.Add(EventParameter.Ads_Watched_For_Upgrades.Value, adsWatchedForUpgrades);
        data1.Add(EventParameter.Total_Starts_Earned.Value, totalStartsEarned);
        data1.Add(EventParameter.Coins_In_Hands.Value, "" + meGameController.playerDaya._coins);

        setEvent(name1, data1);
    }

    /// <summary>
    /// Generic unlock report with the same payload as setCuisine_2_Unlocked, with the event name
    /// chosen by cuisine number.
    /// </summary>
    public void setCuisine_Unlocked(int cuisinenumber, string days, string adsWatchedForSupplies, string adsWatchedFor2x, string adsWatchedForPowers, string adsWatchedForUpgrades)
    {
        // Any number other than 3, including 2 or an out-of-range value, is logged as
        // Cuisine_2_Unlocked.
        EventName name1 = EventName.Cuisine_2_Unlocked;

        if (cuisinenumber == 3)
        {
            name1 = EventName.Cuisine3_Unlocked;
        }
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Days.Value, days);
        data1.Add(EventParameter.Ads_watched_for_Supplies.Value, adsWatchedForSupplies);
        data1.Add(EventParameter.Ads_Watched_For_2X.Value, adsWatchedFor2x);
        data1.Add(EventParameter.Ads_Watched_For_Powers.Value, adsWatchedForPowers);
        data1.Add(EventParameter.Ads_Watched_For_Upgrades.Value, adsWatchedForUpgrades);
        data1.Add(EventParameter.Coins_In_Hands.Value, "" + meGameController.playerDaya._coins);

        setEvent(name1, data1);
    }

    /// <summary>
    /// Generic completion report with the same payload as setCuisine_2_Complete, with the event
    /// name chosen by cuisine number.
    /// </summary>
    public void setCuisine_Complete(int cuisinenumber, string days, string daysSinceUnlock, string adsWatchedForSupplies, string adsWatchedFor2x, string adsWatchedForPowers, string adsWatchedForUpgrades, string totalStartsEarned)
    {
        // Used for 1 and for any number other than 2 or 3. For example, 4 is logged as
        // Cuisine_1_Complete.
        EventName name1 = EventName.Cuisine_1_Complete;

        if (cuisinenumber == 2)
        {
            name1 = EventName.Cuisine_2_Complete;
        }
        else if (cuisinenumber == 3)
        {
            name1 = EventName.Cuisine3_Complete;
        }
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Days.Value, days);
        data1.Add(EventParameter.Days_Since_Unlock.Value, daysSinceUnlock);
        data1.Add(EventParameter.Ads_watched_for_Supplies.Value, adsWatchedForSupplies);
        data1.Add(EventParameter.Ads_Watched_For_2X.Value, adsWatchedFor2x);
        data1.Add(EventParameter.Ads_Watched_For_Powers.Value, adsWatchedForPowers);
        data1.Add(EventParameter.Ads_Watched_For_Upgrades.Value, adsWatchedForUpgrades);
        data1.Add(EventParameter.Total_Starts_Earned.Value, totalStartsEarned);
        data1.Add(EventParameter.Coins_In_Hands.Value, "" + meGameController.playerDaya._coins);

        setEvent(name1, data1);
    }

    /// <summary>
    /// The payload carries cuisine, level and power-up values, plus the current supply count read
    /// from player data.
    /// </summary>
    public void setLevelStart(string cuisineNumber, string levelNumber, string upgradeStatus, string powerupTaken)
    {
        EventName name1 = EventName.Level_Start;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Cuisine_Number.Value, cuisineNumber);
        data1.Add(EventParameter.Level_Number.Value, levelNumber);
        data1.Add(EventParameter.PowerUp_Taken.Value, powerupTaken);
        // Read at call time, so the count depends on whether supplies were already deducted for
        // this level.
        data1.Add(EventParameter.Supplies_Count_Left.Value, meGameController.playerDaya._supplies.ToString());
        
        setEvent(name1, data1);



    }

    /// <summary>
    /// The ad totals are read from player data rather than passed in, so they are lifetime counters
    /// at the moment of the first win.
    /// </summary>
    public void setLevelFirstWin(string cuisine_number, string level_number, string stars_earned, string upgrade_status, string powerUp_taken)
    {
        EventName name1 = EventName.Level_First_Win;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Cuisine_Number.Value, cuisine_number);
        data1.Add(EventParameter.Level_Number.Value, level_number);
        data1.Add(EventParameter.Stars_Earned.Value, stars_earned);
        data1.Add(EventParameter.Total_Requested_Ads.Value, "" + meGameController.playerDaya.Total_Requested_Ads);
        data1.Add(EventParameter.Total_Success_Ads.Value, "" + meGameController.playerDaya.Total_Success_Ads);
        data1.Add(EventParameter.Total_Failed_Ads.Value, "" + meGameController.playerDaya.Total_Failed_Ads);


        setEvent(name1, data1);
    }

    /// <summary>
    /// The payload carries five keys: cuisine, level, stars, customers served and the burned-item
    /// count taken from ItemBurenCount.
    /// </summary>
    public void setLevelWin(string cuisine_number, string level_number, string stars_earned, string coins_without_reward, string customers_served, string level_duration, string customers_served_with_high_patience, string customers_served_with_med_patience, string average_serve_time, string average_serve_time_drink_orders)
    {
        EventName name1 = EventName.Level_Win;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Cuisine_Number.Value, cuisine_number);
        data1.Add(EventParameter.Level_Number.Value, level_number);
        data1.Add(EventParameter.Stars.Value, stars_earned);
		data1.Add(EventParameter.Customers_Served.Value, customers_served);
		// ItemBurenCount must be up to date for the level being reported when this runs.
		data1.Add(EventParameter.Items_Burned.Value,""+getItemBurenCount());

		setEvent(name1, data1);
    }

    /// <summary>
    /// Sends cuisine, level, stars already earned and the replay count under Level_Replay.
    /// </summary>
    public void setLevelReplay(string cuisine_number, string level_number, string stars_already_earned, string times_replayed)
    {
        EventName name1 = EventName.Level_Replay;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Cuisine_Number.Value, cuisine_number);
        data1.Add(EventParameter.Level_Number.Value, level_number);
        data1.Add(EventParameter.Stars_Already_Earned.Value, stars_already_earned);
        data1.Add(EventParameter.Times_Repalyed.Value, times_replayed);


        setEvent(name1, data1);
    }

    /// <summary>
    /// Marks that the doubled reward was taken for the given cuisine and level.
    /// </summary>
    public void set_2x_RewardTaken(string cuisine_number, string level_number)
    {
        EventName name1 = EventName.Set_2x_RewardTaken;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Cuisine_Number.Value, cuisine_number);
        data1.Add(EventParameter.Level_Number.Value, level_number);

        setEvent(name1, data1);
    }

    /// <summary>
    /// Records which power-up was used, tagged with cuisine and level.
    /// </summary>
    public void setPowerUpUsed(string cuisine_number, string level_number, string powerUp_Name)
    {
        EventName name1 = EventName.Powerup_Used;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Cuisine_Number.Value, cuisine_number);
        data1.Add(EventParameter.Level_Number.Value, level_number);
        data1.Add(EventParameter.Powerup_Name.Value, powerUp_Name);

        setEvent(name1, data1);
    }

    /// <summary>
    /// Key order differs from setPowerUpUsed, but the payload is an unordered dictionary, so only
    /// the keys matter.
    /// </summary>
    public void setPowerupAdWatched(string powerupName,string cuisineNumber, string levelNumber)
    {
        EventName name1 = EventName.PowerUp_Ad_Watched;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Powerup_Name.Value, powerupName);
        data1.Add(EventParameter.Cuisine_Number.Value, cuisineNumber);
        data1.Add(EventParameter.Level_Number.Value, levelNumber);

        setEvent(name1, data1);
    }

    /// <summary>
    /// Sends cuisine, level, served customers and the burned-item count from ItemBurenCount under
    /// Level_Lost.
    /// </summary>
    public void setLevelLoss(string cuisine_number, string level_number, string powerUp_Name, string coinsWithoutReward, string custemersArrived, string customerServed, string levelDuration, string upgradeStatus)
    {
        EventName name1 = EventName.Level_Lost;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Cuisine_Number.Value, cuisine_number);
        data1.Add(EventParameter.Level_Number.Value, level_number);
        data1.Add(EventParameter.Items_Burned.Value,""+getItemBurenCount());
		data1.Add(EventParameter.Customers_Served.Value, customerServed);
        
		setEvent(name1, data1);
    }

    /// <summary>
    /// Unlike setLevelLoss, the burned-item value here comes from the caller rather than from
    /// ItemBurenCount.
    /// </summary>
    public void setLevelQuit(string cuisine_number, string Level_Number, string Customers_Arrived, string Customers_Served, string Items_Burned, string Level_Duration)
    {
        EventName name1 = EventName.Level_Quit;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Cuisine_Number.Value, cuisine_number);
        data1.Add(EventParameter.Level_Number.Value, Level_Number);
		data1.Add(EventParameter.Customers_Served.Value,Customers_Served);
		data1.Add(EventParameter.Items_Burned.Value, Items_Burned);

		setEvent(name1, data1);
    }

    /// <summary>
    /// Sends coin amount, balance, item name and level, last unlocked level and cuisine under
    /// Coins_Spent.
    /// </summary>
    public void setCoinsSpent(string coin_Amount, string coin_Balance, string item_Name, string item_Level, string last_Unlocked_Level, string cuisine_Number)
    {
        EventName name1 = EventName.Coins_Spent;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Coin_Amount.Value, coin_Amount);
        data1.Add(EventParameter.Coin_Balance.Value, coin_Balance);
        data1.Add(EventParameter.Item_Name.Value, item_Name);
        data1.Add(EventParameter.Item_Level.Value, item_Level);
        data1.Add(EventParameter.Last_Unlocked_Level.Value, last_Unlocked_Level);
        data1.Add(EventParameter.Cuisine_Number.Value, cuisine_Number);

        setEvent(name1, data1);
    }

    /// <summary>
    /// Records a market upgrade with its category, whether it came through a recommendation, and
    /// whether an ad paid for it.
    /// </summary>
    public void setItemUpgradeEvent(string market_Category, string through_Recommended, string item_Name, string Item_Level, string Last_Unlocked_Level, string cuisine_Number, string Upgrade_Via_Ad)
    {
        EventName name1 = EventName.Item_Upgrade;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Market_Category.Value, market_Category);
        data1.Add(EventParameter.Through_Recommended.Value, through_Recommended);
        data1.Add(EventParameter.Item_Name.Value, item_Name);
        data1.Add(EventParameter.Item_Level.Value, Item_Level);
        data1.Add(EventParameter.Last_Unlocked_Level.Value, Last_Unlocked_Level);
        data1.Add(EventParameter.Cuisine_Number.Value, cuisine_Number);
        data1.Add(EventParameter.Upgrade_Via_Ad.Value, Upgrade_Via_Ad);

        setEvent(name1, data1);
    }

    /// <summary>
    /// The running request total is read from player data when this method is called.
    /// </summary>
    public void setVideoAdRequested(string reward_type)
    {
        EventName name1 = EventName.Video_Ad_Requested;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Reward_Type.Value, reward_type);
        // Whether this count includes the current request depends on the caller updating the
        // counter before calling.
        data1.Add(EventParameter.Total_Requested_Ads.Value, meGameController.playerDaya.Total_Requested_Ads.ToString());

        setEvent(name1, data1);
    }

    /// <summary>
    /// Reports the reward type together with the player's running failed-ad total.
    /// </summary>
    public void setVideoAdFail(string reward_type)
    {
        EventName name1 = EventName.Video_Ad_Fail;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Reward_Type.Value, reward_type);
        data1.Add(EventParameter.Total_Failed_Ads.Value, meGameController.playerDaya.Total_Failed_Ads.ToString());

        setEvent(name1, data1);
    }

    /// <summary>
    /// Cuisine and level arrive as ints and are turned into strings. For example, level 7 becomes
    /// "7".
    /// </summary>
    public void setVideoAdSuccedfull(string reward_type, int cusineNo, int levelno)
    {
        EventName name1 = EventName.Video_Ad_Successful;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Reward_Type.Value, reward_type.ToString());
        data1.Add(EventParameter.Level_Number.Value, levelno + "");
        data1.Add(EventParameter.Cuisine_Number.Value, cusineNo + "");
        data1.Add(EventParameter.Total_Success_Ads.Value, meGameController.playerDaya.Total_Success_Ads.ToString());

        setEvent(name1, data1);
    }

    /// <summary>
    /// Records the reward type and the supply count the caller had before the ad.
    /// </summary>
    public void setSupplyVideoAd(string reward_type, string no_of_supplies)
    {
        EventName name1 = EventName.Ads_Supplies;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Reward_Type.Value, reward_type.ToString());
        data1.Add(EventParameter.Supplies_Before_Ad.Value, no_of_supplies.ToString());

        setEvent(name1, data1);
    }
    /// <summary>
    /// Sends level, cuisine and the remaining customer patience, all as caller-formatted strings.
    /// </summary>
    public void setCustomer_Served(string level_Number, string cuisine_Number, string customer_Patience_Left)
    {
        EventName name1 = EventName.Customer_Served;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Level_Number.Value, level_Number);
        data1.Add(EventParameter.Cuisine_Number.Value, cuisine_Number);
        data1.Add(EventParameter.Customer_Patience_Left.Value, customer_Patience_Left);

        setEvent(name1, data1);
    }

    /// <summary>
    /// Serves both pick and place reports with identical keys. Only Item_Picked and Item_Placed,
    /// matched by EventName.Equals, produce an event; any other name logs nothing.
    /// </summary>
    public void setItemPicked(EventName eventName, string itemName, string level_Number, string timeSinceRawItemPicked)
    {
        // This compares the EventName objects themselves, unlike setEarnedEvent, which compares
        // their Value strings.
        if (eventName.Equals(EventName.Item_Picked))
        {
            EventName name1 = EventName.Item_Picked;
            Dictionary<string, string> data1 = new Dictionary<string, string>();
            data1.Add(EventParameter.Item_Name.Value, itemName);
            data1.Add(EventParameter.Level_Number.Value, level_Number);
            data1.Add(EventParameter.Time_Since_Level_Start.Value, timeSinceRawItemPicked);

            setEvent(name1, data1);
        }
        else if (eventName.Equals(EventName.Item_Placed))
        {
            EventName name1 = EventName.Item_Placed;
            Dictionary<string, string> data1 = new Dictionary<string, string>();
            data1.Add(EventParameter.Item_Name.Value, itemName);
            data1.Add(EventParameter.Level_Number.Value, level_Number);
            data1.Add(EventParameter.Time_Since_Level_Start.Value, timeSinceRawItemPicked);

            setEvent(name1, data1);
        }
    }

    /// <summary>
    /// Reached from reportItemBurn, which applies the level 1 to 3 and InGame guard first.
    /// </summary>
    private void setItemBurned(string itemName, string level_Number)
    {
        EventName name1 = EventName.Item_Burned;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Item_Name.Value, itemName);
        data1.Add(EventParameter.Level_Number.Value, level_Number);

        setEvent(name1, data1);
    }

    /// <summary>
    /// Sends level, cuisine, ordered item and customer number under Customer_Left.
    /// </summary>
    public void setCustomerLeft(string level_Number, string cuisine_Number, string itemOrdered, string customer_Number)
    {
        EventName name1 = EventName.Customer_Left;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Level_Number.Value, level_Number);
        data1.Add(EventParameter.Cuisine_Number.Value, cuisine_Number);
        data1.Add(EventParameter.Item_Ordered.Value, itemOrdered);
        data1.Add(EventParameter.Customer_Number.Value, customer_Number);

        setEvent(name1, data1);
    }



    /// <summary>
    /// Records which option the player chose in the rating popup.
    /// </summary>
    public void SendRateUsData(string action)
    {
        EventName name1 = EventName.Rate_Us_Popup;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.option_selected.Value, action);

        setEvent(name1, data1);
    }


    /// <summary>
    /// The cuisine string is concatenated with "", which leaves its value unchanged.
    /// </summary>
    public void onPurchaseSucess(string Product, string cusineNo, string levelNumber)
    {
        EventName name1 = EventName.Purchase_Sucess;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Purchased_Item.Value, Product);
        data1.Add(EventParameter.Level_Number.Value, levelNumber);
        data1.Add(EventParameter.Cuisine_Number.Value, "" + cusineNo);
        setEvent(name1, data1);
    }


    /// <summary>
    /// Sends only the shop name under Shop_Open.
    /// </summary>
    public void onShopOpen(string ShopName)
    {
        EventName name1 = EventName.Shop_Open;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Shop_Name.Value, ShopName);

        setEvent(name1, data1);
    }

    /// <summary>
    /// Snapshots the player's coin total when the market opens. onMarketClose sends the same key,
    /// so the two events can be compared.
    /// </summary>
    public void onMarketOpen()
    {
        EventName name1 = EventName.Market_Open;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Coin_Amount.Value, "" + meGameController.playerDaya._coins);

        setEvent(name1, data1);
    }

    /// <summary>
    /// Sends the coin total at closing under the same key used by onMarketOpen.
    /// </summary>
    public void onMarketClose()
    {
        EventName name1 = EventName.Market_Close;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Coin_Amount.Value, "" + meGameController.playerDaya._coins);

        setEvent(name1, data1);
    }

    /// <summary>
    /// Reports how many recommended upgrades remain in the market and lists their types joined by "
    /// , ". For example, three entries A, B, C give "A , B , C" and a count of "3".
    /// </summary>
    public void setmarketUpgradeRemaining(string cuisineNumber, string levelNumber)
    {
        List<RecommendedMap> newList = UIRoot.root.market.GetRecomandedList();

        string nameList = string.Empty;

        // A null list sends no event. An empty list still sends one, with count "0" and an empty
        // name list.
        if (newList == null)
        {
            return;
        }
        // The separator is skipped after the last entry, so no trailing " , " appears.
        for (int i = 0; i < newList.Count; i++)
        {
            nameList += newList[i].type.ToString();
            if (i != newList.Count - 1)
            {
                nameList += " , ";
            }

        }




        EventName name1 = EventName.Recomanded_Upgrade_Remainings;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Cuisine_Number.Value, cuisineNumber);
        data1.Add(EventParameter.Level_Number.Value, levelNumber);
        // The count comes from the same list that was joined above, so the number and the names
        // always match.
        data1.Add(EventParameter.No_Of_Upgrade_Remaining.Value, newList.Count.ToString());
        data1.Add(EventParameter.Name_Of_Upgrade_Remaining.Value, nameList);

        setEvent(name1, data1);
    }

    /// <summary>
    /// The int arguments are turned into strings with ToString before being added alongside the
    /// task name, status and card type.
    /// </summary>
    public void setDailyTaskData(int index, string name, int total, int completed, string status, string type)
    {
        EventName name1 = EventName.Daily_Challenge;
        Dictionary<string, string> data1 = new Dictionary<string, string>();
        data1.Add(EventParameter.Index.Value, index.ToString());
        data1.Add(EventParameter.Name_of_task.Value, name);
        data1.Add(EventParameter.Total.Value, total.ToString());
        data1.Add(EventParameter.Completed.Value, completed.ToString());
        data1.Add(EventParameter.Status.Value, status);
        data1.Add(EventParameter.Card_Type.Value, type);
        setEvent(name1, data1);
    }
}
