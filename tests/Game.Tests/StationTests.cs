using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Every kitchen station driven through the chef's taps (PlayerController dispatches on arrival) in a kitchen the test builds.
public class StationTests
{
    const meFoodItem.iStates Cooking = meFoodItem.iStates.COOKING, Cooked = meFoodItem.iStates.COOKED, Burnt = meFoodItem.iStates.BURENED;

    static void Open(EnumCusine cuisine)
    {
        Harness.BootToWorldMap();
        Kitchen.Build(cuisine);
        meGameController.CuisineInfo.isBurnTutorialFinish = true;
    }

    // Taps the raw plate holding this raw item and returns what the chef took from it.
    static meFoodItem Take(int rawId)
    {
        Component[] before = Kitchen.Held();
        Kitchen.Tap(Array.Find(Kitchen.Plates, p => p.getItem() != null && p.getItem().foodItem.rawItemId == rawId));
        return (meFoodItem)Kitchen.Held().Single(c => !before.Contains(c));
    }

    static meFoodItem On(Component station) => station.GetComponentInChildren<meFoodItem>();
    static int Ready() => EngineLoop.Objects.Count(g => g.name == "FoodReady" && g.activeSelf);
    static bool Holds(Component c) => c != null && Kitchen.Held().Contains(c);

    static void Drop()
    {
        foreach (Component c in Kitchen.Held()) UnityEngine.Object.DestroyImmediate(c.gameObject);
        Harness.Wait(0.1f);
    }

    static T Middle<T>(int processID, float x, float y, int cook) where T : meMiddleBase
    {
        T m = Kitchen.Station<T>(x, y);
        m.processID = processID;
        m.upgrades = new[] { new Upgrades { processTime = cook, capacity = 1 } };
        m.GetType().GetField("isActivated").SetValue(m, true);
        return m;
    }

    // A drink glass prefab (an asset) for the drink station and the power-up table.
    static GameObject Glass()
    {
        UnityEngine.Object.DestroyImmediate(Resources.Load<GameObject>("station/Glass"));
        GameObject g = Resources.Load<GameObject>("station/Glass");
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<meDrink>();
        return g;
    }

    static meDrinkStation DrinkStation(int processID, float x, float y)
    {
        meDrinkStation d = Kitchen.Station<meDrinkStation>(x, y);
        d.processID = processID;
        d.iActiveLvl = 1;
        d.upgrades = new[] { new Upgrades { processTime = 2, capacity = 1 } };
        d.Drink = Glass();
        return d;
    }

    static T Processor<T>(DataConst.enSouhernAppliance type, float x, float y) where T : meStationPlusControl
    {
        T p = Kitchen.Station<T>(x, y);
        p.type = type;
        p.upgrades = new[] { new Upgrades { processTime = 3, burningTime = 4, capacity = 1 } };
        p.isActivated = true;
        return p;
    }

