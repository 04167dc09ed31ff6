// Stand-in for the Unity engine (Resources, TextAsset, SceneManager); not the engine itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal byte[] data = new byte[0];
        public string text => new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd();
    }

    // Reads the game's data files from the folder Resources beside the build; art and prefabs that are not there load as blank placeholders.
    public static class Resources
    {
        static readonly string[] exts = { ".txt", ".json", ".bytes", ".csv", ".xml", ".html", ".htm", ".yaml", ".fnt" };
        static Dictionary<string, string> files;
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        static Dictionary<string, string> Files()
        {
            if (files != null) return files;
            files = new Dictionary<string, string>();
            string root = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (Directory.Exists(root))
                foreach (string f in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                    if (exts.Contains(Path.GetExtension(f).ToLowerInvariant()))
                        files.TryAdd(Key(Path.ChangeExtension(Path.GetRelativePath(root, f), null)), f);
            return files;
        }
        static string Key(string path) => path.Replace('\\', '/').Trim('/').ToLowerInvariant();

        static TextAsset Text(string key)
        {
            if (!Files().TryGetValue(key, out string f)) return null;
            return new TextAsset { name = Path.GetFileNameWithoutExtension(f), data = File.ReadAllBytes(f) };
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type t = systemTypeInstance;
            string key = Key(path), ck = key + "|" + t.FullName;
            if (cache.TryGetValue(ck, out Object o) && o) return o;
            if (t.IsAssignableFrom(typeof(TextAsset)) && Files().ContainsKey(key)) o = Text(key);
            else if (t == typeof(GameObject) || t == typeof(Object))
                o = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true) { unknown = true };
            else if (typeof(Object).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t) && t != typeof(TextAsset)) o = EngineLoop.Blank(t, path);
            return o == null ? null : cache[ck] = o;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            // Any type that a TextAsset can't be assigned to gives an empty array here, while
            // Unity returns all matching assets under the path.
            if (!typeof(T).IsAssignableFrom(typeof(TextAsset))) return new T[0];
            string key = Key(path);
            return Files().Keys.Where(k => k == key || k.StartsWith(key + "/")).Select(k => (T)(Object)Text(k)).ToArray();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // Loading a scene rebuilds the scene the start built, at the end of the current frame.
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => EngineLoop.Reload();
        public static void LoadScene(string sceneName) => EngineLoop.Reload();
    }
}
