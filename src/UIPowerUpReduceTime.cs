/*
 * Pop-up for reducing a power-up's preparation time. Closing plays the close sound and the "Out"
 * animation; Hide runs 0.4 seconds later and clears the stored power-up id. A finished video ad
 * closes the pop-up only once the remaining time has reached zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIPowerUpReduceTime : UIBaseProperty
{
    public Text powerUpName;
    public Image powerUPimage;
    public Text timeinSeconds;
    public Text ReducebyMins, deliverNowBy;

    public GameObject paidBlock, freeBlock;

    private int tempId;
    private TimeSpan timeLeft;
    private int DiamondsRequired;


    public void OnClose()
    {
        OnHide();
    }
    public void ShowReduceTimePopUp(int id)
    {


    }

    public override void Hide()
    {
        // Resets the stored id on every hide, so a reopened pop-up does not keep the previous
        // power-up.
        tempId = 0;
        base.Hide();
    }

    public void OnHide()
    {
        meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiPopupOut);
        root.GetComponent<Animator>().SetTrigger("Out");
        Invoke("Hide", 0.4f);
    }

    public void Update()
    {

    }

    private bool isTimerZero()
    {
        return timeLeft <= TimeSpan.Zero;
    }

    public void VideoAdCallBack(meVideoAdcontroller.videoAdStatus status)
    {

    }

    public string GetPowerUpbyID(int i)
    {
        return "NONE";
    }


    private void OnVideoAdsFinish()
    {
        if (isTimerZero())
        {
            OnClose();
        }
    }
    private void DisplayWarningMessage()
    {
    }

    public string ReturnStringfromTimeSpan(TimeSpan t)
    {
        // Shows the two largest units: 1 day 5 hours gives "01d05h", 2 hours 7 minutes gives
        // "02h07m", and 3 minutes 9 seconds gives "03m09s".
        if (t.Days > 0)
        {
            return string.Format("{0}d{1}h",t.Days.ToString("00"), t.Hours.ToString("00"));
        }
        else if(t.Hours>0)
        {
            return string.Format("{0}h{1}m", t.Hours.ToString("00"), t.Minutes.ToString("00"));
        }
        else
        {
            return string.Format("{0}m{1}s", t.Minutes.ToString("00"), t.Seconds.ToString("00"));
        }
    }

    public int GetDiamondCostforDeliverNow(int secondsleft)
    {
        return 0;
    }
}
