/// <summary>
/// Store product identifiers with explicit values 0 to 12, covering coin packs, supplies, combos
/// and recommended coin offers.
/// </summary>
public enum products
{
    goldcoins_1 = 0,
    goldcoins_2 = 1,
    goldcoins_3 = 2,
    goldcoins_4 = 3,
    supplies_1 = 4,
    supplies_2 = 5,
    supplies_basket_upgrade = 6,
    supplies_unlimited = 7,
    combo_1 = 8,
    combo_Diwali_Starter = 9,
    recommended_coin_offer_1 = 10,
    recommended_coin_offer_2 = 11,
    recommended_coin_offer_3 = 12
}