    [Fact]
    public void NorthernTandoorFryerChopperMasalaAndWarming()
    {
        Open(EnumCusine.Northen);
        var kc = (meNorthernKitchenController)Kitchen.Controller;
        meTandoor tandoor = Kitchen.Appliance<meTandoorStation, meTandoor>(1, -4, 0, slotsField: "tandoorStationSpcae");
        meFryer fryer = Kitchen.Appliance<meFryingStation, meFryer>(3, -2, 0, slotsField: "fryStationSpace");
        meWarming warming = Kitchen.Appliance<meWarmingStation, meWarming>(7, 0, 0, slotsField: "warmingStationSpace");
        meChopper chopper = Middle<meChoppingStation>(4, 2, 0, 2).gameObject.AddComponent<meChopper>();
        kc.choppingStoragePot = new[] { Kitchen.Station<meChoppedContainer>(2, -2).gameObject };
        // the tandoor and the chopped pot come without a lock
        UnityEngine.Object.DestroyImmediate(tandoor.transform.Find("Lock").gameObject);
        UnityEngine.Object.DestroyImmediate(kc.choppingStoragePot[0].transform.Find("Lock").gameObject);
        meMasalaMix masala = Middle<meMasalaStation>(2, 4, 0, 2).gameObject.AddComponent<meMasalaMix>();
        kc.spicesStoragePot = new[] { Kitchen.Station<meMasalaContainer>(4, -2).gameObject };
        meDustbin bin = Kitchen.Bin;
        meDrinkStation drinks = DrinkStation(6, 6, 2);
        mePowerUpTableStation table = Kitchen.PowerUpTable;
        table.Drink = drinks.Drink;
        kc.drinks = new[] { kc.drinks[0], new UIDrinkData { id = 5, isSpecialDrink = true } };
        EngineLoop.Held = true;
        EngineLoop.Fill(new GameObject("ChopperChef").AddComponent<meChopperCharacter>().gameObject);
        mePowerUpController.getInstance.PowerData = new[] { new PowerUpsData { id = 5, typePower = EnumPowerUps.Precooked_Meal, typeCusine = EnumCusine.Northen } };
        meGameController.CuisineInfo.lvlswithPowerUps.Add(24); // level 24's pre-cooked meal, bought before
        Kitchen.StartLevel(24);
        Assert.False(table.isStationEnabled());

        // tandoor: raw paneer cooks into Paneer Tikka after 3 s, comes back cooked; a samosa is refused
        meFoodItem paneer = Take(1);
        Kitchen.Tap(tandoor);
        Assert.Equal(paneer, On(tandoor));
        Assert.Equal(Cooking, paneer.currentFoodState);
        Harness.Wait(2.5f);
        Assert.Equal(Cooked, paneer.currentFoodState);
        Assert.Equal(1, Ready());
        Kitchen.Tap(tandoor);
        Assert.True(Holds(paneer));
        Assert.Equal("Paneer Tikka", paneer.foodItem.itemName);
        meFoodItem samosa = Take(3);
        Kitchen.Tap(tandoor);
        Assert.Null(On(tandoor));
        Assert.True(Holds(samosa));

        // warming keeps the cooked tikka and gives it back; it refuses the raw samosa
        Kitchen.Tap(warming);
        Assert.Equal(paneer, On(warming));
        Assert.True(Holds(samosa));
        Kitchen.Tap(warming);
        Assert.True(Holds(paneer));

        // fryer: the samosa cooks, then burns when left 4 s more; the bin takes the burnt one
        Kitchen.Tap(fryer);
        Assert.Equal(samosa, On(fryer));
        Harness.Wait(2.5f);
        Assert.Equal(Cooked, samosa.currentFoodState);
        Harness.Wait(4f);
        Assert.Equal(Burnt, samosa.currentFoodState);
        Kitchen.Tap(fryer);
        Assert.True(Holds(samosa));
        int trash = meGameController.controller.pluginManager.analytics.ItemTrashCount;
        Kitchen.Tap(bin);
        Assert.False(Holds(samosa));
        Assert.True(Holds(paneer));
        Assert.Equal(trash + 1, meGameController.controller.pluginManager.analytics.ItemTrashCount);

        // chopper refuses the cooked tikka, chops raw paneer into its pot, masala spices it into Paneer Butter Masala
        Kitchen.Tap(chopper);
        Assert.False(chopper.isBusy);
        Assert.True(Holds(paneer));
        Drop();
        meFoodItem pbm = Take(1);
        Kitchen.Tap(chopper);
        Assert.True(chopper.isBusy);
        Harness.Wait(2.5f);
        Assert.False(chopper.isBusy);
        Assert.Equal(pbm, kc.choppingStoragePot[0].GetComponentInChildren<meFoodItem>());
        Assert.Equal(2, pbm.NextProcess);
        Kitchen.Tap(kc.choppingStoragePot[0].transform);
        Kitchen.Tap(masala);
        Assert.True(masala.isBusy);
        Assert.False(meChopperCharacter.getChopper.choppingFinished());
        Harness.Wait(2.5f);
        Assert.Equal(pbm, kc.spicesStoragePot[0].GetComponentInChildren<meFoodItem>());
        Kitchen.Tap(kc.spicesStoragePot[0].transform);
        Assert.True(Holds(pbm));
        Assert.Equal(Cooked, pbm.currentFoodState);
        Assert.Equal("Paneer Butter Masala", pbm.foodItem.itemName);
        Drop();

        // the drink station fills a glass by itself; the bin takes a drink; the power-up table, filled as the level began, gives its premium item once
        Kitchen.Tap(drinks);
        meDrink glass = Kitchen.Held().OfType<meDrink>().Single();
        Assert.False(glass.isSpecialDrink);
        Assert.Equal(0, glass.pid);
        Kitchen.Tap(bin);
        Assert.Empty(Kitchen.Held());
        Assert.False(Kitchen.Chef.isLeft || Kitchen.Chef.isRight);
        Assert.True(table.isStationEnabled());
        Kitchen.Tap(table);
        meDrink premium = Kitchen.Held().OfType<meDrink>().Single();
        Assert.True(premium.isSpecialDrink);
        Assert.Equal(5, premium.pid);
        Assert.False(table.isStationEnabled());
        Kitchen.Tap(table);
        Assert.Single(Kitchen.Held());
    }

