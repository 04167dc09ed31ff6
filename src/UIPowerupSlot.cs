/*
 * Moves one power-up slot through its states by toggling child objects. The states are empty with
 * the select-card dialog; cooking with timer, video-ad and deselect buttons; cooked with a ready
 * button; and selected for the next level. isCooking and isCooked track the state, and Update
 * refreshes the timer and diamond texts each frame only while cooking. A gem purchase or TimerDone
 * jumps straight to the cooked state, and the ready button records this slot's id on the game
 * controller.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIPowerupSlot : MonoBehaviour
{
    
    public int id;
    public Image imPowerUp;
    public Text txTimeLeft, txCostCurrency;
    public GameObject selectCardDialog;
    public GameObject readyButton;
    public GameObject Timer;
    public GameObject DeselectButton;
    public GameObject videoAdButton;
    public GameObject GemPurchaseButton;
    public GameObject PowerUpImage;
    public GameObject SelectedText;
    public bool isSelected;
    public bool isCooking;
    public bool isCooked = false;
    int timeInSeconds;

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    public void OnReadyButton()
    {
        Debug.Log("on ready Butn");
        // Stores this slot's id as the pre-selected power-up, then swaps the ready button for the
        // selected label.
        meGameController.controller.PowerUpPreSelected = id;
        readyButton.SetActive(false);
        SelectedText.SetActive(true);
        SelectPowerUp(true);

    }
    public void UnselectPowerUp()
    {
        // Acts only when isSelected is true, returning the slot to its cooked, ready-to-select
        // look.
        if (isSelected)
        {
            SelectPowerUp(false);
            readyButton.SetActive(true);
            SelectedText.SetActive(false);
        }
    }

    public void OnVideoAdButton()
    {

    }

    public void OnGemPurchase()
    {
        PreparePowerUp();
    }

    public void OnDeselectPowerUp()
    {
        // Reports the power-up as inactive, then resets every child object and both flags to the
        // empty state, leaving only the select-card dialog visible.
        ReportPowerUp(false);
        selectCardDialog.SetActive(true);
        readyButton.SetActive(false);
        Timer.SetActive(false);
        DeselectButton.SetActive(false);
        PowerUpImage.SetActive(false);
        videoAdButton.SetActive(false);
        GemPurchaseButton.SetActive(false);
        SelectedText.SetActive(false);

        SelectPowerUp(false);

        isCooking = false;
        isCooked = false;

    }

    public void OnEquipPowerUp()
    {
        selectCardDialog.SetActive(false);
        readyButton.SetActive(false);
        SelectedText.SetActive(false);
        PowerUpImage.SetActive(true);
        videoAdButton.SetActive(true);
        GemPurchaseButton.SetActive(false);
        DeselectButton.SetActive(true);
        Timer.SetActive(true);
        isCooking = true;
        StartTimer();
    }

    /// <summary>
    /// Sets the same layout and flag as OnEquipPowerUp but never calls StartTimer, so it restores
    /// the cooking look without starting the timer again.
    /// </summary>
    public void OnReEquipPowerUp()
    {
        selectCardDialog.SetActive(false);
        readyButton.SetActive(false);
        SelectedText.SetActive(false);
        PowerUpImage.SetActive(true);
        videoAdButton.SetActive(true);
        GemPurchaseButton.SetActive(false);
        DeselectButton.SetActive(true);
        Timer.SetActive(true);
        isCooking = true;
    }

    void StartTimer()
    {
    }

    private void TimerDone()
    {
        PreparePowerUp();
    }
    public void SetTimerText()
    {
    }

    void Update()
    {
        if (isCooking)
        {
            SetTimerText();
            SetDiamondText();
        }
    }

    void SetDiamondText()
    {
       
    }

    public int GetDiamondCostforDeliverNow(int secondsleft)
    {
        return 0;
    }

    public void PreparePowerUp()
    {
        // Marks the power-up active and shows the ready button; with isCooked true and isCooking
        // false, Update stops refreshing the timer text.
        ReportPowerUp(true);
        selectCardDialog.SetActive(false);
        readyButton.SetActive(true);
        SelectedText.SetActive(false);
        PowerUpImage.SetActive(true);
        videoAdButton.SetActive(false);
        GemPurchaseButton.SetActive(false);
        DeselectButton.SetActive(true);
        Timer.SetActive(false);
        isCooking = false;
        isCooked = true;

    }

    public void ReportPowerUp(bool activate)
    {
    }

    public void SelectPowerUp(bool select)
    {
    }

    public string ReturnStringfromTimeSpan(TimeSpan t)
    {
        // Uses the same two-unit formatting as the reduce-time pop-up, so 1 day 5 hours gives
        // "01d05h". A negative span fails both checks and falls through to the minutes-and-seconds
        // branch.
        if (t.Days > 0)
        {
            return string.Format("{0}d{1}h", t.Days.ToString("00"), t.Hours.ToString("00"));
        }
        else if (t.Hours > 0)
        {
            return string.Format("{0}h{1}m", t.Hours.ToString("00"), t.Minutes.ToString("00"));
        }
        else
        {
            return string.Format("{0}m{1}s", t.Minutes.ToString("00"), t.Seconds.ToString("00"));
        }
    }
}
