/*
 * Fills a power-up pop-up either as plain info or as an offer to try an unlocked power-up, and
 * remembers which mode was set so the main button knows what to do. SetPowerUpData sets the texts,
 * the icon and currentType. OnGoToPowerUp always closes the pop-up; in offer mode it also requests
 * a video ad from the pre-level selection screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPowerUpInfo : UIBaseProperty
{
    public Text txHeader;
    public Text txMessage;
    public Text txPowerUpName, ButnMsg;
    public Text txPowerUpType, txPowerUpAdvantages;
    public Button btnGoToPowerUp;
    public Image powerUpBackGround;
    public Image powerUpIcon;
    /// <summary>
    /// currentType keeps the last mode passed to SetPowerUpData. Until that call it holds the enum
    /// default, Unlocked, so the main button would request a video ad.
    /// </summary>
    public popUpType currentType;

    /// <summary>
    /// Types of popups in this class enums
    /// </summary>
    public enum popUpType
    {
        Unlocked, Info
    }

    /// <summary>
    /// Overriden Show Method to show popup with In state
    /// </summary>
    public override void Show()
    {
        base.Show();
        root.GetComponent<Animator>().SetTrigger("In");
    }

    /// <summary>
    /// Method to Set the values for powerup information popup
    /// </summary>
    /// <param name="type">Set the value for type of popup</param>
    /// <param name="name">Set the string value for name of the powerup</param>
    /// <param name="cardType">Set the string value for type of the powerup</param>
    /// <param name="advantages">Set the string value for associated adavntages of the powerup</param>
    /// <param name="icon">Set the sprite for icon of the powerup</param>
    public void SetPowerUpData(popUpType type, string name, string cardType, string advantages, Sprite icon)
    {
        // Info mode shows an "OK" button and an empty message; any other type gets the "GET"
        // try-offer texts.
        if (type == popUpType.Info)
        {
            txHeader.text = "POWERUP INFO";
            txMessage.text = string.Empty;
            ButnMsg.text = "OK";
            currentType = type;
        }
        else
        {
            txHeader.text = "TRY POWERUP";
            txMessage.text = "WANT TO TRY WITH THIS POWERUP?";
            ButnMsg.text = "GET";
            currentType = type;
        }

        txPowerUpName.text = name;
        txPowerUpType.text = cardType;
        txPowerUpAdvantages.text = advantages;
        powerUpIcon.sprite = icon;
    }

    /// <summary>
    /// Trigger method for pwoer up based on popup type
    /// </summary>
    public void OnGoToPowerUp()
    {
        if (currentType == popUpType.Info)
        {
            OnCloseButton();
        }
        else
        {
            OnCloseButton();
            UIRoot.root.preLevelSelect.OnVideoAdRequested();
        }
    }

    /// <summary>
    /// Trigger method for close button
    /// </summary>
    public void OnCloseButton()
    {
        // Plays the close sound, starts the "Out" animation and calls Hide 0.4 seconds later so
        // the animation can finish.
        meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiPopupOut);
        root.GetComponent<Animator>().SetTrigger("Out");
        Invoke("Hide", 0.4f);
    }
}
