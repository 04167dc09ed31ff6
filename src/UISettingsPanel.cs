/*
 * A settings popup that syncs its toggles with the player data on show, then flips and applies the
 * music and SFX flags on click. Show enables the shared back panel and plays the In animation.
 * OnHide plays Out and hides 0.4 s later.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISettingsPanel : UIBaseProperty {

	public Text statusText;
	public UIToggle toggleMusic;
	public UIToggle toggleSFX;
	public UIToggle toggleGPG;
	public Text userID;

	public override void Show()
	{
		UIRoot.root.popups.backPanel.SetActive(true);
		base.Show();
		root.GetComponent<Animator>().SetTrigger("In");
		setStatusText();
		// A stored DeviceID takes precedence over the player data's userID.
		if (PlayerPrefs.HasKey("DeviceID"))
		{
			userID.text = "User ID :" + PlayerPrefs.GetString("DeviceID");
		}
		else
		{
			userID.text = "User ID :" + meGameController.playerDaya.userID;
		}
	}

	public override void Hide()
	{
		UIRoot.root.popups.backPanel.SetActive(false);
		base.Hide();
	}

	public void OnHide()
	{
		UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupOut, false);
		root.GetComponent<Animator>().SetTrigger("Out");
		// The delay lets the Out animation play; the back panel is turned off in Hide.
		Invoke("Hide", 0.4f);
	}

	public void setStatusText()
	{
		toggleGPG.SetState(meGameController.playerDaya.isLogedInGPS);
		// The toggles receive the disabled flags, so an on state means muted.
		toggleMusic.SetState(meGameController.playerDaya.isMusicDisabled);
		toggleSFX.SetState(meGameController.playerDaya.isSFXDisabled);
	}

	public void OnCreditsButton()
	{
		UIRoot.root.PlayCommingSoon();
		UIRoot.root.credit.Show();
	}

	public void OnGPGButton()
	{
		UIRoot.root.PlayCommingSoon();
		meGameController.controller.pluginManager.authonticateUserWithGPS();
	}

	public void OnMusicClick()
	{
		UIRoot.root.PlayCommingSoon();
		meGameController.playerDaya.isMusicDisabled = !meGameController.playerDaya.isMusicDisabled;
		toggleMusic.SetState(meGameController.playerDaya.isMusicDisabled);
		UIRoot.root.MuteBackgroundAudio(meGameController.playerDaya.isMusicDisabled);
	}

	public void OnSFXClick()
	{
		UIRoot.root.PlayCommingSoon();
		meGameController.playerDaya.isSFXDisabled = !meGameController.playerDaya.isSFXDisabled;
		toggleSFX.SetState(meGameController.playerDaya.isSFXDisabled);
		// Uses the in-game audio controller when it exists; otherwise only the UI audio source is
		// muted.
		if (meAudioController.Instance != null)
		{
			meAudioController.Instance.MuteInGameSFX(meGameController.playerDaya.isSFXDisabled);
		}
		else
		{
			UIRoot.root.MuteSFXAudio(meGameController.playerDaya.isSFXDisabled);
		}
	}

	public void OnFeedBackButton()
	{
		UIRoot.root.PlayCommingSoon();
		// The 0.15 s delay lets the tap sound start before the page opens.
		Invoke("TaketoURL", 0.15f);
	}

	public void TaketoURL()
	{
		Application.OpenURL("https://feedback.example/forms/feedback");
	}
}
