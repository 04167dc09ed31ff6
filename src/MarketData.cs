/*
 * Serializable records meant for editing in the Unity Inspector: appliance upgrade entries,
 * recommended map entries, and market cards that each carry an array of upgrade steps with a cost
 * and a video-ad flag.
 */
using System;
using UnityEngine;

[Serializable]
public class ApplianceUpgrades
{
    public string name;
    public Sprite processImg;
    public GameObject processObject;
    public int pid;
}

[Serializable]
public class RecommendedMap
{
    public int iLevelNum;
    public string SubjectName;
    public int iSujectUpgradeLvl;
    public int ID;
    /// <summary>
    /// Still serialized as a public field, but hidden from the Inspector.
    /// </summary>
    [HideInInspector]
    public int idIndex;
    public UpgradeCardType type;
}

[Serializable]
public class MarketCard
{
    public int id;
    public int iActiveLvl;
    public string stName;
    public Sprite spImage;
    public MarketUpgrade[] upgrades;
}

[Serializable]
public class MarketUpgrade
{
    public string stDetails;
    public int icost;
    public bool isVidAdUpgrade;
    public Enum_Market_Card_Detail CardType;
}
