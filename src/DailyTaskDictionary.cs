/*
 * Declares a set of daily task kinds, exposes one of them as an inspector field, and keeps a
 * static reference to the instance that last ran Awake.
 */
using UnityEngine;

public class DailyTaskDictionary : MonoBehaviour
{
    public enum DailyTask
    {
        /// <summary>
        /// Members take implicit values from 0 in declaration order, so inserting or reordering
        /// them changes what a saved dailyTask value maps to.
        /// </summary>
        customerServed,
        dishesServed,
        drinkServed,
        earnStar,
        threeStar,
        trashItem,

        burnItem,
        fastPriya,
        searveGuranteedTip,
        serveWithCookingBoost,

        premiumItem,
        headStartPowerup,
        doubleTipPowerUp,
        upgardingItem,
        levelWithoutTrash,

        levelWithoutBurn,
        playSouthern,
        playCoastal,
        playIndo_chinese,
        serveDadi,

        serveAunty,
        serverFYC,
        serveRahul,
        serveSardar,
        serveAnna,

        serveMarry,
        chineseLady,
        useWarmingStation,
        useAllTandoorStation,
        useAllKadhaiStation,

        useAllTawaStation,
        useWokStation
    }

    public DailyTask dailyTask;

    public static DailyTaskDictionary dailyTaskDictionary;
    void Awake()
    {
       
        dailyTaskDictionary = this;
    }



}
