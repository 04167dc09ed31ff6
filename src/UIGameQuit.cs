/*
 * Confirm-to-quit popup. Show plays the pop-in sound and the In animation over the background.
 * OnClose animates out and returns to the world map after 0.4 s. OnQuitGame logs the choice, hides
 * the world HUD and daily challenge, saves, and kills the process 0.6 s later.
 */
using UnityEngine;
using meUI;

public class UIGameQuit : MonoBehaviour
{
    [SerializeField]
    public GameObject root;

    public void Show()
    {
        root.SetActive(true);
        UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupIn, false);
        UIRoot.root.backGround.SetActive(true);
        root.GetComponent<Animator>().SetTrigger("In");        
    }

    public void Hide()
    {
        root.SetActive(false);
        UIRoot.root.worldMap.Show();
    }


    public void OnClose()
    {
        UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupOut, false);
        root.GetComponent<Animator>().SetTrigger("Out");
        Invoke("Hide", 0.4f);
    }

    public void OnQuitGame()
    {
        meGameController.controller.pluginManager.analytics.setScreenEvent(Screens.Exit_Popup_Yes);

        UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupOut, false);
        UIRoot.root.hud.worldHud.Hide();
        UIRoot.root.dailyChallange.Hide();
        root.GetComponent<Animator>().SetTrigger("Out");

        // All saving happens here, before QuitGame kills the process, since killing the process
        // ends the app with no later chance to save.
        meGameController.controller.FinishDataSaving();
        meGameController.controller.SaveSupplyTime();
        meGameController.controller.Save();
        Invoke( "QuitGame", 0.6f);
    }

    public void QuitGame()
    {
        System.Diagnostics.Process.GetCurrentProcess().Kill();
    }
    
}
