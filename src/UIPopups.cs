/*
 * Routes the back button to the topmost visible pop-up. isClosingAnyPopup checks the pop-ups in a
 * fixed priority order, closes the first one it finds active and returns true. It returns false
 * when nothing handled the press, so the caller can apply its own back behaviour.
 */
using UnityEngine;

public class UIPopups : MonoBehaviour
{
	[HideInInspector]
	public GameObject backPanel;
	public GameObject dailyChallengePanel;
	public UIPause pausemenu;
	public UIPopupsWarning warning;
	public UIPopupInfo infopopup;
	public UIFoodProcess foodProcess;
	public UISettingsPanel settings;
	public UIVideoAdAI VidAdAi;
	public UIGameInfo gameInfo;
	public CloudSyncWarningPopup cloudSyncPopup;
	public UIDailyChallengePopUp dailyPopUp;

    public bool isClosingAnyPopup()
    {
        if (warning.root.activeSelf)
        {
            warning.OnCloseButton();
            return true;
        }

        if (infopopup.root.activeSelf)
        {
            infopopup.OnCloseButton();
            return true;
        }

        if (foodProcess.root.activeSelf)
        {
            foodProcess.OnCloseButton();
            return true;
        }

        if (settings.root.activeSelf)
        {
            settings.OnHide();
            return true;
        }

        // During play or pause, unless the tutorial or the start or end game info is showing, this
        // branch always returns true. The video-ad and daily pop-ups below are therefore checked
        // only outside gameplay or while one of those screens is up.
        if (meGameController.controller.gameState == meGameController.GameState.InGame || meGameController.controller.gameState == meGameController.GameState.Pause)
        {
            if (!UIRoot.root.tutorial.root.activeSelf && !UIRoot.root.popups.gameInfo.startObject.activeSelf && !UIRoot.root.popups.gameInfo.endObject.activeSelf)
            {
                if (pausemenu.isShowingPause)
                {
                    pausemenu.onResumeButtonClicked();
                    return true;
                }
                else
                {
                    UIRoot.root.hud.onPauseButtonClicked();
                    UIRoot.root.isbackButtonWorking = false;
                    return true;
                }
            }
        }

        if(VidAdAi.root.activeSelf)
        {
            VidAdAi.OnCloseButton();
            return true;
        }

        if (dailyPopUp.root.activeSelf)
        {
            dailyPopUp.OnClose();
            return true;
        }

        return false;
    }
}