    [Fact]
    public void SouthernIdliDosaAppamTawaKadhaiAndChutney()
    {
        Open(EnumCusine.Southern);
        meIdli idli = Processor<meIdli>(DataConst.enSouhernAppliance.Idli, -4, 0);
        meDosa dosa = Processor<meDosa>(DataConst.enSouhernAppliance.Dosa, -2, 0);
        meAppam appam = Processor<meAppam>(DataConst.enSouhernAppliance.Appam, 0, 0);
        meTawa tawa = Kitchen.Appliance<meTawaStation, meTawa>(1, 2, 0);
        new GameObject("Effects").transform.SetParent(tawa.transform, false); // the tawa prefab's flame child, looked up in Start
        tawa.Start();
        meKadhai kadhai = Kitchen.Appliance<meFryingStation, meKadhai>(2, 4, 0, slotsField: "fryStationSpace");
        meChatniStation chutney = Kitchen.Station<meChatniStation>(6, 0);
        chutney.processID = 9;
        meDustbin bin = Kitchen.Bin;
        Kitchen.StartLevel(24);
        meCustomer c = Kitchen.Seat(Kitchen.Order(4));

        // idli: the batter a customer wants as Idli Chutney steams in 3 s and never burns; vada dough is refused
        meFoodItem vada = Take(4);
        Kitchen.Tap(idli);
        Assert.Null(On(idli));
        meFoodItem batter = Take(1);
        Kitchen.Tap(idli);
        Assert.Equal(batter, On(idli));
        Assert.True(Holds(vada));
        Harness.Wait(2.5f);
        Assert.Equal(Cooked, batter.currentFoodState);
        Harness.Wait(8f);
        Assert.Equal(Cooked, batter.currentFoodState);
        Kitchen.Tap(idli);
        Assert.True(Holds(batter));
        Assert.Equal("Idli Chutney", batter.foodItem.itemName);

        // the dish is refused without its chutney; chutney goes only on a dish that takes it
        Kitchen.Tap(Kitchen.TableOf(c));
        Assert.False(c.IsAte);
        Kitchen.Tap(chutney);
        Assert.True(batter.hasAddOn);
        Assert.Equal(-1, batter.NextProcess);
        Drop();

        // kadhai: vada fries, burns when left, the burnt vada goes to the bin
        vada = Take(4);
        Kitchen.Tap(kadhai);
        Assert.Equal(vada, On(kadhai));
        int ready = Ready();
        Harness.Wait(2.5f);
        Assert.Equal(Cooked, vada.currentFoodState);
        Assert.Equal(ready + 1, Ready());
        Assert.Equal("Medu Vada", vada.foodItem.itemName);
        Harness.Wait(4f);
        Assert.Equal(Burnt, vada.currentFoodState);
        Kitchen.Tap(kadhai);
        Assert.True(Holds(vada));
        Kitchen.Tap(bin);
        Assert.Empty(Kitchen.Held());

        // tawa: rava becomes Uttapam; plain Uttapam takes no chutney
        meFoodItem rava = Take(5);
        Kitchen.Tap(tawa);
        Assert.Equal(rava, On(tawa));
        Harness.Wait(2.5f);
        Kitchen.Tap(tawa);
        Assert.True(Holds(rava));
        Assert.Equal(Cooked, rava.currentFoodState);
        Assert.Equal("Uttapam", rava.foodItem.itemName);
        Kitchen.Tap(chutney);
        Assert.False(rava.hasAddOn);
        Drop();

        // dosa: two parts; the filling waits for the batter, idli batter is refused, then the pair cooks into Masala Dosa
        meFoodItem filling = Take(6);
        Kitchen.Tap(dosa);
        Assert.Equal(filling, On(dosa));
        Assert.False(dosa.isBusy);
        meFoodItem idliBatter = Take(1);
        Kitchen.Tap(dosa);
        Assert.True(Holds(idliBatter));
        Drop();
        meFoodItem dosaBatter = Take(2);
        Kitchen.Tap(dosa);
        Assert.True(dosa.isBusy);
        Assert.Equal(dosaBatter, dosa.GetComponentsInChildren<meFoodItem>().Single());
        Harness.Wait(8f);
        Assert.Equal(Cooked, dosaBatter.currentFoodState);
        Kitchen.Tap(dosa);
        Assert.True(Holds(dosaBatter));
        Assert.False(dosa.isBusy);
        Assert.Equal("Masala Dosa", dosaBatter.foodItem.itemName);
        Drop();

        // appam: batter and vegetables go on together and come back as Appam
        meFoodItem appamBatter = Take(3);
        Take(6);
        Kitchen.Tap(appam);
        Assert.True(appam.isBusy);
        Harness.Wait(3f);
        Kitchen.Tap(appam);
        Assert.True(Holds(appamBatter));
        Assert.Single(Kitchen.Held());
        Assert.Equal(Cooked, appamBatter.currentFoodState);
        Assert.Equal("Appam", appamBatter.foodItem.itemName);
    }

