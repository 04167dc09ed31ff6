/*
 * Defines the analytics event names as a closed set of string wrappers. The constructor is
 * private, so outside code can only obtain the values exposed by the static properties, and each
 * of those values carries its event name in Value. Every property getter builds a new instance on
 * each read, so two reads of the same property are different objects. The class does not override
 * Equals, so compare the Value strings, not the references.
 */
using UnityEngine;

/// <summary>
/// Wrapping the string in its own type means a parameter typed EventName accepts only these names,
/// never an arbitrary string.
/// </summary>
public class EventName {

	private EventName(string value) {
		Value = value;
	}
	
	/// <summary>
	/// The setter is public, but changing Value alters only that one instance. The static getters
	/// hand out fresh objects, so the next read of, say, Level_Start still carries "Level_Start".
	/// </summary>
	public string Value { get; set;}

	/// <summary>
	/// Each getter allocates a new object on every access; nothing is cached or shared between
	/// reads.
	/// </summary>
	public static EventName Level_Start { get { return new EventName ("Level_Start"); } }
	public static EventName Level_Win { get { return new EventName ("Level_Win"); } }
	public static EventName Level_First_Win { get { return new EventName ("Level_First_Win"); } }
	public static EventName Level_Lost { get { return new EventName ("Level_Lost"); } }
	public static EventName Level_Quit { get { return new EventName ("Level_Quit"); } }
	public static EventName Coins_Spent { get { return new EventName ("Coins_Spent"); } }
	public static EventName Coins_Earned { get { return new EventName ("Coins_Earned"); } }
	public static EventName VideoAds_Offered { get { return new EventName ("VideoAds_Offered"); } }
	public static EventName Powerup_Ad { get { return new EventName ("Powerup_Ad"); } }
	public static EventName Supplies_Earned { get { return new EventName ("Supplies_Earned"); } }
	public static EventName Item_Upgrade { get { return new EventName ("Item_Upgrade"); } }
	public static EventName Powerup_Used { get { return new EventName ("Powerup_Used"); } }
	public static EventName GPS_Login { get { return new EventName ("GPS_Login"); } }
	public static EventName First_Launch { get { return new EventName ("First_Launch"); } }

	/// <summary>
	/// Value carries exactly the text given, so "Cuisine3_Unlocked" and "Cuisine_2_Unlocked" differ
	/// in form. Renaming a property leaves its string unchanged, while editing a string changes
	/// what is recorded.
	/// </summary>
	public static EventName Cuisine_1_Complete { get { return new EventName ("Cuisine_1_Complete"); } }
	public static EventName Cuisine_2_Unlocked { get { return new EventName ("Cuisine_2_Unlocked"); } }
	public static EventName Cuisine_2_Complete { get { return new EventName ("Cuisine_2_Complete"); } }
	public static EventName Level_Replay { get { return new EventName ("Level_Replay"); } }
	public static EventName Set_2x_RewardTaken { get { return new EventName ("Set_2x_RewardTaken"); } }
	public static EventName PowerUp_Ad_Watched { get { return new EventName ("PowerUp_Ad_Watched"); } }
	public static EventName Video_Ad_Requested { get { return new EventName ("Video_Ad_Requested"); } }
	public static EventName Video_Ad_Successful { get { return new EventName ("Video_Ad_Successful"); } }

	public static EventName Ads_Supplies { get { return new EventName ("Ads_Supplies"); } }

	public static EventName Video_Ad_Fail { get { return new EventName ("Video_Ad_Fail"); } }
	public static EventName Customer_Served { get { return new EventName ("Customer_Served"); } }
	public static EventName Customer_Left { get { return new EventName ("Customer_Left"); } }
	public static EventName Item_Picked { get { return new EventName ("Item_Picked"); } }
	public static EventName Item_Placed { get { return new EventName ("Item_Placed"); } }
	public static EventName Item_Burned { get { return new EventName ("Item_Burned"); } }
	public static EventName IAP_Supplies { get { return new EventName ("IAP_Supplies"); } }
	public static EventName IAP_Coins { get { return new EventName ("IAP_Coins"); } }
	public static EventName Rate_Us_Popup { get { return new EventName ("Rate_Us_Popup"); } }


	public static EventName Cuisine3_Unlocked { get { return new EventName ("Cuisine3_Unlocked"); } }
	public static EventName Cuisine3_Complete { get { return new EventName ("Cuisine3_Complete"); } }
	public static EventName Purchase_Sucess { get { return new EventName ("Purchase_Sucess"); } }
	public static EventName Shop_Open { get { return new EventName ("Shop_Open"); } }
	public static EventName Market_Open { get { return new EventName ("Market_Open"); } }
	public static EventName Market_Close { get { return new EventName ("Market_Close"); } }
	public static EventName Recomanded_Upgrade_Remainings { get { return new EventName ("Recomanded_Upgrade_Remainings"); } }
	public static EventName Daily_Challenge{ get { return new EventName ("Daily_Challenge"); } }
}
