/*
 * Shows a locked cuisine tile as introduced, coming soon, or unlockable at a level, based on the
 * unlock level stored for its ID. SetCuisineUnlocksInfo stores the player's star total and redraws
 * the banners.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIComingSoon : MonoBehaviour {

    public GameObject lockObj;
    public GameObject banner;
    public GameObject bannerComing;
    public Text txMsg;

    public int ID;

    int totalStars;
  
    public void SetCuisineUnlocksInfo(int thisTotalStars)
    {
        totalStars = thisTotalStars;
        SetText();
    }

    public void Feedback()
    {
        PlaySound();
        lockObj.GetComponent<Animator>().SetTrigger("locked");
    }

    void PlaySound()
    {
        UIRoot.root.PlayCommingSoon();
    }

    public void DisableRefObjects()
    {
        bannerComing.SetActive(false);
        banner.SetActive(false);
    }

    void SetText()
    {
        // The lookup runs before the introduced check, so ID must be a valid index in the level
        // table in every case.
        int levelAtWhichWillBeUnlocked = meLevelController.instance.iCusineUnlockLevels[ID];
      
        if (meLevelController.instance.isCuisineAlreadyIntrduced(ID))
        {
            bannerComing.SetActive(false);
            banner.SetActive(false);
            return;
        }
        // A negative unlock level marks a cuisine with no unlock level yet, which gets the
        // coming-soon banner.
        if (levelAtWhichWillBeUnlocked < 0)
        {
            bannerComing.SetActive(true);
            banner.SetActive(false);
        }
        else
        {
            bannerComing.SetActive(false);
            banner.SetActive(true);
            // Example: 12 stars and an unlock level of 30 shows "12 out of 30".
            txMsg.text = totalStars + " out of " + levelAtWhichWillBeUnlocked;
        }
    }

}
