/*
 * Names the screens and journey steps reported with analytics, as string wrappers built only
 * through the static getters below. Each read returns a new Screens object whose Value is the
 * fixed screen text. Some entries, such as the video-ad ones, repeat strings that also appear
 * among the event names. The two types stay separate, so a Screens value cannot be passed where an
 * EventName is typed.
 */
using UnityEngine;

public class Screens {

	private Screens(string value){
		Value = value;
	}
	
	/// <summary>
	/// Changing Value on a returned instance does not affect later reads of the same property,
	/// because every read builds a new object.
	/// </summary>
	public string Value { get; set;}

	public static Screens Main_Menu { get { return new Screens("Main_Menu"); } }
	public static Screens Cuisine_Stats_Screen { get { return new Screens("Cuisine_Stats_Screen"); } }
	public static Screens Level_Selection_Screen { get { return new Screens("Level_Selection_Screen"); } }
	public static Screens Level_Stat_Screen { get { return new Screens("Level_Stat_Screen"); } }
	public static Screens Gameplay_Screen { get { return new Screens("Gameplay_Screen"); } }
	public static Screens Game_Win_Screen { get { return new Screens("Game_Win_Screen"); } }
	public static Screens Game_Lose_Screen { get { return new Screens("Game_Lose_Screen"); } }
	public static Screens Game_Quit_Screen { get { return new Screens("Game_Quit_Screen"); } }
	public static Screens Market { get { return new Screens("Market"); } }
	public static Screens Market_Recommended_Upgrades { get { return new Screens("Market_Recommended_Upgrades"); } }
	public static Screens Shop_Coins { get { return new Screens("Shop_Coins"); } }
	public static Screens Shop_Supplies { get { return new Screens("Shop_Supplies"); } }
	public static Screens Powerup_Screen { get { return new Screens("Powerup_Screen"); } }
	/// <summary>
	/// Video_Ad_Requested, Video_Ad_Successful and Video_Ad_Fail share their text with EventName
	/// entries of the same name; only the declared type tells them apart.
	/// </summary>
	public static Screens Video_Ad_Requested { get { return new Screens("Video_Ad_Requested"); } }
	public static Screens Video_Ad_Successful { get { return new Screens("Video_Ad_Successful"); } }
	public static Screens Video_Ad_Fail { get { return new Screens("Video_Ad_Fail"); } }
	public static Screens Exit_Popup_Yes { get { return new Screens("Exit_Popup_Yes"); } }
	public static Screens ProgressBar_Screen { get { return new Screens("ProgressBar_Screen"); } }

	public static Screens MAKEININDIA_Screen { get { return new Screens("MAKEININDIA_Screen"); } }

	// --------------------USER JOURNEY START-------------------
	public static Screens Story_Start { get { return new Screens("Story_Start"); } }
	/// <summary>
	/// Story_Skipped and Story_Complete follow Story_Start in this block. The order here is only
	/// declaration order, and nothing in the class enforces a sequence.
	/// </summary>
	public static Screens Story_Skipped { get { return new Screens("Story_Skipped"); } }
	public static Screens Story_Complete { get { return new Screens("Story_Complete"); } }
	public static Screens MainMenu_Tutorial_Started { get { return new Screens("MainMenu_Tutorial_Started"); } }
	public static Screens Northern_delight_select { get { return new Screens("Northern_delight_select"); } }
	/// <summary>
	/// The Level1_Tutorial values trace the first level's tutorial step by step. Their strings keep
	/// mixed case, such as "Level1_Tutorial_start", and Value returns them exactly as written.
	/// </summary>
	public static Screens Level1_Tutorial_start { get { return new Screens("Level1_Tutorial_start"); } }
	public static Screens Level1_Tutorial_RawItemPick { get { return new Screens("Level1_Tutorial_RawItemPick"); } }
	public static Screens Level1_Tutorial_PlacedToTandoor { get { return new Screens("Level1_Tutorial_PlacedToTandoor"); } }
	public static Screens Level1_Tutorial_PickupFromTandoor { get { return new Screens("Level1_Tutorial_PickupFromTandoor"); } }
	public static Screens Level1_Tutorial_Served { get { return new Screens("Level1_Tutorial_Served"); } }
	public static Screens Level1_Tutorial_Collect { get { return new Screens("Level1_Tutorial_Collect"); } }
	public static Screens Level1_2xReward { get { return new Screens("Level1_2xReward"); } }
	public static Screens Tutorial_KitchenUpgradeTab_Select { get { return new Screens("Tutorial_KitchenUpgradeTab_Select"); } }
	public static Screens Tutorial_TandoorUpgrade_Select { get { return new Screens("Tutorial_TandoorUpgrade_Select"); } }
	public static Screens Tutorial_MarketClose_Select { get { return new Screens("Tutorial_MarketClose_Select"); } }
	// --------------------USER JOURNEY END---------------------
}
