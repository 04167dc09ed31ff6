/*
 * Shared game enums: power-ups, upgrade sliders, cuisines, level objectives, story triggers and
 * market card details.
 */
using UnityEngine;

public enum EnumPowerUps
{
    /// <summary>
    /// None is the first member, so it is value 0 and the default of an unset EnumPowerUps field.
    /// </summary>
    None,
    Fast_Priya, //Speed up Rate
    Guranteed_Tip, //Guarantee Tip
    Cooking_Boost, //Cooking Eqp Pwr up
    Precooked_Meal,
    No_Burn, //Preventing food getting burned
    Double_Tip, //doubling the tips
    Head_Start //No Empty Tables and customer will be ready
};

public enum SliderNames
{
    CAPACITY, PROCESS_SPEED, COOK_SPEED, BURN_TIME, CHOPPING_SPEED, MIXING_SPEED, PRODUCTION_SPEED, PATIENCE_TIME, NULL
}

public enum EnumCusine
{
    /// <summary>
    /// Northen starts at 1 and the rest follow as 2, 3 and 4. No cuisine therefore equals 0, the
    /// default of an unset field.
    /// </summary>
    Northen = 1, Southern, Coastal, IndoChiense
};

public enum LevelObjective
{
    ServeAll,
    NoFoodBurned,
    NoAngryCustomer,
    NoTrashFood,
}

public enum PStoryType
{
    LevlComplete, CusineStart
}

public enum Enum_Market_Card_Detail
{
    UnlockAdditionalStaion,
    SpeedUpCooking,
    MoreCoinsOnServe,
    IncreaseCustomerPatience,
    BurnTime
}

/*
 * Reward enums: upgrade card categories, daily bonus kinds, video reward kinds and supplement
 * types. All are numbered implicitly from zero.
 */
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
