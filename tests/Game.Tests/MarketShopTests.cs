using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MarketShopTests
{
    [Fact]
    public void Probe()
    {
        OpenMarket(1000);
        Console.WriteLine("HEAD " + M.marketHeading.text + " root " + M.root.activeSelf);
        Console.WriteLine(GameScene.Screen());
    }

    static UIMarket M => UIRoot.root.market;

    // Scene content the written scene lacks: a GameObject under parent holding T (and an Image), fields filled as a scene would.
    static T Add<T>(Transform parent, string name) where T : Component
    {
        EngineLoop.Held = true;
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.AddComponent<Image>();
        T c = go.AddComponent<T>();
        EngineLoop.Fill(go);
        return c;
    }

    static T[] Cards<T>(GameObject panel, int n) where T : Component
    {
        T[] cards = new T[n];
        for (int i = 0; i < n; i++) cards[i] = Add<T>(panel.transform, panel.name + "Card" + i);
        return cards;
    }

    static MarketUpgrade Up(int cost, Enum_Market_Card_Detail detail) => new MarketUpgrade { icost = cost, CardType = detail };

    static DecorUpgrade Decor(int level, int cost) => new DecorUpgrade { levelAvailableOn = level, coinCost = cost };

    // A player with ten Northern levels won and the market tutorials done, the Northern kitchen loaded, the market's cards in place.
    static void OpenMarket(int coins, int recommendedLevel = 0)
    {
        Harness.BootToWorldMap();
        PlayerData.CuisineData info = meGameController.CuisineInfo;
        info.levels = new List<PlayerData.Level>();
        for (int l = 1; l <= 10; l++) info.levels.Add(new PlayerData.Level { levelNumber = l, levelStars = 1 });
        info.totalLevelPlayed = 10;
        info.listUiTutorialID = new List<int> { 2, 10, 3 };
        info.rawItemIds = new List<int> { 1, 2 };
        meGameController.playerDaya._coins = coins;

        M.NotifyImages = new Sprite[5];
        M.ApplianceNorthern = new[]
        {
            new MarketCard { id = 1, iActiveLvl = 1, stName = "Tandoor", upgrades = new[] { Up(0, Enum_Market_Card_Detail.UnlockAdditionalStaion), Up(300, Enum_Market_Card_Detail.SpeedUpCooking), Up(7000, Enum_Market_Card_Detail.BurnTime) } },
            new MarketCard { id = 3, iActiveLvl = 1, stName = "Fryer", upgrades = new[] { Up(0, Enum_Market_Card_Detail.UnlockAdditionalStaion) } },
        };
        M.AppliancesCards = Cards<UIUpgradeCard>(M.applianceMarket, 2);
        M.FoodCards = Cards<UIUpgradeCard>(M.foodMarket, 2);
        M.DecorCards = Cards<UIUpgradeCard>(M.decorMarket, 1);
        M.RecommendedCards = Cards<UIUpgradeCard>(M.recommendedMarket, 1);
        M.recommendedNorthernData = recommendedLevel == 0 ? new RecommendedMap[0]
            : new[] { new RecommendedMap { iLevelNum = 1, ID = 1, iSujectUpgradeLvl = recommendedLevel, type = UpgradeCardType.ApplianceUpgrade } };

        EngineLoop.Held = true;
        GameObject geo = new GameObject(DataConst.CusineGeometryName);
        meSectionGeomatry section = geo.AddComponent<meSectionGeomatry>();
        GameObject kitchen = new GameObject("Kitchen");
        kitchen.transform.SetParent(geo.transform, false);
        section.kitchenController = kitchen.AddComponent<meNorthernKitchenController>();
        section.kitchenController.decorUpgrades = new[]
        {
            new UIDecorUpgrades { DecorName = "Table", type = DataConst.enDecor.Table, upgrades = new[] { Decor(1, 0), Decor(1, 200), Decor(1, 5000) } },
        };
        EngineLoop.Fill(geo);
        Harness.Wait(2);
        UIRoot.root.levelSelect.OnMarket();
        Harness.Wait(1);
    }
}