    [Fact]
    public void CoastalSoupDippingAndSaladAndRice()
    {
        Open(EnumCusine.Coastal);
        var kc = (meCoastalKitchenController)Kitchen.Controller;
        meSoupStation crab = Middle<meSoupStation>(4, -4, 0, 3);
        crab.upgrades[0].burningTime = 4;
        crab.iActiveLvl = 3;
        meSoup soup = crab.gameObject.AddComponent<meSoup>();
        kc.stationsColliders[3].obj = kc.stationsColliders[4].obj = crab.gameObject;
        meDipping dipping = Middle<meDippingStation>(6, -2, 0, 2).gameObject.AddComponent<meDipping>();
        kc.dippingStoragePot = new[] { Kitchen.Station<meDippingContainer>(-2, -2).gameObject };
        meSaladAndRiceStation salad = Kitchen.Station<meSaladAndRiceStation>(2, 0), rice = Kitchen.Station<meSaladAndRiceStation>(4, 0);
        salad.stationId = 1;
        rice.stationId = 2;
        kc.specialRawItemSpace = new[] { salad.gameObject, rice.gameObject };
        meDustbin bin = Kitchen.Bin;
        Kitchen.StartLevel(10);

        // soup: raw crab cooks in the pot (busy meanwhile) and comes out as a crab soup drink; squid is refused
        meFoodItem squid = Take(5);
        Kitchen.Tap(soup);
        Assert.Null(On(soup));
        Drop();
        meFoodItem crabRaw = Take(3);
        Kitchen.Tap(soup);
        Assert.Equal(crabRaw, On(soup));
        Assert.True(soup.isBusy);
        Harness.Wait(2.5f);
        Assert.False(soup.isBusy);
        Kitchen.Tap(soup);
        meDrink crabSoup = Kitchen.Held().OfType<meDrink>().Single();
        Assert.Equal(0, crabSoup.pid);
        Assert.False(crabSoup.isSpecialDrink);
        Assert.Null(On(soup));
        Kitchen.Tap(bin);
        Assert.Empty(Kitchen.Held());

        // soup left too long burns; the burnt crab comes back to the hand
        crabRaw = Take(3);
        Kitchen.Tap(soup);
        Harness.Wait(7f);
        Assert.Equal(Burnt, crabRaw.currentFoodState);
        Kitchen.Tap(soup);
        Assert.True(Holds(crabRaw));
        Kitchen.Tap(bin);
        Assert.Empty(Kitchen.Held());

        // dipping: raw squid goes red in 2 s and waits in the dipping pot; the salad station refuses it while raw
        squid = Take(5);
        Kitchen.Tap(salad);
        Assert.Equal(0, squid.coastal_AddOn);
        Kitchen.Tap(dipping);
        Assert.True(dipping.isBusy);
        Harness.Wait(2.5f);
        Assert.False(dipping.isBusy);
        Assert.Equal(squid, kc.dippingStoragePot[0].GetComponentInChildren<meFoodItem>());
        Kitchen.Tap(kc.dippingStoragePot[0].transform);
        Assert.True(Holds(squid));
        Assert.Equal(Cooked, squid.currentFoodState);
        Assert.Equal("Red Squid", squid.foodItem.itemName);

        // salad tops the cooked squid; rice then refuses a dish that already has its topping
        Kitchen.Tap(salad);
        Assert.Equal(1, squid.coastal_AddOn);
        Kitchen.Tap(rice);
        Assert.Equal(1, squid.coastal_AddOn);
    }

