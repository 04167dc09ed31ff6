/*
 * Drives the kitchen the way a player would and checks the results: taps, timed waits and pointer
 * presses go to a kitchen assembled by Kitchen, then the tests assert on the chef's hands,
 * customers, tables, coins, HUD text and game state. Each test starts with a Harness boot, because
 * the controllers, the customer generator, the coin counter and UIRoot.root are static and carry
 * over between calls. Every kitchen here is set up in the same order: boot, Kitchen.Build, any
 * appliances, then Kitchen.StartLevel. Cook chains a plate tap, a tandoor tap, a three-second wait
 * and a second tandoor tap. RecipeSlots must run before any test that holds an order and reads the
 * recipe popup.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The kitchen's jobs, played through PlayerController's own dispatch in a kitchen built by Kitchen.
public class KitchenTests
{
    // A Northern kitchen with a tandoor (3 s to cook, 4 more to burn) at level 2: Paneer (plate 0) and Chicken (plate 1).
    static meTandoor OpenNorthern()
    {
        // The order is boot, Build, place the appliance, then StartLevel. The two numbers 3 and 4
        // are the cook and burn seconds named above.
        Harness.BootToWorldMap();
        Kitchen.Build();
        meTandoor t = Kitchen.Appliance<meTandoorStation, meTandoor>(1, 0, 0, 3, 4, "tandoorStationSpcae");
        Kitchen.StartLevel(2);
        return t;
    }

    // The recipe popup's step slots, which the scene held and the fill leaves empty.
    internal static void RecipeSlots()
    {
        // Both order layers get slots, and so does each of their three process blocks. Every block
        // gets six icons and six step images, each one a fresh child of that block's root.
        UIFoodProcess r = UIRoot.root.popups.foodProcess;
        foreach (UIOrderElements o in new[] { r.OrderLayerOne, r.OrderLayerTwo })
            foreach (UIProcess p in new[] { o.Initial, o.Dependent, o.Combined })
            {
                p.processIcons = Enumerable.Range(0, 6).Select(i => Slot(p.root, "icon" + i)).ToArray();
                p.processImages = Enumerable.Range(0, 6).Select(i => Slot(p.root, "step" + i)).ToArray();
            }
    }

    /// <summary>
    /// The new child keeps its local transform (worldPositionStays is false), and its Image
    /// component is returned for the popup to fill.
    /// </summary>
    static UnityEngine.UI.Image Slot(GameObject parent, string name)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent.transform, false);
        return g.AddComponent<UnityEngine.UI.Image>();
    }

    /// <summary>
    /// The tests compare whole arrays of names, so order counts: the item picked first comes first.
    /// </summary>
    static string[] Held() => Kitchen.Held().Select(c => c.name).ToArray();

    // Takes the plate's raw item, cooks it in the tandoor and takes it back cooked.
    static meFoodItem Cook(meTandoor t, int plate)
    {
        // The three-second wait equals the tandoor's cook time, so the second tandoor tap takes
        // back a cooked dish. Last() picks the newest food item, because the other hand may
        // already hold a dish, as in the serving test.
        Kitchen.Tap(Kitchen.Plates[plate]);
        Kitchen.Tap(t);
        Harness.Wait(3);
        Kitchen.Tap(t);
        return Kitchen.Held().OfType<meFoodItem>().Last();
    }

    [Fact]
    public void RawItemGoesFromPlateToAFreeHandAndIsRefusedWithBothHandsFull()
    {
        // A third tap with both hands full must change nothing: the held names stay the same and
        // plate 0 still has its item.
        OpenNorthern();
        Kitchen.Tap(Kitchen.Plates[0]);
        Assert.Equal(new[] { "Paneer" }, Held());
        Assert.True(Kitchen.Chef.isLeft && !Kitchen.Chef.isRight);
        Kitchen.Tap(Kitchen.Plates[1]);
        Assert.Equal(new[] { "Paneer", "Chicken" }, Held());
        Assert.True(Kitchen.Chef.isLeft && Kitchen.Chef.isRight);
        Kitchen.Tap(Kitchen.Plates[0]);
        Assert.Equal(new[] { "Paneer", "Chicken" }, Held());
        Assert.NotNull(Kitchen.Plates[0].getItem());
    }

    [Fact]
    public void CustomerIsSeatedWithAnOrderOfTheLevelAndCounted()
    {
        // firstCustomerDelay is set before StartLevel so that a customer can arrive within the
        // three-second wait. The Single() call then proves exactly one table is taken.
        Harness.BootToWorldMap();
        Kitchen.Build();
        meCustomerGenerator.CGenerator.firstCustomerDelay = 1;
        Kitchen.StartLevel(2);
        Harness.Wait(3);
        meCustomer c = Kitchen.Tables.Select(Kitchen.Customer).Single(x => x != null);
        // The item id must be one of the two ids the test accepts for level 2.
        Assert.Contains(c.getItemObject().item.itemId, new[] { 1, 2 });
        Assert.Equal(1, meCustomerGenerator.CGenerator.getTotalNumberOfCustomerApperd());
        Assert.True(c.cWaitingBar.gameObject.activeInHierarchy);
        Assert.Equal("4", UIRoot.root.hud.ingameHud.customerCount.text);
    }

    [Fact]
    public void CookedDishIsServedToWhoOrderedItAWrongDishIsRefusedAndTheCoinsAreCollected()
    {
        // Serving Chicken Tikka to the Order(1) customer is refused and the dish stays in hand.
        // Paneer Tikka is accepted, so in this kitchen Order(1) is the Paneer dish. Coins and the
        // table's feedback text both read 12 once the table is tapped to collect, and the tip
        // test's totals fit a pattern of 10 per dish plus a tip of 2.
        meTandoor t = OpenNorthern();
        meCustomer c = Kitchen.Seat(Kitchen.Order(1));
        meCustomerLocation table = Kitchen.TableOf(c);
        Cook(t, 1);
        Kitchen.Tap(table);
        Assert.Equal(new[] { "Chicken Tikka" }, Held());
        Assert.False(c.IsAte);
        Cook(t, 0);
        Kitchen.Tap(table, 0.5f);
        Assert.Equal(new[] { "Chicken Tikka" }, Held());
        Assert.True(c.IsAte);
        Harness.Wait(3);
        Assert.True(table.isCoinAvailable());
        Assert.Equal(1, meCustomerGenerator.CGenerator.getTotalNumberOfCustomerServed());
        Kitchen.Tap(table);
        Assert.False(table.isCoinAvailable());
        Assert.Equal(12, MeCoinCounter.getCurrentCoins());
        Assert.Equal("12", UIFeedback.Instance.feedbackObject[table.locationIndex].GetComponentInChildren<UnityEngine.UI.Text>().text);
        Assert.Null(Kitchen.Customer(table));
    }

    // A press released on a customer who is eating leaves them to finish and pay; collecting the coins frees the seat once.
    [Fact]
    public void PressOnAnEatingCustomerLetsThemPayAndCollectingFreesTheSeatOnce()
    {
        // Pressing and releasing at once on an eating customer must not interrupt the meal. The
        // handler is attached only just before the collecting tap, so it counts only the
        // disappearance that tap causes, and it must see exactly one.
        meTandoor t = OpenNorthern();
        meCustomer c = Kitchen.Seat(Kitchen.Order(1));
        meCustomerLocation table = Kitchen.TableOf(c);
        Cook(t, 0);
        Kitchen.Tap(table, 0.5f);
        Assert.True(c.IsAte);
        c.PointerDown();
        c.PointerUp();
        Harness.Wait(3);
        Assert.True(table.isCoinAvailable());
        int left = 0;
        Events.onCustomerDisappear += () => left++;
        Kitchen.Tap(table);
        Assert.Equal(1, left);
        Assert.Null(Kitchen.Customer(table));
    }

    [Fact]
    public void StoryPlayedToItsEndRaisesStoryCompleteAndShowsTheWorldMap()
    {
        // Harness.Boot is used, not BootToWorldMap, so the story plays. The handler is attached
        // after the first eight seconds and before the remaining storyTime + 1 seconds, and it
        // must be raised exactly once.
        Harness.Boot();
        int raised = 0;
        Harness.Wait(8);
        Events.onStoryComplete += () => raised++;
        Assert.False(meGameController.playerDaya.isStoryPlayed);
        Harness.Wait(meMainStory.Instance.storyTime + 1);
        Assert.Equal(1, raised);
        Assert.True(meGameController.playerDaya.isStoryPlayed);
        Assert.True(UIRoot.root.worldMap.root.activeSelf);
    }

    [Fact]
    public void ChefWalksToEachTappedObjectInTurnAndActsOnArrival()
    {
        OpenNorthern();
        // A tap on the empty point (-8, 8, 0) leaves the chef where he was. The two plate taps are
        // then given one frame each, which queues them: nothing is held yet, but the chef has
        // started moving.
        Vector3 start = Kitchen.Chef.transform.position;
        Kitchen.Tap(new Vector3(-8, 8, 0), 0.5f);
        Assert.Equal(start, Kitchen.Chef.transform.position);
        Input.Tap(Kitchen.Plates[0].transform.position);
        EngineLoop.Frame();
        Input.Tap(Kitchen.Plates[1].transform.position);
        EngineLoop.Frame();
        EngineLoop.Frame();
        Assert.Empty(Kitchen.Held());
        Assert.NotEqual(start, Kitchen.Chef.transform.position);
        // After 1.5 s both items are held in tap order, and the chef stands on the "pos" child of
        // the last plate.
        Harness.Wait(1.5f);
        Assert.Equal(new[] { "Paneer", "Chicken" }, Held());
        Assert.Equal(Kitchen.Plates[1].transform.Find("pos").position, Kitchen.Chef.transform.position);
    }

    [Fact]
    public void WarmingStationKeepsACookedDishFromBurningUntilTakenBack()
    {
        // A ten-second wait is longer than the tandoor's 3 + 4 = 7 seconds to burn. Even so, the
        // dish left parented to the warming station is still COOKED, and a tap takes it back.
        Harness.BootToWorldMap();
        Kitchen.Build();
        meTandoor t = Kitchen.Appliance<meTandoorStation, meTandoor>(1, 0, 0, 3, 4, "tandoorStationSpcae");
        meWarming w = Kitchen.Appliance<meWarmingStation, meWarming>(7, 3, 0, 3, 4, "warmingStationSpace");
        Kitchen.StartLevel(2);
        meFoodItem dish = Cook(t, 0);
        Kitchen.Tap(w);
        Assert.Empty(Kitchen.Held());
        Assert.Equal(w.transform, dish.transform.parent);
        Harness.Wait(10);
        Assert.Equal(meFoodItem.iStates.COOKED, dish.currentFoodState);
        Kitchen.Tap(w);
        Assert.Equal(new[] { "Paneer Tikka" }, Held());
    }

    [Fact]
    public void DrinkIsTakenFromTheDrinkStationAndServedToTheCustomerWhoWantsIt()
    {
        // Seat(null, true) seats a customer who wants a drink. One station tap and one table tap
        // fill the order, and two seconds later the tables' coins add up to 5.
        Harness.BootToWorldMap();
        Kitchen.Build();
        meDrinkStation d = Kitchen.Drinks(3, 0);
        Kitchen.StartLevel(4);
        meCustomer c = Kitchen.Seat(null, true);
        Assert.True(c.isCustomerWantsaDrink());
        Harness.Wait(2);
        Kitchen.Tap(d);
        Kitchen.Tap(Kitchen.TableOf(c));
        Assert.Empty(Kitchen.Held());
        Assert.True(c.isCustomerOrderFilled());
        Harness.Wait(2);
        Assert.Equal(5, Kitchen.Tables.Sum(l => l.coins));
    }

    [Fact]
    public void DrinkStationTurnedOffAndOnAgainStillMakesDrinks()
    {
        // The station's GameObject is switched off and on before the level starts. After three
        // seconds, a single tap must still give exactly one meDrink.
        Harness.BootToWorldMap();
        Kitchen.Build();
        meDrinkStation d = Kitchen.Drinks(3, 0);
        d.gameObject.SetActive(false);
        d.gameObject.SetActive(true);
        Kitchen.StartLevel(4);
        Harness.Wait(3);
        Kitchen.Tap(d);
        Assert.Single(Kitchen.Held().OfType<meDrink>());
    }

    [Fact]
    public void TipFollowsPatienceFullAboveTwoThirdsHalfAboveOneThirdNoneBelow()
    {
        // Each pass sets the customer's remaining wait to 90%, 50% or 20% of the bar's maximum
        // before serving, and serves with a three-second wait. It reads the tip, then taps the
        // table to collect, which frees it for the next Seat. The expected tips are 2, 1 and 0,
        // the tip object shows only for the first two, and coins total (10+2)+(10+1)+(10+0) = 33.
        meTandoor t = OpenNorthern();
        int[] tips = new int[3];
        float[] patience = { 0.9f, 0.5f, 0.2f };
        for (int i = 0; i < 3; i++)
        {
            meCustomer c = Kitchen.Seat(Kitchen.Order(1));
            meCustomerLocation table = Kitchen.TableOf(c);
            Cook(t, 0);
            c.cutomerValues.customerWaitTime = c.cWaitingBar.maxValue * patience[i];
            Kitchen.Tap(table, 3);
            Assert.True(table.isCoinAvailable());
            tips[i] = table.tips;
            Assert.Equal(i < 2, table.tipObject.activeSelf);
            Kitchen.Tap(table);
        }
        Assert.Equal(new[] { 2, 1, 0 }, tips);
        Assert.Equal(33, MeCoinCounter.getCurrentCoins());
        Assert.Equal(1, meCustomerGenerator.CGenerator.getTotalNumberOfCustomerServedWithHighPations());
        Assert.Equal(1, meCustomerGenerator.CGenerator.getTotalNumberOfCustomerServedWithMedPations());
    }

    [Fact]
    public void HoldingAnOrderShowsItsRecipeAndPausesTheGame()
    {
        // Holding for 0.6 s opens the recipe popup and pauses the game, and the wait time then
        // stays frozen over two seconds. Only after release, close and one more second does the
        // state return to InGame and the wait time start falling again.
        OpenNorthern();
        RecipeSlots();
        meCustomer c = Kitchen.Seat(Kitchen.Order(1));
        c.PointerDown();
        Harness.Wait(0.6f);
        UIFoodProcess recipe = UIRoot.root.popups.foodProcess;
        Assert.True(recipe.root.activeSelf);
        Assert.Equal("Paneer Tikka", recipe.headerText.text);
        Assert.Equal(meGameController.GameState.Pause, meGameController.controller.gameState);
        float left = c.cutomerValues.customerWaitTime;
        Harness.Wait(2);
        Assert.Equal(left, c.cutomerValues.customerWaitTime);
        c.PointerUp();
        recipe.OnCloseButton();
        Harness.Wait(1);
        Assert.False(recipe.root.activeSelf);
        Assert.Equal(meGameController.GameState.InGame, meGameController.controller.gameState);
        Assert.True(c.cutomerValues.customerWaitTime < left);
    }

    [Fact]
    public void HoldingADosaOrderShowsBothPartsOfItsRecipe()
    {
        // In the Southern kitchen at level 6, Order(2) is Masala Dosa. Its popup must show both
        // the Initial and the Dependent process blocks of the first layer.
        Harness.BootToWorldMap();
        Kitchen.Build(EnumCusine.Southern);
        Kitchen.StartLevel(6);
        RecipeSlots();
        meCustomer c = Kitchen.Seat(Kitchen.Order(2));
        c.PointerDown();
        Harness.Wait(0.6f);
        UIOrderElements order = UIRoot.root.popups.foodProcess.OrderLayerOne;
        Assert.Equal("Masala Dosa", UIRoot.root.popups.foodProcess.headerText.text);
        Assert.True(order.Initial.root.activeSelf);
        Assert.True(order.Dependent.root.activeSelf);
    }

    [Fact]
    public void UnservedCustomerGetsAngryAndLeavesWhenPatienceRunsOut()
    {
        // The customer is not angry after 45 s but is angry by 70 s, while still seated with the
        // angry effect on. By 95 s the customer is gone and no coins are left. The check c == null
        // relies on Unity's equality for destroyed objects.
        OpenNorthern();
        meCustomer c = Kitchen.Seat(Kitchen.Order(1));
        meCustomerLocation table = Kitchen.TableOf(c);
        Harness.Wait(45);
        Assert.False(meCustomerGenerator.CGenerator.customerGoneAngry);
        Harness.Wait(25);
        Assert.True(meCustomerGenerator.CGenerator.customerGoneAngry);
        Assert.True(c.customerVFX.angryEffect.activeSelf);
        Assert.Equal(c, Kitchen.Customer(table));
        Harness.Wait(25);
        Assert.Null(Kitchen.Customer(table));
        Assert.True(c == null);
        Assert.False(table.isCoinAvailable());
        Assert.Equal(0, meCustomerGenerator.CGenerator.getTotalNumberOfCustomerServed());
    }

    [Fact]
    public void NoBurnPowerUpBoughtBeforeTheLevelKeepsFoodFromBurning()
    {
        // PowerData is replaced by a single No_Burn entry, and the tandoor cooks in 2 s and burns
        // 2 s later. The StartLevel callback buys the power-up on the pre-level screen. After 8 s,
        // well past 2 + 2, the tandoor's item is still COOKED, and level 4 is not added to
        // lvlswithPowerUps.
        Harness.BootToWorldMap();
        Kitchen.Build();
        mePowerUpController.getInstance.PowerData = new[] { new PowerUpsData { id = 5, typePower = EnumPowerUps.No_Burn, name = "No Burn" } };
        meTandoor t = Kitchen.Appliance<meTandoorStation, meTandoor>(1, 0, 0, 2, 2, "tandoorStationSpcae");
        Kitchen.Drinks(3, 0);
        Kitchen.StartLevel(4, 1, () => UIRoot.root.preLevelSelect.OnPurchasePowerup());
        Assert.Equal("No Burn", UIRoot.root.preLevelSelect.powerBlock.txname.text);
        Harness.Wait(3);
        Assert.True(mePowerUpController.getInstance.isNoBurn);
        Assert.DoesNotContain(4, meGameController.CuisineInfo.lvlswithPowerUps);
        Kitchen.Tap(Kitchen.Plates[0]);
        Kitchen.Tap(t);
        Harness.Wait(8);
        Assert.Equal(meFoodItem.iStates.COOKED, t.item.currentFoodState);
    }
    /// <summary>
    /// Shortcut to the recipe popup. The Pointer property below reads the text of the tutorial's
    /// dialog.
    /// </summary>
    static UIFoodProcess Recipe => UIRoot.root.popups.foodProcess;
    static string Pointer => UIRoot.root.tutorial.txDialog.text;

    // A Northern kitchen with its drink station (the level's tutorial checks it) and the recipe's step slots.
    static void TutorialKitchen()
    {
        Harness.BootToWorldMap();
        Kitchen.Build();
        Kitchen.Drinks(3, 0);
        RecipeSlots();
    }

    // A new player's first level, started by the world map's Northern card, played as the tutorial's pointer asks.
    [Fact]
    public void NewPlayersFirstLevelTutorialRunsToItsEndAndTheLevelGoesOn()
    {
        // This test starts from the world map's Northern card instead of StartLevel. After 8 s the
        // state must be TutorialIngame with the recipe open, and each step is checked against the
        // pointer text it brings. Tap(t, 3) waits out the cook time, and the customer tap waits 4
        // s before the collecting tap. At the end level 1 is in the finished list, and coins are
        // above zero.
        TutorialKitchen();
        meTandoor t = Kitchen.Appliance<meTandoorStation, meTandoor>(1, 0, 0, 3, 4, "tandoorStationSpcae");
        UIRoot.root.worldMap.OnCardSelectPlay(1);
        Harness.Wait(8);
        Assert.Equal(meGameController.GameState.TutorialIngame, meGameController.controller.gameState);
        Assert.Equal("Paneer Tikka", Recipe.headerText.text);
        Recipe.OnCloseButton();
        Harness.Wait(1);
        Assert.Equal("Tap to pick Paneer...", Pointer);
        Kitchen.Tap(Kitchen.Plates[0]);
        Assert.Equal("Tap to place on Tandoor...", Pointer);
        Kitchen.Tap(t, 3);
        Kitchen.Tap(t);
        Assert.Equal("Tap the customer's order to serve.", Pointer);
        Kitchen.Tap(Kitchen.Tables[0], 4);
        Kitchen.Tap(Kitchen.Tables[0]);
        Assert.Equal(meGameController.GameState.InGame, meGameController.controller.gameState);
        Assert.Contains(1, meGameController.CuisineInfo.listLevelTutorialsFinished);
        Assert.True(MeCoinCounter.getCurrentCoins() > 0);
    }

    // Northern level 3: holding the tutorial customer's order fills the tap-and-hold bar and shows the recipe; closing it starts the level.
    [Fact]
    public void TapAndHoldTutorialShowsTheRecipeAndClosingItStartsTheLevel()
    {
        TutorialKitchen();
        // The callback clears the tap-and-hold flag before the level starts, so the tutorial runs.
        // A two-second hold opens the recipe, and closing it sets the flag again and returns the
        // game to InGame.
        Kitchen.StartLevel(3, 1, () => meGameController.playerDaya.isTapAndHoldTuorialfinished = false);
        Harness.Wait(6);
        meCustomer c = Kitchen.Customer(Kitchen.Tables[0]);
        c.PointerDown();
        Harness.Wait(2);
        c.PointerUp();
        Assert.True(Recipe.root.activeSelf);
        Recipe.OnCloseButton();
        Harness.Wait(1);
        Assert.Equal(meGameController.GameState.InGame, meGameController.controller.gameState);
        Assert.True(meGameController.playerDaya.isTapAndHoldTuorialfinished);
    }
}
