/*
 * Holds the world-map HUD widgets. SetValues writes coins and supplies and picks the supply icon
 * from the player's purchases. PlayAnimation plays feedback on a root object, and enableHudButns
 * switches the coin and supply buttons on or off.
 */
using UnityEngine;
using UnityEngine.UI;
using meUI;

[System.Serializable]
public class WorldMapHud : UIProperty
{
    public GameObject coinRoot;
    public GameObject supplyRoot;

    public GameObject coinRef;
    public GameObject coinImage;
    public GameObject supplyImage;

    public Text txCoins;    
    public Text txSupplies;

    public Text txTimeSupplyReplnish;

    public Button btnCoin;
    public Button btnSupply;

    public GameObject simpleSupplyIcon;
    public GameObject upgradedSupplyIcon;
    public GameObject unlimitedSupplyIcon;

    public void SetValues(int coins, int diamonds, int xp, int supplies, int xpLevel)
    {
        txCoins.text = "" + coins;
        // With unlimited life bought, the count is blanked and the supply button hidden; nothing
        // in this method shows the button again.
        if (meGameController.playerDaya.isUnlimitedLifePurchased)
        {
            txSupplies.text = "";
            btnSupply.gameObject.SetActive(false);
        }
        else
            txSupplies.text = "" + supplies;

        // Unlimited life is checked after the basket upgrade, so it wins when both are bought. If
        // neither is bought, the icons are left as they are.
        if (meGameController.playerDaya.isBaskedUpgradePurchased)
        {
            simpleSupplyIcon.SetActive(false);
            upgradedSupplyIcon.SetActive(true);
            unlimitedSupplyIcon.SetActive(false);
        }

        if (meGameController.playerDaya.isUnlimitedLifePurchased)
        {
            simpleSupplyIcon.SetActive(false);
            upgradedSupplyIcon.SetActive(false);
            unlimitedSupplyIcon.SetActive(true);
        }
    }

    public void PlayAnimation( GameObject tRoot)
    {
        // Plays only if tRoot has an Animator and the HUD root is active.
        if (tRoot.GetComponent<Animator>() && root.activeSelf)
        {
            tRoot.GetComponent<Animator>().SetTrigger("Play");
        }
    }

    public void enableHudButns(bool isactive)
    {
        btnCoin.interactable = isactive;
        btnSupply.interactable = isactive;
    }
}
