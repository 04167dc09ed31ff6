/*
 * Declares parameterless delegate types and static fields that act as game-wide event hooks,
 * subscribed with += and raised by calling the field.
 */
using UnityEngine;

public class Events  {

    public delegate void OnInGame();
    public delegate void OnUIMarketAppliaces();
    public delegate void OnGameOver();
    public delegate void OnGameForceQuit();
    public delegate void OnUpgradeDone();
    public delegate void OnLevelLoad();
    public delegate void OnLevelDataLoaded();
    public delegate void OnCustomerDisappear();
    public delegate void OnCustomerAppear();
    public delegate void OnLevelIntroHide();
    public delegate void OnLevelEndHide();
    public delegate void OnStoryComplete();


    /// <summary>
    /// These start null, so raising one with no subscribers throws NullReferenceException; check
    /// for null first.
    /// </summary>
    public static OnInGame onInGame;
    public static OnUIMarketAppliaces onUIMarketAppliaces;

    public static OnGameOver onGameOver;
    public static OnGameForceQuit onGameForceQuit;

    /// <summary>
    /// Starts with an empty handler, so it can be raised even when nobody has subscribed.
    /// </summary>
    public static OnUpgradeDone onUpgradeDone = delegate { };

    public static OnLevelLoad onLevelLoad;
    public static OnLevelDataLoaded onLevelDataLoaded;

    public static OnCustomerDisappear onCustomerDisappear;
    public static OnCustomerAppear onCustomerAppear;

    public static OnLevelIntroHide onLevelIntroHide;
    public static OnLevelEndHide onLevelEndHide;

    public static OnStoryComplete onStoryComplete;

}
