/*
 * Shows or hides a daily challenge card root and declares its currency type.
 */
using UnityEngine;

public class UIDailyChallengeCard : MonoBehaviour {

    public GameObject root; 

    public void Show()
    {
        root.SetActive(true);
    }
    public void Hide()
    {
        root.SetActive(false);
    }


    public enum DailyChallengeCurrencyType
    {
        COIN = 0
    }

}
