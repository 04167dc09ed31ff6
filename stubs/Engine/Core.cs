// Stand-in for the Unity engine's Debug, Application, Screen, PlayerPrefs, Input, WWW, GUI and attributes; not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
namespace UnityEngine
{
    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }

    public static class Debug
    {
        static void Write(string kind, object message) { Console.WriteLine(kind == null ? (message ?? "Null").ToString() : kind + ": " + (message ?? "Null")); }
        public static void Log(object message) => Write(null, message);
        public static void LogWarning(object message) => Write("Warning", message);
        public static void LogError(object message) => Write("Error", message);
        /// <summary>
        /// The context argument is ignored in this stub; Unity uses it to highlight that object in
        /// the Editor.
        /// </summary>
        public static void LogError(object message, Object context) => Write("Error", message);
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static bool isPlaying = true;
        /// <summary>
        /// Fixed at Android in this stub, with reachability fixed at NotReachable, where Unity
        /// reports the running device and its network.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                // Taken from GAME_DATA_PATH or from a folder under the user's home, which is
                // created on each read; Unity chooses a per-platform folder itself.
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game-data");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        /// <summary>
        /// Only printed in this stub; Unity opens the URL.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        /// <summary>
        /// Fixed and writable in this stub, where Unity's Screen size reports the actual display.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string loadedFrom;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static Dictionary<string, object> Prefs
        {
            get
            {
                string f = FilePath;
                if (prefs != null && loadedFrom == f) return prefs;
                prefs = new Dictionary<string, object>(); loadedFrom = f;
                if (File.Exists(f))
                    foreach (string line in File.ReadAllLines(f))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        string k = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                        prefs[k] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
                    }
                return prefs;
            }
        }
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Prefs)
            {
                string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float fv ? fv.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
                sb.Append(t).Append('\t').Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(Uri.EscapeDataString(v)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString());
        }
        /// <summary>
        /// Each set rewrites the whole file at once, where Unity keeps changes in memory until Save
        /// or quit.
        /// </summary>
        static void Set(string key, object value) { Prefs[key] = value; Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>(), keysUpNext = new HashSet<KeyCode>();
        static readonly bool[] mouseDown = new bool[3], mouseUp = new bool[3];
        static Touch[] touchList = new Touch[0];
        public static Vector3 mousePosition;
        public static Touch[] touches => (Touch[])touchList.Clone();
        public static int touchCount => touchList.Length;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        public static bool GetMouseButtonDown(int button) => mouseDown[button];
        public static bool GetMouseButtonUp(int button) => mouseUp[button];

        // Key pressed this frame (GetKeyDown true), released next frame (GetKeyUp true then).
        public static void PressKey(KeyCode key) { keysDown.Add(key); keysUpNext.Add(key); }
        // Mouse button 0 pressed and released at screenPos this frame, with one touch there (phase Began).
        public static void Tap(Vector3 screenPos)
        {
            mousePosition = screenPos;
            mouseDown[0] = true; mouseUp[0] = true;
            touchList = new[] { new Touch { fingerId = 0, position = screenPos, phase = TouchPhase.Began } };
        }
        internal static void EndFrame()
        {
            keysDown.Clear(); keysUp.Clear();
            foreach (KeyCode k in keysUpNext) keysUp.Add(k);
            keysUpNext.Clear();
            Array.Clear(mouseDown); Array.Clear(mouseUp);
            touchList = new Touch[0];
        }
    }

    // A request is done (failed) a second after it is made; until then error is null, as in the engine.
    public class WWW : IEnumerator, IDisposable
    {
        public string url;
        readonly double due = Time.ut + 1;
        /// <summary>
        /// Nothing is sent over the network, and text and data stay empty, where Unity downloads
        /// the URL.
        /// </summary>
        public WWW(string url) { this.url = url; Console.WriteLine("WWW: " + url + " (offline)"); }
        public bool isDone => Time.ut >= due;
        public string error => isDone ? "Cannot resolve destination host" : null;
        public string text => "";
        public string data => "";
        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() => !isDone;
        void IEnumerator.Reset() { }
        public void Dispose() { }
    }

    public static class GUI
    {
        /// <summary>
        /// Draws nothing and never reports a click; Unity's GUI.Button draws the button and returns
        /// true when it is clicked.
        /// </summary>
        public static bool Button(Rect position, string text) => false;
        public static void Box(Rect position, string text) { }
    }

    public abstract class PropertyAttribute : Attribute { public int order { get; set; } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { oldNameValue = oldName; } public string oldNameValue; }
}
