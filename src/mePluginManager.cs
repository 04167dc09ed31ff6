/*
 * Holds the game's plugin components and drives their lifecycle. Awake creates the notification
 * and gpsController objects and clears pending notifications; Start probes the internet every 10
 * seconds and saves to the cloud every 60 seconds. Pause and quit also trigger saves. Internet
 * status is cached in downloadedVypeData by polling a WWW request, and checkInternetAvailability
 * combines it with Unity's reachability. Sign-in, sign-out and cloud load calls are forwarded to
 * gpsController.
 */
using UnityEngine;
using Prime31;

public class mePluginManager : MonoBehaviour 
{

	public meAnalyticsManager analytics;
	public meAdsController interstitalAd;
	public me_LocalNotificationController notification;
	public meVideoAdcontroller videoAd;
	public meGpsController gpsController;
	public bool downloadedVypeData;
	WWW file;

	void Awake()
	{
		notification  = new me_LocalNotificationController ();
		notification.CancelNotifications ();
		gpsController = new meGpsController ();
	}

	public void SceneReloading()
	{
		// Shop prices are refreshed from the store 3 seconds later, with UpdateInappValue called
		// by name.
		Invoke ("UpdateInappValue", 3.0f);
	}
	void UpdateInappValue()
	{
		// Relies on meInAppController.instance having been set by that controller's Start.
		meInAppController.instance.getListOfProduct ();
	}
	void Start () 
	{
		gpsController.Start ();
		InvokeRepeating("CheckForInternetConnection", float.Epsilon, 10f);
		Invoke ("callLoginIfAleardyLogedIn", 2f);
		InvokeRepeating("saveDataToCloud", float.Epsilon,60f);
	}
	void callLoginIfAleardyLogedIn()
	{
		if (meGameController.playerDaya.isLogedInGPS) {
			gpsController.AuthenticateUserForGPS ();
		}
	}
	void OnApplicationQuit()
	{
		saveDataToCloud ();
	}
	void OnApplicationFocus(bool hasFocus)
	{
		if (hasFocus) {
			notification.CancelNotifications ();
		}
	}
	
	void OnApplicationPause(bool status)
	{
		// A true status means the app is going to the background, so reminders are scheduled;
		// regaining focus cancels them.
		if (status) {
			notification.setLocalNotifications();
		}
		saveDataToCloud ();
	}

	public void authonticateUserWithGPS()
	{
		if (checkInternetAvailability()) {
			if (gpsController.CheckUserLoggedIn()) {
				signOut ();
			} else {
				gpsController.AuthenticateUserForGPS ();
			}		
		} else{
			UIRoot.root.popups.infopopup.ShowGeneralInfo("Network Connection Error!","There is no internet connection available.","OK",null,null).Show();
		}
	}

	public void signOut()
	{
		if (checkInternetAvailability ()) {
			gpsController.signOut ();
		} else {
			UIRoot.root.popups.infopopup.ShowGeneralInfo("Network Connection Error!","There is no internet connection available","OK",null,null).Show();
		}
	}

	public void loadDataWhenGameStart()
	{
		if (gpsController.CheckUserLoggedIn ()) {
			gpsController.LoadCloudData();
		}
	}

	public void saveDataToCloud()
	{
		// fileID goes up on every call, even when the save is skipped for lack of connection or
		// sign-in.
		meGameController.playerDaya.fileID++;
		if (CheckForInternetConnection () && gpsController.CheckUserLoggedIn ()) {
			gpsController.SaveDataToCloud ();
		}
	}
	bool CheckForInternetConnection()
	{
		try
		{
			string url = "https://www.google.com";
			// The first call only starts the request and returns the old flag (false at first). A
			// result is read on a later call once isDone, then a new request replaces it, so the
			// flag lags by up to one 10-second interval.
			if (file == null)
			{
				file = new WWW(url);
			}
			else if (file.isDone)
			{
				if ((file.error == string.Empty) || file.error == null)
				{
					downloadedVypeData = true;   //CONNECTED TO INTERNET
				}
				else
				{
					downloadedVypeData = false; //CANNOT CONNECT TO INTERNET
				}
				file.Dispose();
				file = new WWW(url);
			}
		}
		catch
		{
			downloadedVypeData = false;
		}
		return downloadedVypeData;
	}
	
	public bool checkInternetAvailability()
	{
		// A reachable network alone isn't enough; the last probe must also have succeeded.
		if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
		{
			if(downloadedVypeData)
			{
				return true;
			}
		}
		return false;
	}

	public void loadCloudDataToLocal()
	{
		gpsController.loadCloudDataToLocal ();
	}
	public void loadLocalData()
	{
		gpsController.useLocalData ();
	}

	public void showTost(string msg)
	{
		EtceteraAndroid.showToast (msg, false);
	}
}
