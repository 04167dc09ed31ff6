/*
 * A splash screen that logs a screen event on start. After disableTime seconds it swaps its root
 * for the loading screen and logs another event. A separate loading object is toggled on request.
 */
using UnityEngine;

public class UISplash : MonoBehaviour {

	public GameObject root;
	public GameObject LoadiingScreen;
	public GameObject loadingObject;
	public float disableTime;
	
	void Start () {
		meGameController.controller.pluginManager.analytics.setScreenEvent(Screens.MAKEININDIA_Screen);
		Invoke("HideThis",disableTime);
	}

	void HideThis()
	{
		meGameController.controller.pluginManager.analytics.setScreenEvent(Screens.ProgressBar_Screen);
		LoadiingScreen.SetActive(true);
		root.SetActive(false);
	}

	public void ShowLoading()
	{
		loadingObject.SetActive(true);
	}

	public void Hideloading()
	{
		loadingObject.SetActive(false);
	}
}
