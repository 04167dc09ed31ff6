/*
 * Switches a root panel between a result view and a level-selection view. On play or restart it
 * turns the minutes and seconds settings into totalTimeInSec and starts the HUD timer. Play also
 * hides the world HUD and daily challenge and shows the in-game HUD.
 */
using UnityEngine;
using meUI;



public class UIResult : MonoBehaviour
{

    public GameObject root;      // reference to the root GameObject for disable and enable stuff
    public LevelSelection levelselection;
    public ResultScreen resultscreen;
    public int totalTimeInSec;
    public int MinTimer;
    public int SecTimer;
    public enum window
    {
        RESULTSCREEN,
        LEVELSELECTION

    }



    public void onPlayButoonPressed()
    {
        Hide();
        UIRoot.root.popups.backPanel.SetActive(false);
        UIRoot.root.hud.worldHud.Hide();
        UIRoot.root.dailyChallange.Hide();
        // For example, MinTimer 2 and SecTimer 30 give 150 seconds.
        totalTimeInSec = (MinTimer * 60) + SecTimer;
        UIRoot.root.hud.ingameHud.Show();
        UIRoot.root.hud.startTimer(MinTimer, SecTimer);
    }

    public void onStoreButtonPressed()
    {
        Hide();
    }

    public void onBackButtonPressed()
    {
        Hide();
    }

    public void onNextLevelButtonPressed()
    {
        Hide();
    }

    public void onRestartButtonPressed()
    {
        Hide();
        totalTimeInSec = (MinTimer * 60) + SecTimer;
        UIRoot.root.hud.startTimer(MinTimer, SecTimer);
    }

    /// <summary>
    /// Turns the root on, then shows the requested view and hides the other one.
    /// </summary>
    public void show(window screen)
    {
        root.SetActive(true);
        if (screen == window.RESULTSCREEN)
        {
            levelselection.Hide();
            resultscreen.Show();
        }
        else
        {
            resultscreen.Hide();
            levelselection.Show();
        }

    }
    public void Hide()
    {
        root.SetActive(false);
    }
}

#region UIProperty
/// <summary>
/// Empty UIProperty subclasses that give each view its own serializable type.
/// </summary>
[System.Serializable]
public class LevelSelection : UIProperty
{
}

[System.Serializable]
public class ResultScreen : UIProperty
{
}
#endregion
