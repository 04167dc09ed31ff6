using System.Linq;
using UnityEngine;
using Xunit;

// The kitchen's jobs, played through PlayerController's own dispatch in a kitchen built by Kitchen.
public class KitchenTests
{
    static meTandoor OpenNorthern(int level = 2, int cook = 3, int burn = 4)
    {
        Harness.BootToWorldMap();
        Kitchen.Build();
        meTandoor t = Kitchen.Appliance<meTandoorStation, meTandoor>(1, 0, 0, cook, burn, "tandoorStationSpcae");
        Kitchen.StartLevel(level);
        return t;
    }

    static string[] Held() => Kitchen.Held().Select(c => c.name).ToArray();

    // Takes the plate's raw item, cooks it in the tandoor and takes it back cooked.
    static meFoodItem Cook(meTandoor t, int plate)
    {
        Kitchen.Tap(Kitchen.Plates[plate]);
        Kitchen.Tap(t);
        Harness.Wait(3);
        Kitchen.Tap(t);
        return Kitchen.Held().OfType<meFoodItem>().Last();
    }

    [Fact]
    public void RawItemGoesFromPlateToAFreeHandAndIsRefusedWithBothHandsFull()
    {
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
        Harness.BootToWorldMap();
        Kitchen.Build();
        meCustomerGenerator.CGenerator.firstCustomerDelay = 1;
        Kitchen.StartLevel(2);
        Harness.Wait(3);
        meCustomer c = Kitchen.Tables.Select(t => t.tableRefPoint.GetComponent<meSeat>().getCustomer()).Single(x => x != null);
        Assert.Contains(c.getItemObject().item.itemId, new[] { 1, 2 });
        Assert.Equal(1, meCustomerGenerator.CGenerator.getTotalNumberOfCustomerApperd());
        Assert.True(c.GetComponentInParent<meCustomer>().cWaitingBar.gameObject.activeInHierarchy);
        Assert.Equal("4", UIRoot.root.hud.ingameHud.customerCount.text);
    }

    [Fact]
    public void CookedDishIsServedToWhoOrderedItAWrongDishIsRefusedAndTheCoinsAreCollected()
    {
        meTandoor t = OpenNorthern();
        meCustomer c = Kitchen.Seat(Kitchen.Order(1));
        meCustomerLocation table = Kitchen.Tables.Single(l => l.tableRefPoint.GetComponent<meSeat>().getCustomer() == c);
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
        Assert.Null(table.tableRefPoint.GetComponent<meSeat>().getCustomer());
    }

    [Fact]
    public void StoryPlayedToItsEndRaisesStoryCompleteAndShowsTheWorldMap()
    {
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
    public void ChutneyIsAddedToASouthernDishThatNeedsItBeforeItCanBeServed()
    {
        Harness.BootToWorldMap();
        Kitchen.Build(EnumCusine.Southern);
        meIdli idli = Kitchen.Processor<meIdli>(DataConst.enSouhernAppliance.Idli, 0, 0);
        meChatniStation chutney = Kitchen.Station<meChatniStation>(3, 0);
        chutney.processID = 9;
        Kitchen.StartLevel(6);
        meCustomer c = Kitchen.Seat(Kitchen.Order(4));
        meCustomerLocation table = Kitchen.Tables.Single(l => l.tableRefPoint.GetComponent<meSeat>().getCustomer() == c);
        Kitchen.Tap(Kitchen.Plates[0]);
        Kitchen.Tap(idli);
        Harness.Wait(3);
        Kitchen.Tap(idli);
        meFoodItem dish = Kitchen.Held().OfType<meFoodItem>().Single();
        Assert.Equal(meFoodItem.iStates.COOKED, dish.currentFoodState);
        Kitchen.Tap(table);
        Assert.False(c.IsAte);
        Kitchen.Tap(chutney);
        Assert.True(dish.hasAddOn);
        Kitchen.Tap(table);
        Assert.True(c.IsAte);
        Assert.Empty(Kitchen.Held());
    }
}
