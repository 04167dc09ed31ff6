/*
 * Reward enums: upgrade card categories, daily bonus kinds, video reward kinds and supplement
 * types. All are numbered implicitly from zero.
 */
using UnityEngine;

#region ENUMS
public enum UpgradeCardType
{
    FoodUpgrade,
    ApplianceUpgrade,
    DecorUpgrade
}

public enum UIDailyBonusType
{
    SUPPLIES,
    COINS,
    DIAMONDS
}

public enum UIVideoRewardType
{
    SUPPLIES,
    COINS,
    POWERUP,
    DOUBLE_REWARD,
    UPGRADE
}

public enum SupplementType
{
    Drink,
    Chatni,
    Sweets
}
#endregion
