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
        public static bool isDebugBuild = true;
        static void Write(string kind, object message) { Console.WriteLine(kind == null ? (message ?? "Null").ToString() : kind + ": " + (message ?? "Null")); }
        public static void Log(object message) => Write(null, message);
        public static void Log(object message, Object context) => Write(null, message);
        public static void LogWarning(object message) => Write("Warning", message);
        public static void LogWarning(object message, Object context) => Write("Warning", message);
        public static void LogError(object message) => Write("Error", message);
        public static void LogError(object message, Object context) => Write("Error", message);
        public static void LogException(Exception e) => Write("Exception", e);
        public static void LogException(Exception e, Object context) => Write("Exception", e);
        public static void LogFormat(string format, params object[] args) => Write(null, string.Format(format, args));
        public static void LogWarningFormat(string format, params object[] args) => Write("Warning", string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => Write("Error", string.Format(format, args));
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0) { }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { English = 10, Unknown = 43 }

    public static class Application
    {
        public static bool isPlaying = true;
        public static bool isEditor = false;
        public static bool isMobilePlatform = true;
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
        public static string version = "1.0";
        public static string identifier = "com.example.game";
        public static string productName = "Game";
        public static string companyName = "Company";
        public static int targetFrameRate = -1;
        public static bool runInBackground;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game-data");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static string temporaryCachePath => persistentDataPath;
        public static string dataPath => AppContext.BaseDirectory;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);
        public static void Quit() => Console.WriteLine("Application.Quit");
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
        public static float dpi = 420;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
        public static bool fullScreen = true;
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
        static void Set(string key, object value) { Prefs[key] = value; Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
        public int tapCount;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>(), keysUpNext = new HashSet<KeyCode>();
        static readonly bool[] mouseDown = new bool[3], mouseHeld = new bool[3], mouseUp = new bool[3];
        static Touch[] touchList = new Touch[0];
        public static Vector3 mousePosition;
        public static bool multiTouchEnabled = true;
        public static Touch[] touches => (Touch[])touchList.Clone();
        public static int touchCount => touchList.Length;
        public static Touch GetTouch(int index) => touchList[index];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
        public static bool GetMouseButtonDown(int button) => mouseDown[button];
        public static bool GetMouseButtonUp(int button) => mouseUp[button];
        public static bool GetMouseButton(int button) => mouseHeld[button];
        public static float GetAxis(string axisName) => 0f;

        // Key pressed this frame (GetKeyDown and GetKey true), released next frame (GetKeyUp true then).
        public static void PressKey(KeyCode key) { keysDown.Add(key); keysHeld.Add(key); keysUpNext.Add(key); }
        // Mouse button 0 pressed and released at screenPos this frame, with one touch there (phase Began).
        public static void Tap(Vector3 screenPos)
        {
            mousePosition = screenPos;
            mouseDown[0] = true; mouseUp[0] = true;
            touchList = new[] { new Touch { fingerId = 0, position = screenPos, tapCount = 1, phase = TouchPhase.Began } };
        }
        internal static void EndFrame()
        {
            keysDown.Clear(); keysUp.Clear();
            foreach (KeyCode k in keysUpNext) { keysUp.Add(k); keysHeld.Remove(k); }
            keysUpNext.Clear();
            Array.Clear(mouseDown); Array.Clear(mouseUp);
            touchList = new Touch[0];
        }
    }

    public class WWW : IEnumerator, IDisposable
    {
        public string url;
        public WWW(string url) { this.url = url; Console.WriteLine("WWW: " + url + " (offline)"); }
        public WWW(string url, WWWForm form) : this(url) { }
        public WWW(string url, byte[] postData) : this(url) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url) { }
        public bool isDone => true;
        public float progress => 1f;
        public string error => "Cannot resolve destination host";
        public string text => "";
        public string data => "";
        public byte[] bytes => new byte[0];
        public Texture2D texture => new Texture2D(2, 2);
        public Dictionary<string, string> responseHeaders => new Dictionary<string, string>();
        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
        public void Dispose() { }
        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() => false;
        void IEnumerator.Reset() { }
    }

    public class WWWForm
    {
        public readonly Dictionary<string, string> fields = new Dictionary<string, string>();
        public void AddField(string fieldName, string value) { fields[fieldName] = value; }
        public void AddField(string fieldName, int i) { fields[fieldName] = i.ToString(); }
        public Dictionary<string, string> headers => new Dictionary<string, string>();
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text) => false;
        public static void Box(Rect position, string text) { }
        public static void Label(Rect position, string text) { }
    }

    public abstract class PropertyAttribute : Attribute { public int order { get; set; } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; public int order; }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { oldNameValue = oldName; } public string oldNameValue; }
}
