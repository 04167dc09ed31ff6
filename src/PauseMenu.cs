/*
 * Pause popup that disables quit while the tutorial blocks start buttons, sets the HUD pause-timer
 * flag and shows the shared back panel on Show, and reverses both flags on Hide.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using meUI;

[Serializable]
public class PauseMenu : meUI.UIProperty
{
    public override void Show()

    {
		UIRoot.root.popups.pausemenu.quitButton.interactable = !UIRoot.root.tutorial.isDisableStartButtons();

        UIRoot.root.hud.ingameHud.bpauseTimer = true;
        UIRoot.root.popups.backPanel.SetActive(true);
        base.Show();
    }
    public override void Hide()
    {
        UIRoot.root.hud.ingameHud.bpauseTimer = false;
        UIRoot.root.popups.backPanel.SetActive(false);

        base.Hide();
    }
}
