// The start: builds the game's start scene with the game's own classes and hands the engine loop the player's input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
    // The scene's root objects, in the order the start-up needs them (meGameController first: all read its data).
    public static readonly Type[] Roots =
    {
        typeof(meGameController), typeof(mePluginManager), typeof(meAnalyticsManager), typeof(meVideoAdcontroller),
        typeof(meInAppController), typeof(UIRoot), typeof(meAudioController), typeof(LevelConfigure), typeof(meLevelController),
        typeof(meCustomerGenerator), typeof(mePowerUpController), typeof(meDailyChallengeController), typeof(AssignTask),
        typeof(TutorialController), typeof(UIDailyChallengePopUp), typeof(dcOperationManager), typeof(meVFXController),
        typeof(meInGameVFX), typeof(UIProgressiveStoryController), typeof(UIBGScale), typeof(PermissionController), typeof(meMainStory), typeof(UIStory),
        typeof(meCoastalAdons),
    };

    /// <summary>
    /// Runs inside EngineLoop.LoadScene while new components are held, so nothing wakes here; the
    /// fill then sets SceneLayout's fields to the root components made below, and only after that
    /// do objects wake.
    /// </summary>
    public static void Build()
    {
        GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.AddComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
        cam.AddComponent<SceneLayout>();
        foreach (Type t in Roots)
        {
            GameObject go = new GameObject(t.Name);
            if (t == typeof(UIRoot)) go.AddComponent<AudioSource>();
            go.AddComponent(t);
        }
    }

    /// <summary>
    /// For example, "Play" under "Menu" under "Canvas" gives "Canvas/Menu/Play"; a top-level object
    /// gives just its own name.
    /// </summary>
    public static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

    // Active objects in hierarchy order, each with its Text.
    public static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        // Only parentless objects start a walk; Draw reaches the rest through their parents, so
        // each object prints once.
        foreach (GameObject go in EngineLoop.Objects.Where(g => g.transform.parent == null)) Draw(go.transform, sb);
        return sb.ToString();
    }

    static void Draw(Transform t, StringBuilder sb)
    {
        // An inactive object hides its whole subtree, active children included.
        if (!t.gameObject.activeSelf) return;
        // Keeps only a Text on this very object, so a child's label prints on the child's own
        // line, e.g. "Canvas/Menu/Play: Start".
        Text text = t.GetComponentsInChildren<Text>(true).FirstOrDefault(x => x.transform == t);
        sb.AppendLine(text == null ? Path(t) : Path(t) + ": " + text.text);
        foreach (Transform k in t) Draw(k, sb);
    }

    public static GameObject Active(string name) => EngineLoop.Objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

    // Runs one typed command; false once the game quits.
    public static bool Command(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        switch (w[0])
        {
            case "tap":
                // Expects Type.Method; a namespaced type would split into more parts, so only
                // types outside a namespace can be tapped, and any other form prints "no public
                // method".
                string[] tm = w.Length > 1 ? w[1].Split('.') : new string[0];
                Type type = tm.Length == 2 ? typeof(meGameController).Assembly.GetType(tm[0]) : null;
                // Only public methods count; a third word selects a one-parameter overload and its
                // absence a parameterless one, and the first such match wins.
                MethodInfo m = type?.GetMethods().FirstOrDefault(x => x.Name == tm[1] && x.GetParameters().Length == (w.Length > 2 ? 1 : 0));
                if (m == null) { Console.WriteLine("no public method " + string.Join(".", tm) + (w.Length > 2 ? "(argument)" : "()")); break; }
                // The first active object that has the component is the target; the call runs at
                // once, with no frame advanced.
                MonoBehaviour target = EngineLoop.Objects.Where(g => g.activeInHierarchy)
                    .Select(g => (MonoBehaviour)g.GetComponent(type)).FirstOrDefault(c => c != null);
                if (target == null) { Console.WriteLine("no active " + tm[0]); break; }
                // As the engine does for a script callback: an exception is printed and the input goes on.
                try { m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, w.Length > 2 ? new[] { Arg(w[2], m.GetParameters()[0].ParameterType) } : null, null); }
                catch (Exception ex) { Console.WriteLine(ex); }
                break;
            case "click":
                // Runs the onClick listeners directly, with no frame advanced and no mouse input
                // recorded, so Update code never sees this click.
                GameObject b = Active(w[1]);
                if (b == null || b.GetComponent<Button>() == null) Console.WriteLine("no active button " + w[1]);
                else b.GetComponent<Button>().onClick.Invoke();
                break;
            // The key is down during the one frame run here and reads as released in the next
            // frame, e.g. the first frame of a later wait.
            case "key": Input.PressKey(Enum.Parse<KeyCode>(w[1])); EngineLoop.Frame(); break;
            // The tap's press, release and touch last only for the single frame run here.
            case "touch": Input.Tap(new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0)); EngineLoop.Frame(); break;
            // Frames are 1/30 s of unscaled time, so "wait 1" runs 30 frames, even when timeScale
            // is 0.
            case "wait": EngineLoop.Run(float.Parse(w[1])); break;
            case "screen": Console.Write(Screen()); break;
            // Focus is lost before the pause, and resume regains it after unpausing, so the two
            // commands mirror each other's order.
            case "pause": EngineLoop.Send("OnApplicationFocus", false); EngineLoop.Send("OnApplicationPause", true); break;
            case "resume": EngineLoop.Send("OnApplicationPause", false); EngineLoop.Send("OnApplicationFocus", true); break;
            // Main then stops without sending OnApplicationQuit a second time.
            case "quit": EngineLoop.Send("OnApplicationQuit"); return false;
            default: Console.WriteLine("unknown command " + w[0]); break;
        }
        return true;
    }

    /// <summary>
    /// Enums take a member name, and other types go through Convert.ChangeType ("3" gives 3 for an
    /// int); a bad value throws inside the try in Command and is printed.
    /// </summary>
    static object Arg(string s, Type t) => t.IsEnum ? Enum.Parse(t, s) : Convert.ChangeType(s, t);
}

