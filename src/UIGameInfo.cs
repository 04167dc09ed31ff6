/*
 * Runs the level start and end banners. SetStartInfo fills in the customer count, one-star coins
 * and MM:SS time, then times a sequence with Invoke: the welcome sound at 0.15 s, the In animation
 * and Spine start animation at 0.5 s, and HideStart at 3 s, which plays Out and disables the
 * object 0.5 s later. SetEndInfo shows win or lose text, a Spine animation and a sound, and hides
 * after 3 s. isActive is true while either banner is up, and both banners share the popup back
 * panel.
 */
using meUI;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Spine.Unity;

public class UIGameInfo : MonoBehaviour
{
    public GameObject startObject, endObject;
    public SkeletonAnimation startAnimation;
    public SkeletonGraphic endGraphics;
    public Text startText, endText;
    public Text customerInfoText, coinsInfoText, timeInfoText;

    public string startAnimationName;
    public string levelWinANimationName;
    public string levelLoseANimationName;


    public bool isActive = false;

    public void HideStart()
    {
        startObject.GetComponent<Animator>().SetTrigger("Out");
        Invoke("Hide", 0.5f);
        Camera.main.GetComponent<BlurOptimized>().enabled = false;
        UIRoot.root.popups.backPanel.SetActive(false);
        isActive = false;
    }

    /// <summary>
    /// Called 0.5 s after the Out trigger so the animation can play before the object is disabled.
    /// </summary>
    void Hide()
    {
        startObject.SetActive(false);
    }

    public void HideEnd()
    {
        endObject.GetComponent<Animator>().SetTrigger("In");
        endObject.SetActive(false);
        UIRoot.root.popups.backPanel.SetActive(false);
        isActive = false;
    }

    public void SetStartInfo()
    {
        isActive = true;

        UIRoot.root.popups.backPanel.SetActive(true);
        customerInfoText.text = "" + meCustomerGenerator.CGenerator.TotalNumberOfCustomerToSpawn;
        coinsInfoText.text = "" + LevelConfigure.getInstance.OneStarCoinsValue;

        // Whole seconds split into MM:SS; for example, 150 gives 02:30.
        int min = LevelConfigure.getInstance.currentLevel.timeForLevel / 60;
        int sec = LevelConfigure.getInstance.currentLevel.timeForLevel % 60;
        timeInfoText.text = min.ToString("D2") + ":" + sec.ToString("D2");

        startObject.SetActive(true);
        Invoke("StartSfx", 0.15f);
        Invoke("DelayAndPlay", 0.5f);
        Invoke("PlayStartAnimation", 0.5f);
        Invoke("HideStart", 3f);
    }

    void DelayAndPlay()
    {
        startObject.GetComponent<Animator>().SetTrigger("In");
    }

    public void StartSfx()
    {
        meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiGameinWelcome, false);
    }

    public void SetEndInfo(bool isLevelWin)
    {
        isActive = true;

        UIRoot.root.popups.backPanel.SetActive(true);
        endObject.SetActive(true);
        endObject.GetComponent<Animator>().SetTrigger("In");
        if (isLevelWin)
            endText.text = "Congratulations!";
        else
            endText.text = "Try Again !";

        PlayEndAnimation(isLevelWin);
        
        Invoke("HideEnd", 3f);

        PlayGameEndSFX(isLevelWin);
    }

    public void PlayGameEndSFX(bool isWin)
    {
        if (isWin)
            meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiGameEnd, false);
        else
            meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiGameLose, false);
    }

    void PlayStartAnimation()
    {
        startAnimation.state.SetAnimation(0, startAnimationName, false);
    }

    void PlayEndAnimation(bool isWin)
    {
        if (isWin)
        {
            endGraphics.AnimationState.SetAnimation(0, levelWinANimationName, false);
        }
        else
        {
            endGraphics.AnimationState.SetAnimation(0, levelLoseANimationName, false);
        }
    }

}
