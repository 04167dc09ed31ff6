/*
 * Wraps Heyzap rewarded and interstitial ads. A caller asks for a rewarded video through
 * ShowRewardedAd with a GameObject and a method name. These are stored until the Heyzap display
 * listener reports a result, which is sent back through SendMessage as a videoAdStatus before the
 * stored caller is cleared. Failures and unavailability also raise an info popup through
 * VideoAdCallBack. Each finished or failed play fetches a new ad, and playerDaya counts requested,
 * successful and failed ads.
 */
using UnityEngine;
using Prime31;

public class meVideoAdcontroller : MonoBehaviour {

	public enum videoAdStatus
	{
		INTERNET_NOT_AVAILABEL,
		ADD_NOT_AVAILABEL,
		ADD_FINISHED,
		ADD_SKIPED,
		ADD_FAILED,
		HIDE,
		NONE
	}

	GameObject callingGameobject;
	string methodName;
	public bool isVideoAdWatched;
	UIVideoRewardType currentReward;

	public bool disableVideo;

		// Use this for initialization
		void Start () 
		{
				Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
				// With no connection here, nothing is fetched at Start; later fetches happen only
				// after a finished or failed play.
				if (meGameController.controller.pluginManager.checkInternetAvailability ()) {
				fetchRewardedVideoAds ();
			}
			AdDisplayListener ();
		}
		
		void AdDisplayListener ()
		{
			videoAdStatus status = videoAdStatus.NONE;
			// Heyzap reports states as strings. "incentivized_result_complete" counts as success;
			// incomplete, failed and fetch_failed count as failure. hide is forwarded to the
			// caller and to VideoAdCallBack, which shows no popup for HIDE.
			Heyzap.HZIncentivizedAd.AdDisplayListener listener = (state, adTag) => {
				if (state.Equals("incentivized_result_complete")) 
				{
					OnAdsSuccessPlayed();
				} else if(state.Equals("incentivized_result_incomplete")||state.Equals("failed")||state.Equals("fetch_failed"))
				{
					OnAdsFailedToPlay();
				}else if(state.Equals("hide"))
				{
					status = videoAdStatus.HIDE;
					if (callingGameobject != null) {
						// The caller is kept here, so a result state arriving after hide still
						// reaches it.
						callingGameobject.SendMessage(methodName,status);
					}
					VideoAdCallBack(status);
				}

			Debug.Log("HeyZap CallBack ::  state : "+state+" :: tage :: "+adTag);

		};

		Heyzap.HZIncentivizedAd.SetDisplayListener(listener);

	}
	void OnAdsSuccessPlayed()
	{
		// Results with no pending caller are ignored, so counters and analytics count only plays
		// started through ShowRewardedAd.
		if (callingGameobject != null) {
			callingGameobject.SendMessage (methodName, videoAdStatus.ADD_FINISHED);
			meGameController.playerDaya.Total_Success_Ads++;
			meGameController.controller.pluginManager.analytics.setVideoAdSuccedfull(currentReward.ToString(),(int)meGameController.CurrentCusine,LevelConfigure.getInstance.currentLevel.levelNumber);
			if(currentReward==UIVideoRewardType.SUPPLIES)
			{
				meGameController.controller.pluginManager.analytics.setSupplyVideoAd(currentReward.ToString(),""+meGameController.playerDaya._supplies);
			}
			// Clearing the caller before refetching stops a second result event from granting the
			// reward twice.
			callingGameobject = null;
			fetchRewardedVideoAds ();
		}
	}
	
	void OnAdsFailedToPlay()
	{
		if (callingGameobject != null) {
			meGameController.playerDaya.Total_Failed_Ads++;
			meGameController.controller.pluginManager.analytics.setVideoAdFail(currentReward.ToString());
			callingGameobject.SendMessage (methodName, videoAdStatus.ADD_FAILED);
			VideoAdCallBack(videoAdStatus.ADD_FAILED);
			callingGameobject = null;
			fetchRewardedVideoAds ();
		}
	}
	
