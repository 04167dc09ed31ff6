/*
 * Shows a yes/no warning in one of two layouts, with or without an icon, and remembers which
 * object and method name to notify when YES is pressed. Both SetWarningMessage overloads go
 * through SetCommonValues, which picks the layout, stores the callback, colours the buttons and
 * shows the pop-up with its "In" animation, so callers need no separate Show call. YES sends the
 * stored method by name and closes; close only restores normal time and play state, then closes.
 * Closing plays "Out" and calls Hide 0.4 seconds later so the animation can finish.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using meUI;
using UnityEngine.SceneManagement;

/// <summary>
/// This pop up will overlap over all the current popups
/// </summary>
public class UIPopupsWarning : meUI.UIMonoProperty
{
    public GameObject withIconBlock, withoutIconBlock;
    public Text txHeader, txMessagewithoutIcon, txMessagewithIcon, txIconMsg;
    public Button btnYes, btnNo;
    public Image Icon;

    private GameObject tempGameobject;
    private string methodName;
    public Sprite spGreen, spRed;

    /// <summary>
    /// Sets display messages and the actions per buttons
    /// </summary>
    /// <param name="header">Value for header message</param>
    /// <param name="message">Value for message with icon</param>
    /// <param name="icon">Value for selecting icon</param>
    /// <param name="iconMsg">Value for icon message</param>
    /// <param name="actionObj">Object that receives the message when YES option is selected</param>
    /// <param name="actionMethod">Method name sent when YES option is selected</param>
    public void SetWarningMessage(string header, string message, Sprite icon, string iconMsg, GameObject actionObj, string actionMethod, bool isYesPriority)
    {
        SetCommonValues(true, header, actionObj, actionMethod, isYesPriority);
        txMessagewithIcon.text = message;
        Icon.sprite = icon;
        txIconMsg.text = iconMsg;
    }

    /// <summary>
    /// Sets display messages and the actions per buttons
    /// </summary>
    /// <param name="header">Value for header message</param>
    /// <param name="message">Value for message without icon</param>
    /// <param name="actionObj">Object that receives the message when YES option is selected</param>
    /// <param name="actionMethod">Method name sent when YES option is selected</param>
    public void SetWarningMessage(string header, string message, GameObject actionObj, string actionMethod, bool isYesPriority)
    {
        SetCommonValues(false, header, actionObj, actionMethod, isYesPriority);
        txMessagewithoutIcon.text = message;
    }

    private void SetCommonValues(bool iswithIcon, string header, GameObject actionObj, string actionMethod, bool isYesPriority)
    {
        // Exactly one layout block is active, so the icon message and the plain message never show
        // together.
        withIconBlock.SetActive(iswithIcon);
        withoutIconBlock.SetActive(!iswithIcon);
        tempGameobject = actionObj;
        methodName = actionMethod;
        txHeader.text = header;

        // isYesPriority chooses which button is highlighted: true gives YES the green sprite and
        // NO the red one; false swaps them.
        if (isYesPriority)
        {
            btnYes.gameObject.GetComponent<Image>().sprite = spGreen;
            btnNo.gameObject.GetComponent<Image>().sprite = spRed;
        }
        else
        {
            btnYes.gameObject.GetComponent<Image>().sprite = spRed;
            btnNo.gameObject.GetComponent<Image>().sprite = spGreen;
        }

        Show();
        root.GetComponent<Animator>().SetTrigger("In");
    }

    /// <summary>
    /// Fires when close button is clicked
    /// </summary>
    public void OnCloseButton()
    {
        // Sets time scale back to 1 and moves a paused game to InGame before closing, so
        // dismissing the warning leaves the game running.
        Time.timeScale = 1;
        if (meGameController.controller.gameState == meGameController.GameState.Pause)
            meGameController.controller.gameState = meGameController.GameState.InGame;
        root.GetComponent<Animator>().SetTrigger("Out");
        Invoke("Hide", 0.4f);
    }

    /// <summary>
    /// Fires when Yes Button is clicked
    /// </summary>
    public void OnYesButton()
    {
        Debug.Log((tempGameobject != null ? tempGameobject.name : "null") + "  " + methodName);
        // With no target object the YES button only closes the pop-up; otherwise SendMessage calls
        // the stored method name on that object.
        if (tempGameobject != null)
        {
            tempGameobject.SendMessage(methodName);
        }
        root.GetComponent<Animator>().SetTrigger("Out");
        Invoke("Hide", 0.4f);
    }

    /// <summary>
    /// Method to Show popup with audio effect
    /// </summary>
    public new void Show()
    {
        // Declared with new, so the entry sound plays only when Show is called through a
        // UIPopupsWarning reference; a call through the base type runs base.Show without it.
        UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupIn);
        base.Show();
    }

    /// <summary>
    /// Method to hide popup with audio effect
    /// </summary>
    public new void Hide()
    {
        // Also declared with new, so the exit sound plays only when Hide is called through this
        // type.
        base.Hide();
        UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupOut);
    }
}
