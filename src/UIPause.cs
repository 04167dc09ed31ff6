/*
 * Controls the pause popup. Show opens the PauseMenu with its intro animation, the level header
 * and the audio toggle states. OnClose plays the outro and hides the menu 0.5 s later. Resume also
 * returns the game state to InGame after the same delay. Quit closes the popup and hands the
 * confirmation to the warning popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPause : MonoBehaviour
{
	public PauseMenu menu;
	
	public Button quitButton;
	public Text txHeader;
	public UIToggle toggleSFX;
	public UIToggle toggleMusic;
    public bool isShowingPause=false;

    public void onResumeButtonClicked()
	{
        // Set before the Invoke calls, because Invoke waits in scaled time and would never fire at
        // a timeScale of 0.
        Time.timeScale = 1f;
		OnClose();
		Invoke("OnResume",0.5f);
	}
    private void OnResume()
    {
        meGameController.controller.gameState = meGameController.GameState.InGame;
    }
	public void onCloseButtonClicked()
	{
		OnClose();
		// Passes the warning popup the preLevelSelect GameObject and the method name
		// ShowLevelFailfromPauseQuit for the quit confirmation.
		UIRoot.root.popups.warning.SetWarningMessage("LEVEL QUIT",
			"Do you really want to quit the level?",
					UIRoot.root.preLevelSelect.gameObject, "ShowLevelFailfromPauseQuit",false);
		UIRoot.root.hud.ingameHud.bpauseTimer = true;
	}

	public void OnClose()

	{

        isShowingPause = false;
        menu.root.GetComponent<Animator>().SetTrigger("Out");
		Invoke("HidePause",0.5f);
		meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiPopupOut, false);
       
    }

	public void Show(){
		// Set the level quit boolean to false...

		UIRoot.root.preLevelSelect.isGameQuitFromMiddle = false;

		isShowingPause=true;
        menu.Show ();
        updateButtons();
		menu.root.GetComponent<Animator> ().SetTrigger ("In");
		meAudioController.Instance.PlayLocationAudio (UIRoot.root.UiAudioSource, meAudioController.Instance.uiPopupIn, false);
		txHeader.text = "LEVEL " + meGameController.CuisineInfo.currentLevel;

	}
	void HidePause()
    {
        menu.Hide ();
     } 

	public void updateButtons()
	{
		// The toggles receive the disabled flags, so a true state means that channel is muted.
		toggleMusic.SetState(meGameController.playerDaya.isMusicDisabled);
		toggleSFX.SetState(meGameController.playerDaya.isSFXDisabled);
    }


    public void onSoundButtonClicked()
	{
		UIRoot.root.PlayCommingSoon ();
        
        // Flips the stored flag, shows it on the toggle, then lets AudioUpdate apply it.
        meGameController.playerDaya.isSFXDisabled = !meGameController.playerDaya.isSFXDisabled;
		toggleSFX.SetState (meGameController.playerDaya.isSFXDisabled);
		meAudioController.Instance.AudioUpdate ();
       
    }

    public void onMusicButtonClicked()
    {
        UIRoot.root.PlayCommingSoon();
        meGameController.playerDaya.isMusicDisabled = !meGameController.playerDaya.isMusicDisabled;
        toggleMusic.SetState(meGameController.playerDaya.isMusicDisabled);
        UIRoot.root.MuteBackgroundAudio(meGameController.playerDaya.isMusicDisabled);
    }
}
