/*
 * A popup with a trophies section and a daily-goal section. OpenTrophyPopup shows it on trophies,
 * while OpenDailyBouns only switches sections.
 */
using UnityEngine;

public class UITrophy : UIBaseProperty {

	public GameObject collectpopup;
	public GameObject dailyGoalBlock;
	public GameObject TrophiesBlock;

	public void OpenTrophyPopup()
	{
		Show ();
		dailyGoalBlock.SetActive (false);
		TrophiesBlock.SetActive (true);
	}
	public void OpenDailyBouns()
	{
		dailyGoalBlock.SetActive (true);
		TrophiesBlock.SetActive (false);
	}
}