    // Coastal level 9, customers coming on their own (no drinks, the level's dish Fish Tawa Fry): those whose order
    // has a topping are seated and served the fried fish topped at the salad or rice station.
    [Fact]
    public void CoastalCustomerWithAToppingIsSeatedAndServed()
    {
        Open(EnumCusine.Coastal);
        var kc = (meCoastalKitchenController)Kitchen.Controller;
        meTawa tawa = Kitchen.Appliance<meTawaStation, meTawa>(1, 0, 0);
        new GameObject("Effects").transform.SetParent(tawa.transform, false);
        tawa.Start();
        meSaladAndRiceStation salad = Kitchen.Station<meSaladAndRiceStation>(2, 0), rice = Kitchen.Station<meSaladAndRiceStation>(4, 0);
        salad.stationId = 1;
        rice.stationId = 2;
        kc.specialRawItemSpace = new[] { salad.gameObject, rice.gameObject };
        kc.stationsColliders[3].obj = kc.stationsColliders[4].obj = tawa.gameObject;
        meCustomerGenerator g = meCustomerGenerator.CGenerator;
        g.firstCustomerDelay = g.spawnDelay = 1;
        g.drinkChance = 0;
        meGameController.CuisineInfo.isRiceTutorialFinished = true;
        Kitchen.StartLevel(9, onPreLevel: () => LevelConfigure.getInstance.levelItems.RemoveAll(i => i.itemId != 1));

        int topped = 0;
        for (int n = 0; n < 10 && topped == 0; n++)
        {
            Harness.Wait(2);
            meCustomer c = Kitchen.Tables.Select(Kitchen.Customer).First(x => x != null && !x.IsAte);
            meCustomerLocation table = Kitchen.TableOf(c);
            int topping = c.getItemObject().coastal_AddOn;
            meFoodItem fish = Cook(1, tawa);
            if (topping != 0) Kitchen.Tap(topping == 1 ? salad : rice);
            Assert.Equal(topping, fish.coastal_AddOn);
            Kitchen.Tap(table, 1f);
            Assert.True(c.IsAte);
            Harness.Wait(3);
            Kitchen.Tap(table);
            topped = topping;
        }
        Assert.NotEqual(0, topped);
    }

    // Coastal level 9, customers coming on their own for a soup: drink id 0 is the crab pot's soup (station 3), 1 the
    // prawn pot's (station 4); each order's recipe names its soup and only that soup is accepted.
    [Fact]
    public void CoastalSoupOrdersAreServedTheirOwnSoup()
    {
        Open(EnumCusine.Coastal);
        KitchenTests.RecipeSlots();
        meSoupStation crabPot = Middle<meSoupStation>(4, -4, 0, 3), prawnPot = Middle<meSoupStation>(5, 4, 0, 3);
        meSoup crab = crabPot.gameObject.AddComponent<meSoup>(), prawn = prawnPot.gameObject.AddComponent<meSoup>();
        Kitchen.Controller.stationsColliders[3].obj = crabPot.gameObject;
        Kitchen.Controller.stationsColliders[4].obj = prawnPot.gameObject;
        ((meCoastalKitchenController)Kitchen.Controller).specialRawItemSpace = new[] { Kitchen.Station<meSaladAndRiceStation>(2, 0).gameObject, Kitchen.Station<meSaladAndRiceStation>(4, 0).gameObject };
        crabPot.upgrades[0].burningTime = prawnPot.upgrades[0].burningTime = 4;
        crabPot.iActiveLvl = 3;
        prawnPot.iActiveLvl = 10;
        meCustomerGenerator g = meCustomerGenerator.CGenerator;
        g.firstCustomerDelay = g.spawnDelay = 1;
        g.drinkChance = 1;
        meGameController.CuisineInfo.isRiceTutorialFinished = true;
        Kitchen.StartLevel(9, onPreLevel: () => LevelConfigure.getInstance.levelItems.Clear());
        Harness.Wait(4);

        // with only the crab pot open at the level every seat orders crab soup; from now on the prawn pot alone is open
        meCustomer first = Kitchen.Customer(Kitchen.Tables[0]);
        Assert.Equal("Crab Soup", Recipe(first));
        crabPot.iActiveLvl = 10;
        prawnPot.iActiveLvl = 5;
        Cook(2, prawn);
        Kitchen.Tap(Kitchen.Tables[0], 0.5f);
        Assert.True(first.isCustomerWantsaDrink());
        Cook(3, crab);
        Kitchen.Tap(Kitchen.Tables[0], 0.5f);
        Assert.False(first.isCustomerWantsaDrink());
        Assert.Equal(1, Kitchen.Held().OfType<meDrink>().Single().pid);
        Harness.Wait(3);
        Kitchen.Tap(Kitchen.Tables[0]);
        Harness.Wait(2);

        meCustomer next = Kitchen.Customer(Kitchen.Tables[0]);
        Assert.Equal("Prawn Soup", Recipe(next));
        Kitchen.Tap(Kitchen.Tables[0], 0.5f);
        Assert.False(next.isCustomerWantsaDrink());
        Assert.Empty(Kitchen.Held());
    }

