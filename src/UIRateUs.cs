/*
 * Rate-us popup. It stays suppressed once the PlayerPrefs key "noThanks" holds 1 (set by Rate or
 * NoThanks) or while the info popup animates. Each choice hides it, resets the pre-level screen's
 * session level count and sends the choice to analytics.
 */
using UnityEngine;
using UnityEngine.UI;

using meUI;

public class UIRateUs : UIMonoProperty
{

    public override void Show()
    {
        if ( PlayerPrefs.GetInt("noThanks") == 1 || UIRoot.root.popups.infopopup.isUIAnimationPlaying())
        {
            return;
        }
        base.Show();
        root.GetComponent<Animator>().SetTrigger("In");
    }

    public override void Hide()
    {
        base.Hide();
        UIRoot.root.preLevelSelect.LevelsPlayedInCurrentSession = 0;
    }

    /// <summary>
    /// Leaves the "noThanks" key unset, so the prompt can appear again later.
    /// </summary>
    public void Later()
    {
        Hide();
        meGameController.controller.pluginManager.analytics.SendRateUsData("Later");
    }

    public void Rate()
    {
        Hide();
        if (!PlayerPrefs.HasKey("noThanks"))
        {
            PlayerPrefs.SetInt("noThanks", 1);
        }

        // Opens the game's store page.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.evlara.masalaexpressgame");
        meGameController.controller.pluginManager.analytics.SendRateUsData("Rate");
    }

    public void NoThanks()
    {
        Hide();
        if (!PlayerPrefs.HasKey("noThanks"))
        {
            PlayerPrefs.SetInt("noThanks", 1);
        }

        meGameController.controller.pluginManager.analytics.SendRateUsData("NoThanks");
    }
}