	public void Update ()
	{
		if (Input.GetKeyUp(KeyCode.Escape) && Heyzap.HeyzapAds.OnBackPressed()) {
			// If an ad is showing, we consume the back button press.
			return;
		}
	}
	
	public void showInterstitialAds()
	{
		// Only interstitials are skipped when isRemoveAdsPurchased is set; rewarded videos still
		// play.
		if(meGameController.playerDaya.isRemoveAdsPurchased)
			return;
		
		Heyzap.HZInterstitialAd.Show();
	}
	
	public void showRewardedVideoAds()
	{
		Heyzap.HZIncentivizedAd.Show();
	}
	
	void fetchRewardedVideoAds()
	{
		Heyzap.HZIncentivizedAd.Fetch ();
	}

		public void ShowRewardedAd(GameObject callingGameobject,string methodName,UIVideoRewardType reward)
		{
			meGameController.playerDaya.Total_Requested_Ads++;
			// This check runs before the caller is stored, so the earlier pending caller is kept.
			// The request is still counted in Total_Requested_Ads.
			if(!meGameController.controller.pluginManager.checkInternetAvailability())
			{
				callingGameobject.SendMessage(methodName,videoAdStatus.INTERNET_NOT_AVAILABEL);
				VideoAdCallBack(videoAdStatus.INTERNET_NOT_AVAILABEL);
				return;
			}
			currentReward = reward;
			meGameController.controller.pluginManager.analytics.setVideoAdRequested(reward.ToString());
			this.callingGameobject = callingGameobject;
				this.methodName = methodName;
			if (Heyzap.HZIncentivizedAd.IsAvailable())
			{
				showRewardedVideoAds();
				// Set when showing starts, not when the video completes.
				isVideoAdWatched = true;
			}
			else
			{
				videoAdStatus status = videoAdStatus.NONE;
				// Internet is checked again, so a drop between the two checks is reported as no
				// connection rather than no ad.
				if(meGameController.controller.pluginManager.checkInternetAvailability())
				{
					status = videoAdStatus.ADD_NOT_AVAILABEL;
				}else
				{
					status = videoAdStatus.INTERNET_NOT_AVAILABEL;
				}
				callingGameobject.SendMessage(methodName,status);
				VideoAdCallBack(status);
			}
		}

	/// <summary>
	/// Only four statuses produce a popup; ADD_FINISHED, HIDE and NONE show nothing.
	/// </summary>
	public void VideoAdCallBack(videoAdStatus status)
	{
		if (status == videoAdStatus.INTERNET_NOT_AVAILABEL) {
			UIRoot.root.popups.infopopup.ShowGeneralInfo("Network Connection Error!","There is no internet connection available.","OK",null,null).Show();
		}else if (status == videoAdStatus.ADD_FAILED) {
			UIRoot.root.popups.infopopup.ShowGeneralInfo("Video Failed!","Sorry! the video playback has failed, Please try again.","OK",null,null).Show();
		}else if (status == videoAdStatus.ADD_SKIPED) {
			UIRoot.root.popups.infopopup.ShowGeneralInfo("Video Skipped","Please watch the full video to get reward.","OK",null,null).Show();
		}
		else if (status == videoAdStatus.ADD_NOT_AVAILABEL) {
			UIRoot.root.popups.infopopup.ShowGeneralInfo("No Ads Available!","There are no ads available at this moment, please try again later","OK",null,null).Show();
		}
	}
	public bool IsAdAvailable()
	{
		// When offline this returns true; ShowRewardedAd then answers with INTERNET_NOT_AVAILABEL
		// and a popup.
		if(!meGameController.controller.pluginManager.checkInternetAvailability())
		{
			Debug.Log("Checking ad available True");
			return true;
		}
		Debug.Log("Checking ad available "+Heyzap.HZIncentivizedAd.IsAvailable());
			return Heyzap.HZIncentivizedAd.IsAvailable();
	}
	
}
