/*
 * Station base for appliances typed by the enSouhernAppliance enum, whose value becomes processID.
 * While enabled it subscribes to game over, force quit, in-game and tutorial-start events. The
 * first two discard station food and reset item, busy and done state. The last two load process
 * time, burning time and capacity from the player's upgrade level and hand them, with isActivated,
 * to SetInitValues. The tutorial path then cuts process time to 1 and burning time to 7, or to 1
 * while the trash tutorial runs.
 */
using UnityEngine;

public class meStationPlusControl : meStationBase
{
    public DataConst.enSouhernAppliance type;
    public bool isActivated = false;
    public Upgrades defaultValue;
    public Upgrades[] upgrades;
    public int iActiveLvl = 0;
    public virtual void Start()
    {
        base.Start ();
        // SetCurrentUpgrade keys the upgrade lookup by processID, which is assigned only here.
        processID = (int)type;
        progress = GetComponentInChildren<UIKitchenItemProgress>();
        sudioInGame = meAudioController.Instance.getAudioData(gameObject.name);
    }

    void OnDisable()
    {
        Events.onGameOver -= OnGameOver;
        Events.onInGame -= SetValuestoStations;
        meTutorialHandler.onTutorialStart -= OnTutorialStart;
        Events.onGameForceQuit -= OnGameForceQuit;
    }

    void OnEnable()
    {
        Events.onGameOver += OnGameOver;
        Events.onInGame += SetValuestoStations;
        meTutorialHandler.onTutorialStart += OnTutorialStart;
        Events.onGameForceQuit += OnGameForceQuit;
    }
    /// <summary>
    /// Same reset as the game-over handler, but virtual so subclasses can extend force-quit
    /// handling.
    /// </summary>
    public virtual void OnGameForceQuit()
    {
        DestroyStationFood();

        itemOnStation = false;
        item = null;
        multipleItems = null;
        isMultipleItemOnStation = false;
        if (progress != null)
        {
            progress.StopProgressBar();
        }
        isBusy = false;
        isDone = false;
    }
    void OnGameOver()
    {
        DestroyStationFood();

        itemOnStation = false;
        item = null;
        multipleItems = null;
        isMultipleItemOnStation = false;
        if (progress != null)
        {
            progress.StopProgressBar();
        }
        isBusy = false;
        isDone = false;
    }
    public virtual void SetValuestoStations()
    {

        SetCurrentUpgrade();
    }

    public virtual void OnTutorialStart()
    {

        SetCurrentUpgrade();
        // Applied after SetCurrentUpgrade so the tutorial values replace the upgraded ones.
        defaultValue.processTime = 1;

        if(!meGameController.controller.isTrashTutorialRunning())
            defaultValue.burningTime = 7;
        else
            defaultValue.burningTime = 1;
    }

    public void Activate()
    {
        isActivated = true;
    }
    public void SetCurrentUpgrade()
    {
      
        // upgradeLevel indexes upgrades directly, so it must lie in 0..upgrades.Length-1.
        PlayerData.ItemUpgrades upgrade = meGameController.controller.GetApplianceUpgrade(processID, upgrades.Length - 1);
        int iLevel = upgrade.upgradeLevel;
        bool isMaxed = (iLevel == upgrades.Length - 1);
        defaultValue.processTime = upgrades[iLevel].processTime;
        defaultValue.burningTime = upgrades[iLevel].burningTime;
        defaultValue.capacity = upgrades[iLevel].capacity;
        DisableifnotAvailforLevel();
    }
    public void DisableifnotAvailforLevel()
    {
        // Capacity is not zeroed here; the activation flag and the upgraded values go together to
        // SetInitValues.
        SetInitValues(isActivated, defaultValue);        
    }
}
