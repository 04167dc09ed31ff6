/*
 * Lists the parameter keys that go with analytics events, in the same closed-wrapper shape as the
 * event names: a private constructor, a settable Value, and static getters that each return a new
 * instance holding a fixed key string. Callers can only obtain keys from this list. Each read
 * allocates a fresh object and equality is not overridden, so keys should be compared through
 * Value. The key text is not always the property name; the string passed to the constructor is
 * what Value reports.
 */
using UnityEngine;

/// <summary>
/// Each instance holds one plain key string; nothing here limits which keys go with which event or
/// what kind of value is paired with them.
/// </summary>
public class EventParameter {


	/// <summary>
	/// The constructor is private, so the list below is the only source of instances; a new key
	/// needs a new static property here.
	/// </summary>
	private EventParameter(string value) {
		Value = value;
	}
	
	/// <summary>
	/// Setting Value changes only the caller's own instance; the getters always start again from
	/// their literal string.
	/// </summary>
	public string Value { get; set;}

	/// <summary>
	/// This is the first of a long run of getters that all follow one pattern: one allocation per
	/// access, no caching and no shared state.
	/// </summary>
	public static EventParameter Level_Number { get { return new EventParameter ("Level_Number"); } }
	public static EventParameter Supplies_Count_Left { get { return new EventParameter ("Supplies_Count_Left"); } }
	public static EventParameter Powerup_Name { get { return new EventParameter ("Powerup_Name"); } }
	public static EventParameter Stars { get { return new EventParameter ("Stars"); } }
	public static EventParameter Coins_Without_Reward { get { return new EventParameter ("Coins_Without_Reward"); } }
	public static EventParameter Objective_Completed { get { return new EventParameter ("Objective_Completed"); } }
	public static EventParameter Customers_Served { get { return new EventParameter ("Customers_Served"); } }
	public static EventParameter Level_Duration { get { return new EventParameter ("Level_Duration"); } }
	public static EventParameter All_Customers_Served { get { return new EventParameter ("All_Customers_Served"); } }
	public static EventParameter Appliance_Status { get { return new EventParameter ("Appliance_Status"); } }
	public static EventParameter Food_Status { get { return new EventParameter ("Food_Status"); } }
	public static EventParameter Interior_Status { get { return new EventParameter ("Interior_Status"); } }
	public static EventParameter Customers_Served_High_Patience { get { return new EventParameter ("Customers_Served_High_Patience"); } }
	public static EventParameter Customers_Served_Med_Patience { get { return new EventParameter ("Customers_Served_Med_Patience"); } }
	public static EventParameter Customers_Served_Low_Patience { get { return new EventParameter ("Customers_Served_Low_Patience"); } }
	public static EventParameter Average_Serve_Time_Drink_Orders { get { return new EventParameter ("Average_Serve_Time_Drink_Orders"); } }
	public static EventParameter Customers_Arrived { get { return new EventParameter ("Customers_Arrived"); } }
	public static EventParameter Items_Burned { get { return new EventParameter ("Items_Burned"); } }
	public static EventParameter Average_Serve_Time { get { return new EventParameter ("Average_Serve_Time"); } }
	public static EventParameter Diamond_Amount { get { return new EventParameter ("Diamond_Amount"); } }
	public static EventParameter Diamond_Balance { get { return new EventParameter ("Diamond_Balance"); } }
	public static EventParameter Location { get { return new EventParameter ("Location"); } }
	public static EventParameter Last_Unlocked_Level { get { return new EventParameter ("Last_Unlocked_Level"); } }
	public static EventParameter Coin_Amount { get { return new EventParameter ("Coin_Amount"); } }
	public static EventParameter Coin_Balance { get { return new EventParameter ("Coin_Balance"); } }
	public static EventParameter VideoAds_Accepted { get { return new EventParameter ("VideoAds_Accepted"); } }
	public static EventParameter Currency_Type { get { return new EventParameter ("Currency_Type"); } }

	public static EventParameter Time_Reduced { get { return new EventParameter ("Time_Reduced"); } }
	public static EventParameter Supply_Amount { get { return new EventParameter ("Supply_Amount"); } }
	public static EventParameter Supply_Balance { get { return new EventParameter ("Supply_Balance"); } }
	public static EventParameter Cuisine_Name { get { return new EventParameter ("Cuisine_Name"); } }
	public static EventParameter Cuisine_Category { get { return new EventParameter ("Cuisine_Category"); } }
	public static EventParameter Cuisine_Number { get { return new EventParameter ("Cuisine_Category"); } }
	public static EventParameter Upgrade_Status { get { return new EventParameter ("Upgrade_Status"); } }
	public static EventParameter No_Of_Upgrade_Remaining { get { return new EventParameter ("No_Of_Upgrade_Remaining"); } }
	public static EventParameter Name_Of_Upgrade_Remaining { get { return new EventParameter ("Name_Of_Upgrade_Remaining"); } }
	public static EventParameter PowerUp_Taken { get { return new EventParameter ("PowerUp_Taken"); } }
	public static EventParameter Days { get { return new EventParameter ("Days"); } }
	public static EventParameter Ads_watched_for_Supplies { get { return new EventParameter ("Ads_watched_for_Supplies"); } }
	public static EventParameter Ads_Watched_For_2X { get { return new EventParameter ("Ads_Watched_For_2X"); } }
	public static EventParameter Ads_Watched_For_Powers { get { return new EventParameter ("Ads_Watched_For_Powers"); } }
	public static EventParameter Ads_Watched_For_Upgrades { get { return new EventParameter ("Ads_Watched_For_Upgrades"); } }
	public static EventParameter Total_Starts_Earned { get { return new EventParameter ("Total_Starts_Earned"); } }
	public static EventParameter Coins_In_Hands { get { return new EventParameter ("Coins_In_Hands"); } }
	public static EventParameter Days_Since_Unlock { get { return new EventParameter ("Days_Since_Unlock"); } }