// What the scene file holds beyond the fill's references, set after the fill and before any object wakes: hidden
// panels with their parts under their roots (and under the panel whose code shows them), the splash's loading bar, the
// story panel, the shops' cards with their products, the level pages' snap, the settings and pause menus' own toggles,
// the tutorial's tap-and-hold bar, the daily tasks and their period (a day).
public class SceneLayout : MonoBehaviour
{
    /// <summary>
    /// Set by the scene fill to the in-scene components of these types, which GameScene.Build makes
    /// as roots.
    /// </summary>
    public UIRoot ui;
    public UIStory story;
    public meDailyChallengeController daily;
    public dcOperationManager dailyTimer;

    void Awake()
    {
        // The fill makes each unset GameObject field a child named after the field, so a "root"
        // made that way sits under the object whose component, or a panel class that component
        // holds, declared it. ToArray matters because the loop reparents objects.
        foreach (GameObject root in EngineLoop.Objects.Where(g => g.name == "root" && g != ui.splash.root).ToArray())
        {
            // Hidden before anything wakes, so components under a root get no Awake until the root
            // is shown.
            root.SetActive(false);
            Transform owner = root.transform.parent;
            // Candidate panels are the owner's component itself and the class instances in its
            // fields, with Unity objects and framework types left out. A panel that holds this
            // root has its other parts that sit beside the root moved under it; for example, a
            // closeButton field ends up under root and hides with it.
            foreach (MonoBehaviour c in owner.GetComponentsInChildren<MonoBehaviour>(true).Where(c => c.transform == owner))
                foreach (object panel in Values(c).Where(v => !(v is UnityEngine.Object) && v.GetType().IsClass && v.GetType().Assembly != typeof(object).Assembly).Prepend(c))
                    if (Values(panel).Contains(root))
                        foreach (Transform t in Values(panel).Select(v => (v as GameObject)?.transform ?? (v as Component)?.transform).ToArray())
                            if (t != null && t.parent == owner && t != root.transform) t.SetParent(root.transform, false);
        }
        DestroyImmediate(ui.storyTextPanel);
        ui.storyTextPanel = story.gameObject;
        story.gameObject.SetActive(false);
        // Two tasks per tier: Common pays 100 coins, Rare 200 and Epic 400.
        daily.taskMasterList = new List<meTask>
        {
            Task(0, DailyTaskName.customerServed, "Serve 20 customers", TaskType.Common, 20, 100),
            Task(1, DailyTaskName.collectTip, "Collect 10 tips", TaskType.Common, 10, 100),
            Task(2, DailyTaskName.earnStars, "Earn 6 stars", TaskType.Rare, 6, 200),
            Task(3, DailyTaskName.serveDrink, "Serve 10 drinks", TaskType.Rare, 10, 200),
            Task(4, DailyTaskName.earn3Stars, "Win 3 levels with 3 stars", TaskType.Epic, 3, 400),
            Task(5, DailyTaskName.upgradeDone, "Upgrade 2 items", TaskType.Epic, 2, 400),
        };
        // One day: 24 × 60 × 60 seconds.
        dailyTimer.waitTime = 86400;
        ui.splash.disableTime = 2f;
        ui.splash.LoadiingScreen.SetActive(false);
        ui.splash.loadingObject.SetActive(false);
        ui.popups.gameInfo.startObject.SetActive(false);
        ui.popups.gameInfo.endObject.SetActive(false);
        // The loading screen and the splash now share one object, so the bar added next serves
        // both.
        DestroyImmediate(ui.loadingScreen.root);
        ui.loadingScreen.root = ui.splash.LoadiingScreen;
        Part<Slider>(ui.splash.LoadiingScreen, "loadingBar").gameObject.AddComponent<UIProgressbar>().timeToComplete = 4f;
        Transform timer = ui.hud.worldHud.txTimeSupplyReplnish.transform;
        // Puts a new "supplyTimer" object between the timer text and its old parent;
        // Part<Transform> returns that new object's own Transform.
        timer.SetParent(Part<Transform>(timer.parent.gameObject, "supplyTimer"), false);
        UIShop shop = ui.shop;
        shop.coinData = new[] { Pack(products.goldcoins_1, 500, "500 COINS"), Pack(products.goldcoins_2, 1200, "1200 COINS"), Pack(products.goldcoins_3, 2500, "2500 COINS"), Pack(products.goldcoins_4, 6000, "6000 COINS") };
        shop.SupplyData = new[] { Pack(products.supplies_1, 20, "20 SUPPLIES"), Pack(products.supplies_2, 50, "50 SUPPLIES"), Pack(products.supplies_unlimited, 0, "UNLIMITED") };
        // Makes children coinCard0 to coinCard3 and supplyCard0 to supplyCard2, each filled and
        // woken by Part.
        shop.coinCards = Cards<UIShopCard>(shop.coinShopPanel, "coinCard", 4);
        shop.SupplyCard = Cards<UIShopCard>(shop.supplyShop, "supplyCard", 3);
        Under(shop.supplyShop, shop.SupplyWatchAd, shop.SupplyTextTimer);
        ui.comboShop.combos = new[]
        {
            new ShopCombo { productID = products.combo_1, iPurchaseQuantity_Coins = 2000, iPurchaseQuantity_Supplies = 20 },
            new ShopCombo { productID = products.combo_Diwali_Starter, iPurchaseQuantity_Coins = 5000, iPurchaseQuantity_Supplies = 50 },
        };
        ui.comboShop.comboCards = Cards<UIComboCard>(ui.comboShop.root, "comboCard", 2);
        // Card i takes combo i's product, so both arrays must hold two entries.
        for (int i = 0; i < 2; i++) ui.comboShop.comboCards[i].productID = ui.comboShop.combos[i].productID;
        // Ids follow on from recommended_coin_offer_1: the 30000-coin offer at index 2 gets
        // recommended_coin_offer_1 + 2.
        ui.coinOffer.offers = new[] { 8000, 15000, 30000 }.Select((coins, i) => new DiwaliOfferCoin { productID = products.recommended_coin_offer_1 + i, iPurchaseQuantity_Coins = coins }).ToArray();
        ui.coinOffer.coinOfferCards = Cards<UICoinOfferCard>(ui.coinOffer.root, "offerCard", 3);
        for (int i = 0; i < 3; i++) ui.coinOffer.coinOfferCards[i].productID = ui.coinOffer.offers[i].productID;
        UIPause pause = ui.popups.pausemenu;
        Under(pause.menu.root, pause.quitButton, pause.txHeader, pause.toggleSFX);
        pause.toggleMusic = Part<UIToggle>(pause.menu.root, "toggleMusic");
        UIDailyChallange dc = ui.dailyChallange;
        Under(dc.dailyChallangePanel, dc.ButtonTimerText, dc.NotificationImage, dc.DailyChallangebutton);
        dc.NotificationImage.enabled = false;
        foreach (GameObject shown in new[] { dc.dailyChallangePanel, ui.hud.worldHud.upgradedSupplyIcon, ui.hud.worldHud.unlimitedSupplyIcon, ui.worldMap.settingsButton, ui.worldMap.moreFromEvlara })
            shown.SetActive(false);
        ui.levelSelect.panel.AddComponent<ScrollSnapRect>();
        ui.tutorial.tapAndHoldSlider.AddComponent<Slider>();
        ui.tutorial.tapAndHoldSlider.AddComponent<TapAndHoldProgressBar>();
        UISettingsPanel set = ui.popups.settings;
        set.toggleMusic = Part<UIToggle>(set.root, "toggleMusic");
        set.toggleSFX = Part<UIToggle>(set.root, "toggleSFX");
        set.toggleGPG = Part<UIToggle>(set.root, "toggleGPG");
    }

