/*
 * Drives the market, shop, purchases and rewarded videos of a booted game through the same
 * handlers their buttons call, then checks the saved player data, HUD texts and popups. Each test
 * starts from a fresh boot by ToWorldMap or OpenMarket, which stage a new player, popup content
 * and market cards in the scene before the level select's market button. Store purchases are
 * simulated by handing a product id straight to ProcessPurchase, and ad results by calling the
 * incentivized display listener, so the order asserted is press, then payment or video result,
 * then reward. Harness.Wait advances game time so timers, animations and delayed closes settle
 * between steps.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Heyzap;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// Market, shop, purchases and rewarded videos, driven through the handlers their buttons call.
public class MarketShopTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, so putting
    /// reachability back to offline here keeps one test's Online() from reaching the next.
    /// </summary>
    public void Dispose() => Application.internetReachability = NetworkReachability.NotReachable;

    [Fact]
    public void MarketOpensOnItsTabsWithTheCardsTexts()
    {
        // 100 coins: Table (200) and Paneer (150) show white costs, while Tandoor (300) shows red,
        // as asserted below.
        OpenMarket(100);
        Assert.True(M.root.activeSelf);
        Assert.Equal("UPGRADES", M.marketHeading.text);
        Assert.True(M.recommendedMarket.activeSelf);
        Card(M.RecommendedCards[0], "Table", "0/2", "Increase all customers' patience", "200");
        Assert.Equal(Color.white, M.RecommendedCards[0].txCoinCost.color);

        M.OnFoodMarketButn();
        Assert.Equal("FOOD", M.marketHeading.text);
        Assert.True(M.foodMarket.activeSelf);
        Assert.False(M.recommendedMarket.activeSelf);
        Card(M.FoodCards[0], "Paneer", "0/3", "More coins on serving", "150");
        Assert.Equal(Color.white, M.FoodCards[0].txCoinCost.color);

        M.OnApplianceMarketButn();
        Assert.Equal("APPLIANCE", M.marketHeading.text);
        Assert.True(M.applianceMarket.activeSelf);
        Assert.False(M.foodMarket.activeSelf);
        Card(M.AppliancesCards[0], "Tandoor", "0/2", "Increase process speed", "300");
        Assert.Equal(Color.red, M.AppliancesCards[0].txCoinCost.color);
        // The Fryer card has only its zero-cost base upgrade in OpenMarket, so it has nothing left
        // to buy and shows the full-upgrade state.
        Assert.True(M.AppliancesCards[1].objFullUpgraded.activeSelf);
        Assert.Equal("Fully Upgraded!", M.AppliancesCards[1].objFullUpgraded.GetComponentInChildren<Text>().text);
        Assert.False(M.AppliancesCards[1].objNoFullUpgraded.activeSelf);
        Assert.True(M.foodbutn.interactable);
        Assert.False(M.decorbutn.interactable);

        M.OnClose();
        // The close is not immediate; a second of game time passes before the root is checked as
        // inactive.
        Harness.Wait(1);
        Assert.False(M.root.activeSelf);
    }

    [Fact]
    public void UpgradesWithCoinsRaiseTheSavedLevelAndTakeTheCoins()
    {
        OpenMarket(1000);
        M.OnFoodMarketButn();
        M.FoodCards[0].OnUpgradeButton();
        Harness.Wait(1.5f);
        M.OnApplianceMarketButn();
        M.AppliancesCards[0].OnUpgradeButton();
        Harness.Wait(1.5f);
        M.OnRecommendedMarketButn();
        M.RecommendedCards[0].OnUpgradeButton();
        Harness.Wait(1.5f);

        // 1000 minus Paneer 150, Tandoor 300 and Table 200 leaves 350, which the world HUD coin
        // text must also show.
        Assert.Equal(1000 - 150 - 300 - 200, meGameController.playerDaya._coins);
        Assert.Equal("350", UIRoot.root.hud.worldHud.txCoins.text);
        Assert.Equal(1, meGameController.controller.GetItemUpgrade(1).upgradeLevel);
        Assert.Equal(1, meGameController.controller.GetApplianceUpgrade(1).upgradeLevel);
        Assert.Equal(1, meGameController.controller.GetDecorUpgrade((int)DataConst.enDecor.Table).upgradeLevel);
        Card(M.FoodCards[0], "Paneer", "1/3", "More coins on serving", "400");
        // Tandoor's next entry in OpenMarket costs 7000 and is a BurnTime upgrade, hence the new
        // detail text and cost.
        Card(M.AppliancesCards[0], "Tandoor", "1/2", "Delay food burning", "7000");
        Assert.True(M.closeBtn.interactable);

        // Saving and relaunching proves the coins and the first cuisine item's level survive a
        // restart.
        meGameController.controller.Save();
        Harness.Launch();
        Assert.Equal(350, meGameController.playerDaya._coins);
        Assert.Equal(1, meGameController.CuisineInfo.itemsUpgrade[0].upgradeLevel);
    }

    [Fact]
    public void ShortOfCoinsTheUpgradeWarnsAndSendsToTheShop()
    {
        OpenMarket(10);
        M.OnFoodMarketButn();
        M.FoodCards[0].OnUpgradeButton();
        // 10 coins against Paneer's 150 is 140 short, more than the video coin limit of 100 set in
        // AddPopupContent, so the popup sends to the shop instead of offering an ad.
        Popup("Insufficient!", "you need 140 more coins!");
        Assert.Equal("GO TO SHOP", Info.txokbtn.text);
        Assert.Equal(10, meGameController.playerDaya._coins);
        Assert.Equal(0, meGameController.controller.GetItemUpgrade(1).upgradeLevel);

        Info.OnOkButton();
        Assert.True(Shop.root.activeSelf);
        Assert.True(Shop.coinShopPanel.activeSelf);
    }

    [Fact]
    public void ClaimOnASpecialRewardAfterAShopPromptDoesNotOpenTheShop()
    {
        OpenMarket(10);
        M.OnFoodMarketButn();
        M.FoodCards[0].OnUpgradeButton();
        // The shop prompt is closed first, so the later OK on a special reward popup must not
        // reuse it and open the shop.
        Info.OnCloseButton();
        Harness.Wait(1);
        Info.ShowSpecialRewardPopUp(UIDailyBonusType.SUPPLIES, 50, "GIFT", "A gift of supplies").Show();
        Info.OnOkButton();
        Harness.Wait(1);
        Assert.False(Shop.root.activeSelf);
    }

    [Fact]
    public void AFoodCardSavedPastItsLastUpgradeShowsItFullyUpgraded()
    {
        OpenMarket(1000);
        // Level 4 is past Paneer's three upgrades; rebuilding the market must show 3/3 and store
        // the level back as 3.
        meGameController.controller.GetItemUpgrade(1).upgradeLevel = 4;
        M.SetCuisineMarket();
        M.OnFoodMarketButn();
        Assert.Equal("3/3", M.FoodCards[0].txUpgradeStatus.text);
        Assert.True(M.FoodCards[0].objFullUpgraded.activeSelf);
        Assert.Equal(3, meGameController.controller.GetItemUpgrade(1).upgradeLevel);
    }

    [Fact]
    public void ShortfallWithinTheAdLimitOffersAVideoWhoseEndPaysTheShortfallAndUpgrades()
    {
        OpenMarket(100);
        M.OnFoodMarketButn();
        UIUpgradeCard paneer = M.FoodCards[0];
        Assert.True(paneer.watchAdbutton.activeSelf);
        paneer.OnUpgradeButton();
        // 100 coins against 150 is 50 short, within the 100 limit, so the popup offers a video
        // instead of the shop.
        Popup("Insufficient!", "You're short of 50 coins, Watch Ads to upgrade!");
        Assert.Equal("WATCH AD", Info.txokbtn.text);
        Assert.True(Info.watchAdButton.activeSelf);

        Info.OnOkButton();
        Harness.Wait(1);
        // Offline, the video request ends in the network error popup and the upgrade level stays
        // 0.
        Popup("Network Connection Error!", "There is no internet connection available.");
        Assert.Equal(0, meGameController.controller.GetItemUpgrade(1).upgradeLevel);

        paneer.OnUpgradeButton();
        Info.OnOkButton();
        // Going online after OK lets the ad request proceed; the no-ads popup appears, and the
        // finished video then pays the 50 shortfall and spends all 100 coins on the upgrade.
        Online();
        Harness.Wait(1);
        Popup("No Ads Available!");
        FinishVideo();
        Assert.Equal(1, meGameController.controller.GetItemUpgrade(1).upgradeLevel);
        Assert.Equal(0, meGameController.playerDaya._coins);
        Assert.True(paneer.IsInsufficentCoinsAddedViaVideos);
    }

    [Fact]
    public void VideoCardUpgradesForAFinishedVideoWithoutCoins()
    {
        OpenMarket(1000);
        M.OnFoodMarketButn();
        UIUpgradeCard chicken = M.FoodCards[1];
        Assert.Equal("Chicken", chicken.txName.text);
        // Chicken's first upgrade is shown as a video button, not a coin purchase.
        Assert.True(chicken.objVidAdBtn.activeSelf);
        Assert.False(chicken.objCoinPurchase.activeSelf);

        chicken.OnUpgradeButton();
        Popup("Network Connection Error!");
        Online();
        chicken.OnUpgradeButton();
        // Online, the same button asks for an ad; the upgrade waits for the video result, so the
        // level is still 0.
        Popup("No Ads Available!", "There are no ads available at this moment, please try again later");
        Assert.Equal(0, meGameController.controller.GetItemUpgrade(2).upgradeLevel);

        FinishVideo();
        Harness.Wait(1.5f);
        Assert.Equal(1, meGameController.controller.GetItemUpgrade(2).upgradeLevel);
        // The video upgrade takes no coins; the card then moves to a coin purchase costing 400 for
        // its next level.
        Assert.Equal(1000, meGameController.playerDaya._coins);
        Assert.Equal(1, meGameController.CuisineInfo.adsWatchedForUpgrades);
        Assert.Equal("1/3", chicken.txUpgradeStatus.text);
        Assert.True(chicken.objCoinPurchase.activeSelf);
        Assert.Equal("400", chicken.txCoinCost.text);
    }

    [Fact]
    public void WeeklyCoinOfferShowsOnClosingTheMarketAndItsPackPaysOnlyWhenPaid()
    {
        // A table cost of 7000 with 1000 coins leaves the recommended upgrade 6000 short when the
        // market closes.
        OpenMarket(1000, 7000);
        UIPopupCoinOffer offer = UIRoot.root.coinOffer;
        M.OnClose();
        Assert.True(offer.root.activeSelf);
        Assert.True(offer.coinOfferCards[0].gameObject.activeSelf);
        Assert.False(offer.coinOfferCards[1].gameObject.activeSelf);
        Assert.Equal("+ 8000", offer.coinOfferCards[0].description.text);
        // Store prices stay "NA" here because the device is offline.
        Assert.Equal("NA", offer.coinOfferCards[0].txCostDiscounted.text);
        // Closing the market shows the offer over it instead of closing the market.
        Assert.True(M.root.activeSelf);
        // The current week is stored, which stops the same offer tier from showing again this
        // week.
        Assert.Equal(Week(), meGameController.playerDaya.WeekNo_CoinOffer_1);

        offer.PurchaseOffer();
        // Starting the purchase pays nothing; only the processed purchase below adds the 8000.
        Assert.Equal(1000, meGameController.playerDaya._coins);
        Paid("recommended_coin_offer_1");
        Assert.Equal(9000, meGameController.playerDaya._coins);
        Popup("PURCHASE SUCCESSFUL", "Congratulations! You have sucessfully purchased 8000 Coins");
        Harness.Wait(1);
        Assert.False(offer.root.activeSelf);
        Assert.True(M.root.activeSelf);

        // With the offer already shown this week, closing again just closes the market.
        meGameController.playerDaya._coins = 1000;
        M.OnClose();
        Harness.Wait(1);
        Assert.False(offer.root.activeSelf);
        Assert.False(M.root.activeSelf);
    }

    [Fact]
    public void CoinOfferTierFollowsTheShortfallAndNeedsTheFestivalUpdate()
    {
        // A table cost of 30000 makes the shortfall equal to 30000 minus the coins set in each
        // call.
        OpenMarket(0, 30000);
        UIPopupCoinOffer offer = UIRoot.root.coinOffer;
        int Offered(int coins)
        {
            // Reopens the market through the level select when an earlier call closed it.
            if (!M.root.activeSelf) { UIRoot.root.levelSelect.OnMarket(); Harness.Wait(1); }
            meGameController.playerDaya._coins = coins;
            M.OnClose();
            // The predicate also checks the popup root, so a card left active from an earlier
            // showing counts only if the popup is open now; -1 means no offer.
            int shown = Array.FindIndex(offer.coinOfferCards, c => offer.root.activeSelf && c.gameObject.activeSelf);
            // CloseOnlyOfferPopup closes just the offer, so the next call reopens the market
            // first.
            if (shown >= 0) offer.CloseOnlyOfferPopup();
            Harness.Wait(1);
            return shown;
        }
        // Shortfalls: 5000 gives no offer, 7000 the first tier, 15000 the second, 30000 the third.
        Assert.Equal(-1, Offered(25000));
        Assert.Equal(0, Offered(23000));
        Assert.Equal(1, Offered(15000));
        Assert.Equal(2, Offered(0));
        // The third tier has just been shown this week, so a second 30000 shortfall gets nothing.
        Assert.Equal(-1, Offered(0));
        // Setting the stored week one back lets the third tier show again.
        meGameController.playerDaya.WeekNo_CoinOffer_3 = Week() - 1;
        Assert.Equal(2, Offered(0));
        meGameController.playerDaya.WeekNo_CoinOffer_3 = Week() - 1;
        // With the festival update flag off, the same rewound week gets no offer.
        UIRoot.root.comboShop.isDiwaliUpdate = false;
        Assert.Equal(-1, Offered(0));
    }

    [Fact]
    public void ShopShowsPacksWithStorePricesAndTheSupplyTimer()
    {
        ToWorldMap();
        UIRoot.root.hud.OnCoinButton();
        Assert.True(Shop.root.activeSelf);
        Assert.True(Shop.coinShopPanel.activeSelf);
        Assert.False(Shop.supplyShop.activeSelf);
        // Offline the cost reads "NA"; after Online() it must match the store product price.
        Assert.Equal("NA", Shop.coinCards[0].txCost.text);
        Assert.Equal("500 COINS", Shop.coinCards[0].txPurchasePoints.text);
        Assert.True(Shop.coinCards[3].root.activeSelf);
        Assert.False(Shop.SupplyWatchAd.activeInHierarchy);
        Shop.OnClose();
        Harness.Wait(1);
        Assert.False(Shop.root.activeSelf);

        Online();
        UIRoot.root.hud.OnCoinButton();
        Assert.NotEqual("NA", Shop.coinCards[0].txCost.text);
        Assert.Equal(Shop.coinData[0].productPrice, Shop.coinCards[0].txCost.text);
        Shop.OnClose();
        Harness.Wait(1);

        // Taking 100 supplies leaves 27, below the cap, so the supply timer runs.
        meGameController.UpdateCurrencyAndUI(0, 0, -100, 0);
        UIRoot.root.hud.OnSupplyClick();
        Assert.True(Shop.supplyShop.activeSelf);
        Assert.False(Shop.coinShopPanel.activeSelf);
        Assert.False(Shop.SupplyWatchAd.activeSelf);
        Assert.Equal("50 SUPPLIES", Shop.SupplyCard[1].txPurchasePoints.text);
        Assert.True(Shop.SupplyTextTimer.activeSelf);
        Harness.Wait(1);
        // After one second of game time the timer text reads 02:59.
        Assert.Equal("Next supply in : 02:59", Shop.SupplyTextTimer.GetComponent<Text>().text);
        Shop.OnClose();
        Harness.Wait(1);

        // Offline, the supply shop shows its watch-ad entry.
        Application.internetReachability = NetworkReachability.NotReachable;
        UIRoot.root.hud.OnSupplyClick();
        Assert.True(Shop.SupplyWatchAd.activeSelf);
    }

    [Fact]
    public void CoinAndSupplyPacksPayOnlyThroughAPaidPurchase()
    {
        OpenMarket(10);
        M.OnFoodMarketButn();
        UIUpgradeCard paneer = M.FoodCards[0];
        Assert.Equal(Color.red, paneer.txCoinCost.color);
        paneer.OnUpgradeButton();
        Info.OnOkButton();
        // ServicesTests.Output captures what the press writes; the declined payment adds no coins
        // and no remove-ads flag.
        Assert.Contains("Product: 'goldcoins_1', PurchaseFailureReason: PaymentDeclined", ServicesTests.Output(Shop.coinCards[0].OnPurchaseButtonPress));
        Assert.Equal(10, meGameController.playerDaya._coins);
        Assert.False(meGameController.playerDaya.isRemoveAdsPurchased);

        Paid("goldcoins_1");
        // 10 plus the 500-coin pack is 510; this purchase also sets the remove-ads flag.
        Assert.Equal(510, meGameController.playerDaya._coins);
        Assert.Equal("510", UIRoot.root.hud.worldHud.txCoins.text);
        Popup("PURCHASE SUCCESSFUL", "Congratulations! You have successfully purchased 500 coins");
        Assert.True(meGameController.playerDaya.isRemoveAdsPurchased);
        Shop.OnClose();
        Harness.Wait(1);
        Assert.True(M.root.activeSelf);
        // 510 coins now cover Paneer's 150, so its cost text turns white.
        Assert.Equal(Color.white, paneer.txCoinCost.color);

        UIRoot.root.hud.OnSupplyClick();
        Shop.SupplyCard[1].OnPurchaseButtonPress();
        // Pressing the supply card alone leaves supplies at the new player's 127; the paid
        // purchase adds 50 to reach 177.
        Assert.Equal(127, meGameController.playerDaya._supplies);
        Paid("supplies_2");
        Assert.Equal(177, meGameController.playerDaya._supplies);
        Popup("PURCHASE SUCCESSFUL", "Congratulations! You have successfully purchased 50 supplies");
    }

    [Fact]
    public void EachStoreProductPaysItsOwnCardAndTheBasketUpgradeHasNoBranch()
    {
        ToWorldMap();
        UIRoot.root.hud.OnCoinButton();
        Paid("goldcoins_2");
        Paid("goldcoins_4");
        Paid("goldcoins_5");
        // From the new player's 1000, three packs of 1200, 2500 and 6000 give 10700.
        Assert.Equal(1000 + 1200 + 2500 + 6000, meGameController.playerDaya._coins);
        Paid("supplies_1");
        Assert.Equal(127 + 20, meGameController.playerDaya._supplies);

        // This product leaves the basket flag false, the cap at 50 and supplies at 147, as the
        // asserts check.
        Paid("supplies_max100");
        Assert.False(meGameController.playerDaya.isBaskedUpgradePurchased);
        Assert.Equal(50, meGameController.playerDaya.supplyMaxAmount);
        Assert.Equal(147, meGameController.playerDaya._supplies);
    }

    [Fact]
    public void UnlimitedSuppliesPurchaseStopsTheCountAndTheSupplyShop()
    {
        ToWorldMap();
        meGameController.UpdateCurrencyAndUI(0, 0, -100, 0);
        UIRoot.root.hud.OnSupplyClick();
        Shop.SupplyCard[2].OnPurchaseButtonPress();
        Assert.False(meGameController.playerDaya.isUnlimitedLifePurchased);

        Paid("supplies_unlimited");
        WorldMapHud hud = UIRoot.root.hud.worldHud;
        Assert.True(meGameController.playerDaya.isUnlimitedLifePurchased);
        Assert.True(meGameController.playerDaya.isRemoveAdsPurchased);
        Assert.True(hud.unlimitedSupplyIcon.activeSelf);
        Assert.False(hud.simpleSupplyIcon.activeSelf);
        // With unlimited supplies the HUD switches icons and blanks the count.
        Assert.Equal("", hud.txSupplies.text);
        Popup("PURCHASE SUCCESSFUL", "Congratulations! You have unlimited supplies");
        Assert.Equal("Done", Info.txokbtn.text);

        Info.OnOkButton();
        // 200 seconds pass with no supply added; 127 minus 100 stays 27, and the supply button no
        // longer opens the shop.
        Harness.Wait(200);
        Assert.False(Shop.root.activeSelf);
        Assert.False(Shop.SupplyTextTimer.activeSelf);
        Assert.Equal(27, meGameController.playerDaya._supplies);
        UIRoot.root.hud.OnSupplyClick();
        Assert.False(Shop.root.activeSelf);
    }

    [Fact]
    public void FreeSuppliesForAFinishedVideo()
    {
        ToWorldMap();
        UIRoot.root.hud.OnSupplyClick();
        Assert.True(Shop.SupplyWatchAd.activeSelf);
        // Offline the video button gives the network error and no supplies.
        Shop.OnVidAdButtonCoin();
        Popup("Network Connection Error!");
        Assert.Equal(127, meGameController.playerDaya._supplies);

        Online();
        Shop.OnVidAdButtonCoin();
        Popup("No Ads Available!");
        FinishVideo();
        // A finished video adds 10 supplies: 127 becomes 137, shown on the HUD and in the reward
        // popup's one bonus slot.
        Assert.Equal(137, meGameController.playerDaya._supplies);
        Assert.Equal("137", UIRoot.root.hud.worldHud.txSupplies.text);
        Assert.Equal(1, meGameController.CuisineInfo.adsWatchedForSupplies);
        Popup("REWARD!");
        Assert.Equal("X 10", Info.UIbonus[0].txCount.text);
        Assert.False(Shop.inVideoPlayMode);
    }

    [Fact]
    public void FestivalComboPackOffersEverySecondSessionAndPaysCoinsAndSupplies()
    {
        ToWorldMap();
        // Entering the kitchen in the first session does not show the combo pack.
        EnterKitchen();
        Assert.False(UIRoot.root.comboShop.root.activeSelf);
        meGameController.controller.Save();
        Relaunch();
        UIShopCombo combo = UIRoot.root.comboShop;
        Assert.True(combo.root.activeSelf);
        Assert.True(combo.comboCards[1].gameObject.activeSelf);
        Assert.False(combo.comboCards[0].gameObject.activeSelf);
        // After a relaunch the combo pack shows its second card while the session counter reads 0.
        Assert.Equal(0, meGameController.playerDaya.sessionCounter);

        Assert.Contains("Product: 'diwali_offer_1', PurchaseFailureReason: PaymentDeclined", ServicesTests.Output(combo.comboCards[1].OnPurchaseButtonPress));
        Assert.Equal(1000, meGameController.playerDaya._coins);
        Assert.False(meGameController.playerDaya.isDiwaliComboPurchased);

        Paid("diwali_offer_1");
        // The paid combo adds 5000 coins to 1000 and 50 supplies to 127, and sets both the combo
        // and remove-ads flags.
        Assert.Equal(6000, meGameController.playerDaya._coins);
        Assert.Equal(177, meGameController.playerDaya._supplies);
        Assert.True(meGameController.playerDaya.isDiwaliComboPurchased);
        Assert.True(meGameController.playerDaya.isRemoveAdsPurchased);
        Popup("PURCHASE SUCCESSFUL");
        Harness.Wait(1);
        Assert.False(combo.root.activeSelf);

        meGameController.controller.Save();
        Relaunch();
        meGameController.controller.Save();
        Relaunch();
        // Two more relaunches bring the counter to 2, and the purchased combo stays hidden.
        Assert.Equal(2, meGameController.playerDaya.sessionCounter);
        Assert.False(UIRoot.root.comboShop.root.activeSelf);
    }

    [Fact]
    public void RewardedVideoServiceAnswersItsCallerAndShowsItsMessages()
    {
        ToWorldMap();
        UIVideoAdAI ai = UIRoot.root.popups.VidAdAi;
        ai.WatchVideoForSupplies();
        Harness.Wait(1);
        Popup("Network Connection Error!", "There is no internet connection available.");

        Online();
        ai.WatchVideoForSupplies();
        Harness.Wait(1);
        Popup("No Ads Available!");
        // The offline and online requests both count, making two.
        Assert.Equal(2, meGameController.playerDaya.Total_Requested_Ads);

        // An incomplete result shows the failure popup, counts one failed ad and gives no
        // supplies.
        HZIncentivizedAd.displayListener("incentivized_result_incomplete", "");
        Popup("Video Failed!", "Sorry! the video playback has failed, Please try again.");
        Assert.Equal(1, meGameController.playerDaya.Total_Failed_Ads);
        Assert.Equal(127, meGameController.playerDaya._supplies);

        ai.WatchVideoForSupplies();
        Harness.Wait(1);
        FinishVideo();
        Assert.Equal(137, meGameController.playerDaya._supplies);
        Assert.Equal(1, meGameController.playerDaya.Total_Success_Ads);
        Popup("REWARD!");
        // Waiting after the reward adds nothing more; each counter stays at one.
        Harness.Wait(1);
        Assert.Equal(1, meGameController.playerDaya.Total_Success_Ads);
        Assert.Equal(1, meGameController.playerDaya.Total_Failed_Ads);
        Assert.Equal(137, meGameController.playerDaya._supplies);
    }

    static UIMarket M => UIRoot.root.market;
    static UIShop Shop => UIRoot.root.shop;
    static UIPopupInfo Info => UIRoot.root.popups.infopopup;

    /// <summary>
    /// Checks one upgrade card: active, with the given name, status, detail and cost texts.
    /// </summary>
    static void Card(UIUpgradeCard c, string name, string status, string detail, string cost)
    {
        Assert.True(c.gameObject.activeSelf);
        Assert.Equal(name, c.txName.text);
        Assert.Equal(status, c.txUpgradeStatus.text);
        Assert.Equal(detail, c.txDetail.text);
        Assert.Equal(cost, c.txCoinCost.text);
    }

    /// <summary>
    /// Checks that the info popup is open with the given header; a null message skips the message
    /// check.
    /// </summary>
    static void Popup(string header, string message = null)
    {
        Assert.True(Info.root.activeSelf);
        Assert.Equal(header, Info.txHeader.text);
        if (message != null) Assert.Equal(message, Info.txMessage.text);
    }

    /// <summary>
    /// The current week number under the current culture's calendar rules, which the tests compare
    /// with the stored offer weeks.
    /// </summary>
    static int Week() => DateTimeFormatInfo.CurrentInfo.Calendar.GetWeekOfYear(DateTime.Now,
        DateTimeFormatInfo.CurrentInfo.CalendarWeekRule, DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek);

    // The device online (the game's own check would find it offline again within ten seconds).
    static void Online()
    {
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // The flag is set with reachability; the ad paths are tested only after both are in place.
        meGameController.controller.pluginManager.downloadedVypeData = true;
    }

    /// <summary>
    /// Calls the incentivized ad display listener with a completed result, as a finished video
    /// does.
    /// </summary>
    static void FinishVideo() => HZIncentivizedAd.displayListener("incentivized_result_complete", "");

    /// <summary>
    /// Builds a consumable product with the given id and empty metadata, then passes it straight to
    /// the in-app controller's ProcessPurchase.
    /// </summary>
    static void Paid(string id) => meInAppController.instance.ProcessPurchase(
        new PurchaseEventArgs(new Product(new ProductDefinition(id, ProductType.Consumable), new ProductMetadata("", 0m))));

    // A GameObject under parent holding an Image and T, its fields filled as a scene fills them.
    static T Add<T>(Transform parent, string name) where T : Component
    {
        // Held is set before the object is built, and Fill runs only after both the Image and T
        // are attached.
        EngineLoop.Held = true;
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.AddComponent<Image>();
        T c = go.AddComponent<T>();
        EngineLoop.Fill(go);
        return c;
    }

    static T[] Cards<T>(GameObject panel, int n) where T : Component
    {
        T[] cards = new T[n];
        // Each card is a child of the panel, named after it with Card and the index, e.g. Card0
        // and Card1 for n of 2.
        for (int i = 0; i < n; i++) cards[i] = Add<T>(panel.transform, panel.name + "Card" + i);
        return cards;
    }

    // A new player up to the world map, the reward popup's slot and the video offer's coin limit in place.
    static void ToWorldMap()
    {
        // Every boot starts offline, so prices read "NA" and ad requests fail until Online().
        Application.internetReachability = NetworkReachability.NotReachable;
        Harness.Boot();
        AddPopupContent();
        // Ten seconds let the boot finish before the story is skipped, then two more for the world
        // map.
        Harness.Wait(10);
        meMainStory.Instance.SkipStory();
        Harness.Wait(2);
    }

    static void Relaunch()
    {
        // A relaunch needs the same popup setup as a boot before the twelve-second wait.
        Harness.Launch();
        AddPopupContent();
        Harness.Wait(12);
    }

    static void AddPopupContent()
    {
        // One bonus slot, which the supply reward fills with its "X 10" count.
        Info.UIbonus = new UIPopupInfo.UIDailyBonusReward[1];
        EngineLoop.Fill(Info.gameObject);
        // A shortfall of up to 100 coins is offered a video: 50 short gets WATCH AD, 140 short
        // gets GO TO SHOP.
        UIRoot.root.popups.VidAdAi.iCoinLimit = 100;
    }

    // The Northern kitchen (the cuisine prefab's content): entering it creates the cuisine's upgrade data and loads the market.
    static void EnterKitchen(int tableCost = 200)
    {
        EngineLoop.Held = true;
        GameObject geo = new GameObject(DataConst.CusineGeometryName);
        meSectionGeomatry section = geo.AddComponent<meSectionGeomatry>();
        GameObject kitchen = new GameObject("Kitchen");
        kitchen.transform.SetParent(geo.transform, false);
        section.kitchenController = kitchen.AddComponent<meNorthernKitchenController>();
        // Every table upgrade becomes available at level 1; the zero-cost base plus two paid
        // levels give the card its "0/2".
        DecorUpgrade Decor(int cost) => new DecorUpgrade { levelAvailableOn = 1, coinCost = cost };
        section.kitchenController.decorUpgrades = new[]
        {
            new UIDecorUpgrades { DecorName = "Table", type = DataConst.enDecor.Table, upgrades = new[] { Decor(0), Decor(tableCost), Decor(9000) } },
        };
        // The section is filled and left two seconds so entering the kitchen builds the cuisine's
        // upgrade data and loads the market.
        EngineLoop.Fill(geo);
        Harness.Wait(2);
    }

    /// <summary>
    /// One market upgrade entry with its coin cost and the detail kind its card shows.
    /// </summary>
    static MarketUpgrade Up(int cost, Enum_Market_Card_Detail detail) => new MarketUpgrade { icost = cost, CardType = detail };

    // A player with five Northern levels won (interior opens at ten) and the market tutorials done, in the Northern
    // kitchen, the market's cards in place; then the level select's market button. The recommended upgrade is the table.
    static void OpenMarket(int coins, int tableCost = 200)
    {
        ToWorldMap();
        PlayerData.CuisineData info = meGameController.CuisineInfo;
        info.levels = new List<PlayerData.Level>();
        // Five levels with one star each, so five levels count as won.
        for (int l = 1; l <= 5; l++) info.levels.Add(new PlayerData.Level { levelNumber = l, levelStars = 1 });
        info.totalLevelPlayed = 5;
        info.listUiTutorialID = new List<int> { 2, 10, 3 };
        // Raw items 1 and 2 give the food market its Paneer and Chicken cards, read later through
        // GetItemUpgrade(1) and GetItemUpgrade(2).
        info.rawItemIds = new List<int> { 1, 2 };
        meGameController.playerDaya._coins = coins;

        M.NotifyImages = new Sprite[5];
        // Tandoor's costs of 0, 300 and 7000 give its card "0/2" at 300, then "1/2" at 7000 after
        // one upgrade.
        M.ApplianceNorthern = new[]
        {
            new MarketCard { id = 1, iActiveLvl = 1, stName = "Tandoor", upgrades = new[] { Up(0, Enum_Market_Card_Detail.UnlockAdditionalStaion), Up(300, Enum_Market_Card_Detail.SpeedUpCooking), Up(7000, Enum_Market_Card_Detail.BurnTime) } },
            new MarketCard { id = 3, iActiveLvl = 1, stName = "Fryer", upgrades = new[] { Up(0, Enum_Market_Card_Detail.UnlockAdditionalStaion) } },
        };
        M.AppliancesCards = Cards<UIUpgradeCard>(M.applianceMarket, 2);
        M.FoodCards = Cards<UIUpgradeCard>(M.foodMarket, 2);
        M.DecorCards = new UIUpgradeCard[0];
        M.RecommendedCards = Cards<UIUpgradeCard>(M.recommendedMarket, 1);
        // The recommended entry points at the Table decor upgrade from level 1, so the first
        // recommended card is the Table.
        M.recommendedNorthernData = new[] { new RecommendedMap { iLevelNum = 1, ID = (int)DataConst.enDecor.Table, iSujectUpgradeLvl = 1, type = UpgradeCardType.DecorUpgrade } };
        EnterKitchen(tableCost);
        // The appliance's animation, which the market takes from its animation prefabs.
        M.AppliancesCards[0].objAnimation = Add<Market_UpgradeCapacity>(M.AppliancesCards[0].transform, "TandoorAnimation").gameObject;
        // The market opens through the level select's button, as a player would open it, and is
        // given a second to show.
        UIRoot.root.levelSelect.OnMarket();
        Harness.Wait(1);
    }
}