    // Takes the raw item to the station, leaves it 3 s and takes it back; returns the item taken.
    static meFoodItem Cook(int rawId, Component station)
    {
        meFoodItem raw = Take(rawId);
        Kitchen.Tap(station);
        Harness.Wait(3);
        Kitchen.Tap(station);
        return raw;
    }

    // Holds the customer's order for its recipe, reads the header and closes it.
    static string Recipe(meCustomer c)
    {
        c.PointerDown();
        Harness.Wait(0.6f);
        c.PointerUp();
        string header = UIRoot.root.popups.foodProcess.headerText.text;
        UIRoot.root.popups.foodProcess.OnCloseButton();
        Harness.Wait(1);
        return header;
    }

    [Fact]
    public void FirstBurntFoodStartsTheTrashTutorialAndTheBinEndsIt()
    {
        Open(EnumCusine.Northen);
        meGameController.CuisineInfo.isBurnTutorialFinish = false;
        meFryer fryer = Kitchen.Appliance<meFryingStation, meFryer>(3, -2, 0, slotsField: "fryStationSpace");
        meTandoor tandoor = Kitchen.Appliance<meTandoorStation, meTandoor>(1, -4, 0, slotsField: "tandoorStationSpcae");
        meDustbin bin = Kitchen.Bin;
        DrinkStation(6, 6, 2);
        Kitchen.StartLevel(20);

        meFoodItem samosa = Take(3);
        Kitchen.Tap(fryer);
        Harness.Wait(7f);
        Assert.Equal(Burnt, samosa.currentFoodState);
        Assert.True(UIRoot.root.tutorial.isTrashTutorial);
        Assert.False(tandoor.GetComponent<BoxCollider>().enabled);
        Kitchen.Tap(fryer);
        Assert.True(Holds(samosa));
        Kitchen.Tap(bin);
        Assert.Empty(Kitchen.Held());
        Assert.False(UIRoot.root.tutorial.isTrashTutorial);
        Assert.True(meGameController.CuisineInfo.isBurnTutorialFinish);
        Assert.True(tandoor.GetComponent<BoxCollider>().enabled);
    }

    // A cooked item offered to the tandoor while it holds cooked food and both hands are full: nothing is swapped.
    [Fact]
    public void TandoorKeepsItsFoodWhenOfferedACookedItem()
    {
        Open(EnumCusine.Northen);
        meTandoor tandoor = Kitchen.Appliance<meTandoorStation, meTandoor>(1, -4, 0, slotsField: "tandoorStationSpcae");
        DrinkStation(6, 6, 2);
        Kitchen.StartLevel(20);
        meFoodItem tikka = Cook(1, tandoor);
        meFoodItem second = Take(1);
        Kitchen.Tap(tandoor, 0.5f);
        Take(1);
        Kitchen.Tap(tandoor, 0.5f); // busy: the raw paneer in hand is only matched to the tandoor
        Assert.Equal(Cooking, second.currentFoodState);
        Harness.Wait(3f);
        tandoor.PlaceItemToStation(tikka, false);
        Assert.Equal(second, On(tandoor));
        Assert.True(Holds(tikka));
    }

    // The story lowers the music to its volume and raises it back when it ends, even before the first fade is over.
    [Fact]
    public void MusicFadesToTheGivenVolume()
    {
        Harness.Boot();
        GameObject g = new GameObject("Music");
        g.AddComponent<AudioSource>();
        FadingAudioSource music = g.AddComponent<FadingAudioSource>();
        music.Source.volume = 0.5f;
        music.Fade(0.25f, true);
        Harness.Wait(0.1f);
        Assert.InRange(music.Volume, 0.35f, 0.45f);
        music.Fade(0.5f, false);
        Harness.Wait(1f);
        Assert.Equal(0.5f, music.Volume);
    }
}