    /// <summary>
    /// Gives the values of o's instance fields, leaving out fields declared by UnityEngine types
    /// and the base-class private fields that GetFields skips; arrays are flattened one level and
    /// nulls are dropped.
    /// </summary>
    static IEnumerable<object> Values(object o) => o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
        .Where(f => f.DeclaringType.Assembly != typeof(UnityEngine.Object).Assembly).Select(f => f.GetValue(o))
        .SelectMany(v => v is Array a ? a.Cast<object>() : new[] { v }).Where(v => v != null);

    static meTask Task(int id, DailyTaskName task, string text, TaskType type, int quantity, int coins) =>
        new meTask { id = id, name = task.ToString(), taskName = task, description = text, taskType = type, taskQuantity = quantity, cusineNumber = 1, rewardCoinCount = coins };

    static UIShop.ShopCardData Pack(products id, int quantity, string text) =>
        new UIShop.ShopCardData { productID = id, iPurchaseQuantity = quantity, productDescription = text };

    static T[] Cards<T>(GameObject panel, string name, int n) where T : Component => Enumerable.Range(0, n).Select(i => Part<T>(panel, name + i)).ToArray();

    // Moves parts made beside a panel under it, as the scene file holds them.
    static void Under(GameObject panel, params object[] parts)
    {
        foreach (object p in parts) ((p as GameObject)?.transform ?? ((Component)p).transform).SetParent(panel.transform, false);
    }

    /// <summary>
    /// Reuses a T the new child already has, as with Transform. EngineLoop.Fill then fills its
    /// fields, turns Held off and wakes the child if it is active in hierarchy, so parts under a
    /// hidden root wait until the root shows.
    /// </summary>
    static T Part<T>(GameObject parent, string name) where T : Component
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent.transform, false);
        T c = g.GetComponent<T>() ?? g.AddComponent<T>();
        EngineLoop.Fill(g);
        return c;
    }
}

public static class Program
{
    /// <summary>
    /// Echoes each line after "&gt; "; when input ends, OnApplicationQuit is still sent, as quit
    /// would do.
    /// </summary>
    public static void Main()
    {
        EngineLoop.LoadScene(GameScene.Build);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!GameScene.Command(line)) return;
        }
        EngineLoop.Send("OnApplicationQuit");
    }
}
