/*
 * Shows a supply or reward pop-up whose header and message are set by ShowInfo. Show plays an "In"
 * animation; both buttons play "Out" and call Hide 0.4 seconds later so the animation can finish.
 * The OK button sends the stored yes action to another object only when its label is not "OK". The
 * close button sends the stored no action, and turns off the shared back panel if this pop-up
 * turned it on. Both buttons read the same stored target objects and method names.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIPopupSupplyReward : meUI.UIMonoProperty
{
    public GameObject refPoint;
    public Text txHeader;
    public Text txMessage;
    public Text txokbtn;
    public Sprite spDimaond, spCoins, spSupply;
    public GameObject videoAdBlock;

    [System.Serializable]
    public class DailyBonusCount
    {
        public UIDailyBonusType type;
        public int count;
    }

    [System.Serializable]
    public class UIDailyBonusReward
    {
        public GameObject root;
        public Image icon;
        public Text txCount;
    }
    public DailyBonusCount[] bonus;
    public UIDailyBonusReward[] UIbonus;
    public GameObject dialogBlock, rewardBlock;

    public string dailyBonusMessage = "!O NOES! \r\n IT SEEMS LIKE YOU HAVE RUN OUT OF SUPPLY.\r \n YOU CAN BUY 1 SUPPLY USING 15 DIAMONDS OR START YOUR DAY WITH DAILY LUCKY WHEEL";
    public string rewardMessage = "!O NOES! \r\n IT SEEMS LIKE YOU HAVE RUN OUT OF SUPPLY.\r \n but you can buy 1 SUPPLY USING 15 DIAMONDS";

    private GameObject yesObj;
    private GameObject noObj;
    private string yesMethodName, noMethodName;

    public string GenerelHeader = "ARE YOU SURE ?";
    public string GenerelMsg = "YOU WILL RECEIVE YOUR REWARD NOW AND\r\nYOU WILL NEVER HAVE ANOTHER CHANCE TO REWARD \r\nTO TOMMORROW'S LUCKY WHEEL.";

    private bool isBackPanelOn;

    public override void Show()
    {
        base.Show();
        root.GetComponent<Animator>().SetTrigger("In");
    }

    public void ShowInfo(string header,string msg)
    {
        txHeader.text = header;
        txMessage.text = msg;
    }

    /// <summary>
    /// Maps each bonus type to its icon: SUPPLIES uses the supply sprite, and any value outside the
    /// three enum members gives null.
    /// </summary>
    private Sprite GetIconSprite(UIDailyBonusType currncy)
    {


        if (currncy == UIDailyBonusType.COINS)
            return spCoins;
        if (currncy == UIDailyBonusType.DIAMONDS)
            return spDimaond;
        if (currncy == UIDailyBonusType.SUPPLIES)
            return spSupply;

        return null;
    }

    public void OnCloseButton()
    {
        if (noObj != null && noMethodName != null)
            noObj.SendMessage(noMethodName);
        // isBackPanelOn records that this pop-up turned on the shared back panel, so the panel is
        // hidden and the flag cleared only once.
        if (isBackPanelOn)
        {
            isBackPanelOn = false;
            UIRoot.root.popups.backPanel.SetActive(false);
        }
        root.GetComponent<Animator>().SetTrigger("Out");
        Invoke("Hide", 0.4f);
        UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupOut);
    }

    public void OnOkButton()
    {
        // The button label works as the mode switch: with the label "OK" the pop-up only closes;
        // with any other label and a yes target set, the yes method is sent by name through
        // SendMessage before closing.
        if (txokbtn.text != "OK" && yesObj != null)
        {
            Debug.Log("On Watch Ads " + yesMethodName);
            yesObj.SendMessage(yesMethodName);
        }
        root.GetComponent<Animator>().SetTrigger("Out");
        Invoke("Hide", 0.4f);
        UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupOut);
    }
}
