using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// A kitchen as the cuisine prefab held it, built by the test after Harness.BootToWorldMap(); the game loads it, its level and starts it.
public static class Kitchen
{
    public static meKitchenControllerBase Controller => meSectionGeomatry.geomatry.kitchenController;
    public static PlayerController Chef => PlayerController.Player;
    public static meCustomerLocation[] Tables;
    public static meRawItemPlate[] Plates;
    public static meDustbin Bin;
    public static mePowerUpTableStation PowerUpTable;

    // Builds chef, hands, 6 raw plates and 3 tables into the cuisine prefab and loads it as choosing the cuisine does (customers come only by Seat);
    // then the bin and the power-up table, and the tutorial's targets: the first table (stationID 11) at 5, the bin at 6, the power-up table at 7.
    public static void Build(EnumCusine cuisine = EnumCusine.Northen)
    {
        Scenery();
        GameObject chef = Asset("kitchen/Chef");
        chef.AddComponent<PolyNavAgent>().maxSpeed = 20f;
        chef.AddComponent<AudioSource>();
        chef.AddComponent<meContainer>().plates = new[] { Obj("LeftPlate", chef.transform, -0.3f, 0.6f), Obj("RightPlate", chef.transform, 0.3f, 0.6f) };
        PlayerController pc = chef.AddComponent<PlayerController>();
        pc.priyaSkeletonAnimations = new Spine.Unity.SkeletonAnimation[3];
        for (int i = 0; i < 3; i++) pc.priyaSkeletonAnimations[i] = Obj("Skeleton" + i, chef.transform, 0, 0).AddComponent<Spine.Unity.SkeletonAnimation>();
        pc.priyaCharacter = pc.priyaSkeletonAnimations[1];
        EngineLoop.Fill(chef);
        meLevelController lc = meLevelController.instance;
        if (lc.PlayerObject != null) UnityEngine.Object.DestroyImmediate(lc.PlayerObject);
        lc.playerPrefab = chef;
        typeof(meLevelController).GetMethod("InstantiatePlayer", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lc, null);

        GameObject k = Asset(DataConst.getPrefabpath(cuisine));
        k.AddComponent<AudioSource>();
        meSectionGeomatry sg = k.AddComponent<meSectionGeomatry>();
        Type kt = cuisine == EnumCusine.Southern ? typeof(meSouthernKitchenController) : cuisine == EnumCusine.Coastal ? typeof(meCoastalKitchenController) : typeof(meNorthernKitchenController);
        meKitchenControllerBase kc = (meKitchenControllerBase)Obj("Kitchen", k.transform, 0, 0).AddComponent(kt);
        sg.kitchenController = kc;
        sg.playerParent = Obj("PlayerParent", k.transform, 0, 0).transform;
        sg.playerTarget = Obj("PlayerTarget", k.transform, 0, 0).transform;
        kc.platesForRowItem = new GameObject[6];
        for (int i = 0; i < 6; i++) kc.platesForRowItem[i] = Tapable<meRawItemPlate>("Plate" + i, kc.transform, -5 + 2 * i, -4).gameObject;
        kc.customerLocations = new GameObject[3];
        kc.customerSeatsSpace = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            meCustomerLocation loc = Tapable<meCustomerLocation>("Table" + i, kc.transform, -4 + 4 * i, 4);
            loc.locationIndex = i;
            loc.tableRefPoint = Obj("Seat", loc.transform, 0, 1);
            loc.tableRefPoint.AddComponent<meSeat>().location = loc;
            loc.customerCoinsVariations = new GameObject[3];
            for (int c = 0; c < 3; c++) (loc.customerCoinsVariations[c] = Obj("Coins" + c, loc.transform, 0, 0)).SetActive(false);
            (loc.tipObject = Obj("Tip", loc.transform, 0, 0)).SetActive(false);
            loc.tipText = Obj("TipText", loc.tipObject.transform, 0, 0).AddComponent<TextMesh>();
            kc.customerLocations[i] = loc.gameObject;
            kc.customerSeatsSpace[i] = Obj("CustomerSpace" + i, kc.transform, -4 + 4 * i, 5);
        }
        kc.drinks = new[] { new UIDrinkData { id = 0, coins = 5 } };
        kc.decorUpgrades = new UIDecorUpgrades[4];
        for (int i = 0; i < 4; i++) kc.decorUpgrades[i] = new UIDecorUpgrades { type = (DataConst.enDecor)(100 * i + 100), upgrades = new[] { new DecorUpgrade() } };
        EngineLoop.Fill(k);
        meGameController.CurrentCusine = cuisine;
        meGameController.controller.LoadCusineGeomatry();
        Harness.Wait(1.5f);
        Tables = Array.ConvertAll(Controller.customerLocations, g => g.GetComponent<meCustomerLocation>());
        Plates = Array.ConvertAll(Controller.platesForRowItem, g => g.GetComponent<meRawItemPlate>());
        Bin = Station<meDustbin>(8, 0);
        PowerUpTable = Station<mePowerUpTableStation>(8, -2);
        Controller.stationsColliders = new meKitchenControllerBase.StationsColliders[8];
        for (int i = 0; i < 8; i++) Controller.stationsColliders[i] = new meKitchenControllerBase.StationsColliders();
        Controller.stationsColliders[5] = new meKitchenControllerBase.StationsColliders { stationID = 11, obj = Tables[0].gameObject };
        Controller.stationsColliders[6].obj = Bin.gameObject;
        Controller.stationsColliders[7].obj = PowerUpTable.gameObject;
    }

    // Adds a station object T at (x,y) in the kitchen (or under parent): BoxCollider tagged "targetCol", children "pos", "Lock", "Cover", a progress bar.
    public static T Station<T>(float x, float y, Transform parent = null) where T : Component
    {
        EngineLoop.Held = true;
        T s = Tapable<T>(typeof(T).Name, parent ?? Controller.transform, x, y);
        Obj("Lock", s.transform, x, y).SetActive(false);
        Obj("Cover", s.transform, x, y).SetActive(false);
        UIKitchenItemProgress pr = Obj("Progress", s.transform, x, y + 0.6f).AddComponent<UIKitchenItemProgress>();
        pr.childObject = Obj("Bar", pr.transform, x, y + 0.6f);
        pr.progressBar = Obj("ProgressBar", pr.childObject.transform, x, y + 0.6f).AddComponent<ProgressBar>();
        s.gameObject.AddComponent<AudioSource>();
        EngineLoop.Fill(s.gameObject);
        return s;
    }

    // Adds an appliance group G (process id, cook/burn seconds, its slots) with one slot T at (x,y), a tutorial target under its process id;
    // slotsField names the controller's slot array, if any.
    public static T Appliance<G, T>(int processID, float x, float y, int cook = 3, int burn = 4, string slotsField = null) where G : meKitchenItems where T : Component
    {
        EngineLoop.Held = true;
        G g = Obj(typeof(G).Name, Controller.transform, 0, 0).AddComponent<G>();
        g.processID = processID;
        g.defaultValue = Up(cook, burn, 1);
        g.upgrades = new[] { Up(cook, burn, 1) };
        EngineLoop.Fill(g.gameObject);
        T slot = Station<T>(x, y, g.transform);
        if (slot is meStationBase sb)
        {
            sb.processID = processID;
            g.stations = new[] { sb };
            Controller.processingStations = Append(Controller.processingStations, sb);
        }
        Introduce(g.gameObject, processID);
        Controller.stationsColliders = Append(Controller.stationsColliders, new meKitchenControllerBase.StationsColliders { stationID = processID, obj = slot.gameObject });
        Controller.stationObject = Append(Controller.stationObject, (UnityEngine.Object)g.gameObject);
        if (slotsField != null) Controller.GetType().GetField(slotsField).SetValue(Controller, new[] { slot.gameObject });
        Harness.Wait(0.1f);
        return slot;
    }

    // Adds the drink station (process id 6) at (x,y); it fills a drink every `fill` seconds, `capacity` at most, each paying `coins`.
    public static meDrinkStation Drinks(float x, float y, int fill = 2, int capacity = 2, int coins = 5)
    {
        GameObject drink = Asset("kitchen/Drink");
        drink.AddComponent<SpriteRenderer>();
        drink.AddComponent<meDrink>();
        meDrinkStation d = Station<meDrinkStation>(x, y);
        d.processID = 6;
        d.Drink = drink;
        d.initialDrinkPosition = Obj("DrinkPosition", d.transform, x, y).transform;
        d.defaultValue = Up(fill, 0, capacity, coins);
        d.upgrades = new[] { Up(fill, 0, capacity, coins) };
        Introduce(d.gameObject, 6);
        Harness.Wait(0.1f);
        return d;
    }

    // Maps an appliance to its process id (its Activate runs when a level needs it) and marks the id introduced, as a bought appliance is.
    static void Introduce(GameObject appliance, int processID)
    {
        Controller.ApplianceMapping = Append(Controller.ApplianceMapping, new ApplianceIdDuo { Appliance = appliance, StationID = processID });
        if (!meGameController.CuisineInfo.listPIdsIntroduced.Contains(processID)) meGameController.CuisineInfo.listPIdsIntroduced.Add(processID);
    }

    // Loads the level through UILevelSelect.LoadLevel (tutorials marked done), runs onPreLevel on the pre-level screen, presses play, waits until InGame.
    public static void StartLevel(int level, int day = 1, Action onPreLevel = null)
    {
        meGameController.CuisineInfo.listLevelTutorialsFinished.Add(level);
        meGameController.playerDaya.isTapAndHoldTuorialfinished = true;
        UIRoot.root.levelSelect.LoadLevel(day, level);
        Harness.Wait(1f);
        onPreLevel?.Invoke();
        UIRoot.root.preLevelSelect.OnPrelevelSelectPlayButton();
        Harness.Wait(0.5f);
    }

    // Taps the object's world x,y as the player would, then runs frames (the chef walks there and acts on arrival).
    public static void Tap(Component c, float seconds = 1.5f) => Tap(c.transform.position, seconds);
    public static void Tap(Vector3 p, float seconds = 1.5f)
    {
        Input.Tap(new Vector3(p.x, p.y, 0));
        Harness.Wait(seconds);
    }

    // Seats a customer with this order (null: a drink only) at a free table through the generator, waits until the order shows; returns them.
    public static meCustomer Seat(iObjects order, bool drink = false)
    {
        meCustomer[] before = Array.ConvertAll(Tables, Customer);
        meCustomerGenerator.CGenerator.InitCustomer(order, drink);
        Harness.Wait(1.5f);
        for (int i = 0; i < Tables.Length; i++) if (Customer(Tables[i]) != null && before[i] == null) return Customer(Tables[i]);
        return null;
    }

    // The customer seated at this table, or null.
    public static meCustomer Customer(meCustomerLocation table) => table.tableRefPoint.GetComponent<meSeat>().getCustomer();

    // The table where this customer sits.
    public static meCustomerLocation TableOf(meCustomer c) => Array.Find(Tables, t => Customer(t) == c);

    // An order of one dish by item id.
    public static iObjects Order(int itemId) => new iObjects { item = LevelConfigure.getItemByID(itemId) };

    // What the chef holds (food, combos and drinks on both hand plates).
    public static Component[] Held() => Array.FindAll(meContainer.Contain.GetComponentsInChildren<Component>(), c => c is meFoodItem || c is meComboFoodItem || c is meDrink);

    // Scene content the game scene held: raw-item and customer prefabs, VFX pools, HUD table points, stars and feedback, daily tasks, the hidden tap-and-hold slider.
    static void Scenery()
    {
        if (meDailyChallengeController.instace.taskMasterList.Count == 0)
            for (int i = 0; i < 6; i++)
                meDailyChallengeController.instace.taskMasterList.Add(new meTask { id = i, name = "Serve", description = "Serve customers", taskType = TaskType.Common, taskQuantity = 50, cusineNumber = 1, rewardCoinCount = 10 });
        if (meDailyChallengeController.dailyData.avaliableList.Count == 0)
            meDailyChallengeController.dailyData.avaliableList.AddRange(meDailyChallengeController.instace.taskMasterList);
        if (dcOperationManager.instance.waitTime == 0) dcOperationManager.instance.waitTime = 86400;
        meLevelController lc = meLevelController.instance;
        GameObject raw = Asset("kitchen/RawItem");
        raw.AddComponent<SpriteRenderer>(); raw.AddComponent<Animator>(); raw.AddComponent<meFoodItem>();
        lc.rowItemPrefab = raw;
        GameObject cust = Asset("kitchen/Customer");
        cust.AddComponent<AudioSource>();
        meCustomer mc = cust.AddComponent<meCustomer>();
        mc.cWaitingBar = Obj("Bar", Obj("InGameTimer", cust.transform, 0, 1).transform, 0, 0).AddComponent<Slider>();
        mc.customerVFX = new Effects();
        foreach (string e in new[] { "angryEffect", "happyEff", "inEffect", "outEffect" })
        {
            GameObject fx = Obj(e, cust.transform, 0, 0);
            fx.AddComponent<ParticleSystem>();
            fx.SetActive(false);
            typeof(Effects).GetField(e).SetValue(mc.customerVFX, fx);
        }
        mc.customerTipPercent = 20;
        mc.cutomerCuisineSpecificValues = new CustomerVariables[3];
        for (int i = 0; i < 3; i++) mc.cutomerCuisineSpecificValues[i] = new CustomerVariables { customerEatingTime = 1, customerWaitTime = 90, customerOrderTime = 1 };
        EngineLoop.Fill(cust);
        meCustomerGenerator.CGenerator.customerPrefabs = new[] { cust };
        meCustomerGenerator.CGenerator.firstCustomerDelay = meCustomerGenerator.CGenerator.spawnDelay = 1000f;
        meVFXController vfx = meVFXController.vfxController;
        string[] names = { "GreenCheckMark", "FoodPickup", "FoodReady", "BurntFood", "Coin_ToHUD", "supply" };
        vfx.vfxObjectPrefabs = Array.ConvertAll(names, n =>
        {
            GameObject p = Asset("kitchen/" + n);
            p.AddComponent<meEffect>();
            if (n == "Coin_ToHUD" || n == "supply") p.AddComponent<UIFlyToPos>();
            return new meVFXController.VFXObject { vfxPrefab = p, amountToPool = 8 };
        });
        typeof(meVFXController).GetMethod("Start", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vfx, null);
        UIRoot.root.tutorial.tapAndHoldSlider.SetActive(false);
        IngameHud hud = UIRoot.root.hud.ingameHud;
        hud.customerReferencePoint = new GameObject[3];
        hud.starsFill = new GameObject[3];
        UIFeedback fb = Obj("Feedback", hud.root.transform, 0, 0).AddComponent<UIFeedback>();
        fb.feedbackObject = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            hud.customerReferencePoint[i] = Obj("CustomerPoint" + i, hud.root.transform, -4 + 4 * i, 4);
            hud.starsFill[i] = Obj("Star" + i, hud.root.transform, i, 0);
            (fb.feedbackObject[i] = Obj("Feedback" + i, fb.transform, -4 + 4 * i, 4)).SetActive(false);
            Obj("Text", fb.feedbackObject[i].transform, 0, 0).AddComponent<Text>();
        }
    }

    // A fresh blank prefab (an asset: not in the scene until instantiated).
    static GameObject Asset(string path)
    {
        UnityEngine.Object.DestroyImmediate(Resources.Load<GameObject>(path));
        return Resources.Load<GameObject>(path);
    }

    static GameObject Obj(string name, Transform parent, float x, float y)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent, false);
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    static T Tapable<T>(string name, Transform parent, float x, float y) where T : Component
    {
        GameObject g = Obj(name, parent, x, y);
        g.tag = "targetCol";
        g.AddComponent<BoxCollider>();
        Obj("pos", g.transform, x, y - 0.8f);
        return g.AddComponent<T>();
    }

    static Upgrades Up(int cook, int burn, int capacity, int coins = 5) => new Upgrades { processTime = cook, burningTime = burn, capacity = capacity, coinGeneration = coins };

    static X[] Append<X>(X[] a, X x)
    {
        X[] n = new X[(a?.Length ?? 0) + 1];
        a?.CopyTo(n, 0);
        n[n.Length - 1] = x;
        return n;
    }
}