	/// <summary>
	/// Stars_Earned and Stars_Already_Earned are separate keys from Stars above and from
	/// Total_Starts_Earned; Value carries each literal exactly as spelled.
	/// </summary>
	public static EventParameter Stars_Earned { get { return new EventParameter ("Stars_Earned"); } }
	public static EventParameter Stars_Already_Earned{ get { return new EventParameter ("Stars_Already_Earned"); } }
	public static EventParameter Times_Repalyed{ get { return new EventParameter ("Times_Repalyed"); } }

	public static EventParameter Market_Category { get { return new EventParameter ("Market_Category"); } }
	public static EventParameter Through_Recommended { get { return new EventParameter ("Through_Recommended"); } }
	public static EventParameter Reward_Type { get { return new EventParameter ("Reward_Type"); } }

	public static EventParameter Supplies_Before_Ad { get { return new EventParameter ("Supplies_Before_Ad"); } }
	public static EventParameter Total_Success_Ads { get { return new EventParameter ("Total_Success_Ads"); } }
	public static EventParameter Total_Requested_Ads { get { return new EventParameter ("Total_Requested_Ads"); } }
	public static EventParameter Total_Failed_Ads { get { return new EventParameter ("Total_Failed_Ads"); } }

	public static EventParameter Customer_Patience_Left { get { return new EventParameter ("Customer_Patience_Left"); } }
	public static EventParameter Time_Since_Level_Start { get { return new EventParameter ("Time_Since_Level_Start"); } }
	public static EventParameter Item_Ordered { get { return new EventParameter ("Item_Ordered"); } }
	public static EventParameter Customer_Number { get { return new EventParameter ("Customer_Number"); } }

	public static EventParameter Market_Item { get { return new EventParameter ("Market_Item"); } }
	public static EventParameter Market_Item_Level { get { return new EventParameter ("Market_Item_Level"); } }
	public static EventParameter Upgrade_Category { get { return new EventParameter ("Upgrade_Category"); } }
	public static EventParameter Item_Name { get { return new EventParameter ("Item_Name"); } }
	public static EventParameter Item_Level { get { return new EventParameter ("Item_Level"); } }

	public static EventParameter Upgrade_Via_Ad { get { return new EventParameter ("Upgrade_Via_Ad"); } }

	/// <summary>
	/// Id and Email are key names only; this class stores no value for them.
	/// </summary>
	public static EventParameter Id { get { return new EventParameter ("Id"); } }

	public static EventParameter Email { get { return new EventParameter ("Email"); } }

	/// <summary>
	/// TimeSinceLevelStart and Time_Since_Level_Start are different strings, so they name two
	/// separate keys.
	/// </summary>
	public static EventParameter TimeSinceLevelStart { get { return new EventParameter ("TimeSinceLevelStart"); } }

	public static EventParameter Very_First_Launch { get { return new EventParameter ("Very_First_Launch"); } }

	/// <summary>
	/// The lower-case supply_amount and coin_amount differ from Supply_Amount and Coin_Amount only
	/// by case. C# string equality is case-sensitive by default, so these are distinct keys.
	/// </summary>
	public static EventParameter supply_amount { get { return new EventParameter ("supply_amount"); } }

	public static EventParameter coin_amount { get { return new EventParameter ("coin_amount"); } }

	public static EventParameter option_selected { get { return new EventParameter ("option_selected"); } }

	public static EventParameter Purchased_Item { get { return new EventParameter ("Purchased_Item"); } }
	public static EventParameter Shop_Name { get { return new EventParameter ("Shop_Name"); } }
	/// <summary>
	/// Index is a bare key name; what it indexes is decided by whoever supplies the value.
	/// </summary>
	public static EventParameter Index { get { return new EventParameter ("Index"); } }


	/// <summary>
	/// For Name_of_task, Total, Completed, Status and Card_Type, the Value text matches the
	/// property name.
	/// </summary>
	public static EventParameter Name_of_task { get { return new EventParameter ("Name_of_task"); } }
	public static EventParameter Total { get { return new EventParameter ("Total"); } }
	public static EventParameter Completed { get { return new EventParameter ("Completed"); } }
	public static EventParameter Status { get { return new EventParameter ("Status"); } }
	public static EventParameter Card_Type { get { return new EventParameter ("Card_Type"); } }
}
