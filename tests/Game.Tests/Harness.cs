using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Each test runs as a fresh launch of the game: its own data folder, the game's statics at their first values,
// and the start's own scene.
public static class Harness
{
    static Dictionary<FieldInfo, object> firstValues;

    public static string DataDir { get; private set; }

    // A new player: an empty data folder, then the start's scene.
    public static void Boot()
    {
        NewDataDir();
        Launch();
    }

    public static void NewDataDir()
    {
        DataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataDir);
    }

    // The next launch of the game on the same data folder.
    public static void Launch()
    {
        ResetStatics();
        EngineLoop.LoadScene(GameScene.Build);
    }

    // Boots a new player and skips the intro story, up to the world map.
    public static void BootToWorldMap()
    {
        Boot();
        Wait(10);
        meMainStory.Instance.SkipStory();
        Wait(2);
    }

    public static void Wait(float seconds) => EngineLoop.Run(seconds);

    public static T Find<T>() where T : Component =>
        EngineLoop.Objects.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

    public static GameObject Active(string name) => GameScene.Active(name);

    public static void Click(string name) => Active(name).GetComponent<Button>().onClick.Invoke();

    static void ResetStatics()
    {
        if (firstValues == null)
        {
            firstValues = new Dictionary<FieldInfo, object>();
            foreach (Type t in typeof(meGameController).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsLiteral) firstValues[f] = f.GetValue(null);
        }
        foreach (KeyValuePair<FieldInfo, object> kv in firstValues) kv.Key.SetValue(null, kv.Value);
        Time.timeScale = 1f;
    }
}
