/*
 * Configures a chopping station from the player's saved appliance upgrade and then turns its
 * chopper and storage pots on or off to match. SetValuestoStations and OnTutorialStart both call
 * SetCurrentUpgrade first and GetCurrentChilds second. SetCurrentUpgrade copies process time and
 * capacity from the upgrade level and zeroes capacity unless Activate ran first. GetCurrentChilds
 * then reads that capacity to decide which of the kitchen controller's storage pots are usable.
 */
using UnityEngine;

public class meChoppingStation : meMiddleBase
{
    public bool isActivated = false;

    public void Activate()
    {
        isActivated = true;
    }
    public override void SetValuestoStations()
    {

        SetCurrentUpgrade();
        GetCurrentChilds();
    }

    public override void OnTutorialStart()
    {

        SetCurrentUpgrade();
        // The tutorial values come after SetCurrentUpgrade so they are not overwritten, and before
        // GetCurrentChilds, which reads only capacity.
        defaultValue.processTime = 1;
        defaultValue.burningTime = 1;

        GetCurrentChilds();
    }
    public void SetCurrentUpgrade()
    {
        
        // The second argument is the highest index into upgrades, and upgradeLevel is then used
        // directly as that index, so it must lie in 0..upgrades.Length-1.
        PlayerData.ItemUpgrades upgrade = meGameController.controller.GetApplianceUpgrade(processID, upgrades.Length - 1);
        int iLevel = upgrade.upgradeLevel;
        defaultValue.processTime = upgrades[iLevel].processTime;
        defaultValue.capacity = upgrades[iLevel].capacity;
        DisableifnotAvailforLevel();
    }
    public void DisableifnotAvailforLevel()
    {
        if (!isActivated)
        {
            defaultValue.capacity = 0;
            GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            GetComponent<BoxCollider>().enabled = true;
        }
    }
    public void GetCurrentChilds()
    {
        int i = 0;
        // The cast assumes the active kitchen controller is a meNorthernKitchenController; any
        // other type throws InvalidCastException.
        meNorthernKitchenController nController = (meNorthernKitchenController)meSectionGeomatry.geomatry.kitchenController;
        if (defaultValue.capacity == 0)
        {
            GetComponent<meChopper>().SetInitValues(false);
        }
        else
        {
            GetComponent<meChopper>().SetInitValues(true);
            // i runs in step with j, so pots below capacity are enabled; with capacity 2 and 4
            // pots, pots 0 and 1 unlock and 2 and 3 lock.
            for (int j = 0; j < nController.choppingStoragePot.Length; j++)
            {
                if (i < defaultValue.capacity)
                {
                    nController.choppingStoragePot[i].GetComponent<meChoppedContainer>().SetInitValues(true);
                }
                else
                {
                    nController.choppingStoragePot[i].GetComponent<meChoppedContainer>().SetInitValues(false);
                }
                i++;
            }
        }
    }
}
