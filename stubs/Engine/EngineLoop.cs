// Stand-in for the Unity engine (player loop: life cycle, frames, Time, coroutines, Invoke, Destroy, Instantiate, scene fill); not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        internal const float step = 1f / 30f;
        internal static double t, ut;
        public static float timeScale = 1f;
        public static float time => (float)t;
        /// <summary>
        /// Every frame adds a fixed 1/30 s, scaled by timeScale, where Unity's deltaTime is the
        /// measured length of the last frame.
        /// </summary>
        public static float deltaTime => step * timeScale;
        public static float unscaledDeltaTime => step;
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float s; public WaitForSeconds(float seconds) { s = seconds; } }
    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator e;
        internal MonoBehaviour mb;
        internal string name;
        internal int frame;
        internal double at = -1;
        internal bool done;
        internal Coroutine sub, waiter;
    }

    public static class EngineLoop
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Component> comps = new List<Component>();
        static readonly List<Component> made = new List<Component>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        class Inv { public MonoBehaviour mb; public string m; public double due; public float rate; }
        static readonly List<Inv> invokes = new List<Inv>();
        static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Assembly engine = typeof(Object).Assembly;
        static Action scene;
        static bool reload;
        static int holding;

        // While true, components added to objects get no Awake/OnEnable (as during a scene build) until Fill.
        public static bool Held { get; set; }
        static bool held => Held || holding > 0;

        public static IEnumerable<GameObject> Objects => all.Where(g => !g.destroyed && g.InScene).ToArray();

        public static void LoadScene(Action build)
        {
            Clear(true);
            scene = build;
            Build();
        }

        public static void Fill(GameObject root)
        {
            holding++;
            try { foreach (Component c in root.GetComponentsInChildren<Component>(true)) FillFields(c, c, 0); }
            finally { holding--; }
            Held = false;
            made.Clear();
            WakeTree(root);
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.t += Time.deltaTime;
            Time.ut += Time.step;
            foreach (Component c in comps.ToArray())
                if (!c.started && Live(c)) { c.started = true; Call(c, "Start", null); }
            foreach (Component c in comps.ToArray()) if (c.started && Live(c)) Call(c, "Update", null);
            foreach (Inv i in invokes.OrderBy(x => x.due).ToArray())
            {
                if (!invokes.Contains(i) || i.due > Time.t) continue;
                if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
                MethodInfo m = Method(i.mb.GetType(), i.m);
                if (m == null || m.GetParameters().Length > 0) Console.WriteLine("Trying to Invoke method: " + i.mb.GetType().Name + "." + i.m + " couldn't be called.");
                else Call(i.mb, i.m, null);
            }
            StepRoutines();
            foreach (Component c in comps.ToArray()) if (c.started && Live(c)) Call(c, "LateUpdate", null);
            Input.EndFrame();
            foreach (KeyValuePair<Object, double> d in doomed.ToArray())
                if (d.Value <= Time.t) { doomed.Remove(d); Kill(d.Key); }
            if (reload) { reload = false; Clear(false); Build(); }
        }

        public static void Run(float seconds)
        {
            double end = Time.ut + seconds - 1e-6;
            while (Time.ut < end) Frame();
        }

        public static void Send(string method, object arg = null)
        {
            foreach (Component c in comps.ToArray())
                if (!c.destroyed && c.go.InScene && Method(c.GetType(), method) != null) Call(c, method, arg);
        }

        internal static void Reload() => reload = true;

        static bool Live(Component c) => !c.destroyed && c.awoken && (!(c is Behaviour b) || b.on) && c.go.activeInHierarchy;

        static void Clear(bool everything)
        {
            foreach (GameObject g in all.ToArray())
                if (!g.destroyed && g.transform.par == null && !g.asset && (everything || !g.keep)) Kill(g);
            if (!everything) return;
            routines.Clear(); invokes.Clear(); doomed.Clear();
            Time.t = Time.ut = 0; Time.frameCount = 0; Time.timeScale = 1f;
            reload = Held = false;
        }

        static void Build()
        {
            holding++;
            made.Clear();
            try
            {
                scene?.Invoke();
                foreach (Component c in made.ToArray()) if (!c.destroyed) FillFields(c, c, 0);
            }
            finally { holding--; made.Clear(); }
            foreach (GameObject g in all.ToArray()) if (!g.destroyed && g.transform.par == null) WakeTree(g);
            Send("OnApplicationPause", false);
        }

        internal static MethodInfo Method(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
            for (Type x = t; x != null && m == null; x = x.BaseType)
                m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(mi => mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length <= 1)
                    .OrderBy(mi => mi.GetParameters().Length).FirstOrDefault();
            return methods[(t, name)] = m;
        }

        // Runs a script method found by name; an exception is logged and the caller goes on, as in the engine.
        internal static void Call(Component c, string name, object arg)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null) return;
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
                object r = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
                if (r is IEnumerator e && c is MonoBehaviour mb) StartRoutine(mb, e, null);
            }
            catch (Exception ex) { Log(ex); }
        }

        static void Log(Exception ex) => Console.WriteLine(ex);

        internal static void Added(Component c)
        {
            comps.Add(c);
            if (held) made.Add(c);
            else if (c.go.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (!c.awoken) { c.awoken = true; Call(c, "Awake", null); }
            if (!c.destroyed && !c.onEnabled && (!(c is Behaviour b) || b.on) && c.go.activeInHierarchy) { c.onEnabled = true; Call(c, "OnEnable", null); }
        }

        static void Sleep(Component c)
        {
            if (c.onEnabled) { c.onEnabled = false; Call(c, "OnDisable", null); }
        }

        static void WakeTree(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (Component c in g.comps.ToArray()) if (!c.destroyed && g.activeInHierarchy) Wake(c);
            foreach (Transform k in g.transform.kids.ToArray()) WakeTree(k.go);
        }

        internal static void Activate(GameObject g, bool on)
        {
            if (on) { if (!held) WakeTree(g); return; }
            foreach (Component c in g.comps.ToArray())
            {
                Sleep(c);
                if (c is MonoBehaviour mb) StopRoutines(r => r.mb == mb);
            }
            foreach (Transform k in g.transform.kids.ToArray()) if (k.go.self) Activate(k.go, false);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.go == null || !b.go.activeInHierarchy || !b.awoken) return;
            if (b.on) Wake(b); else Sleep(b);
        }

        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator e, string name)
        {
            if (e == null) { Console.WriteLine("NullReferenceException: routine is null"); return null; }
            if (!mb.go.activeInHierarchy)
            {
                Console.WriteLine("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { e = e, mb = mb, name = name };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.sub = null; c.at = -1;
            bool more;
            try { more = c.e.MoveNext(); }
            catch (Exception ex) { Log(ex); more = false; }
            if (c.done) return;
            if (!more)
            {
                c.done = true;
                routines.Remove(c);
                if (c.waiter != null && !c.waiter.done && c.waiter.sub == c) Step(c.waiter);
                return;
            }
            c.frame = Time.frameCount + 1;
            switch (c.e.Current)
            {
                case WaitForSeconds w: c.at = Time.t + w.s; break;
                case Coroutine s: if (!s.done) { c.sub = s; s.waiter = c; } break;
                case IEnumerator e:
                    Coroutine n = new Coroutine { e = e, mb = c.mb, waiter = c };
                    routines.Add(n);
                    Step(n);
                    if (!n.done) c.sub = n;
                    break;
            }
        }

        static void StepRoutines()
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done || c.sub != null) continue;
                if (c.frame > Time.frameCount || (c.at >= 0 && Time.t < c.at)) continue;
                Step(c);
            }
        }

        internal static void StopRoutines(Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in routines.ToArray()) if (!c.done && which(c)) Stop(c);
        }

        static void Stop(Coroutine c)
        {
            c.done = true;
            routines.Remove(c);
            if (c.sub != null && !c.sub.done) Stop(c.sub);
        }

        internal static void AddInvoke(MonoBehaviour mb, string m, float delay, float rate) =>
            invokes.Add(new Inv { mb = mb, m = m, due = Time.t + delay, rate = rate });
        internal static void CancelInvokes(MonoBehaviour mb, string m) => invokes.RemoveAll(i => ReferenceEquals(i.mb, mb) && (m == null || i.m == m));
        internal static bool Invoking(MonoBehaviour mb, string m) => invokes.Exists(i => ReferenceEquals(i.mb, mb) && (m == null || i.m == m));

        internal static void Destroy(Object o, float t)
        {
            if (o) doomed.Add(new KeyValuePair<Object, double>(o, Time.t + t));
        }

        internal static void Kill(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                List<GameObject> tree = new List<GameObject>();
                Tree(g, tree);
                if (g.activeInHierarchy) Activate(g, false);
                foreach (GameObject x in tree) foreach (Component c in x.comps.ToArray()) End(c);
                foreach (GameObject x in tree) x.destroyed = true;
                g.transform.par?.kids.Remove(g.transform);
                all.RemoveAll(x => x.destroyed);
            }
            else if (o is Transform) Console.WriteLine("Destroying the transform component is not permitted. Destroy the game object instead.");
            else if (o is Component c)
            {
                Sleep(c);
                End(c);
                c.go.comps.Remove(c);
            }
            else o.destroyed = true;
            comps.RemoveAll(x => x.destroyed);
        }

        static void End(Component c)
        {
            if (c is MonoBehaviour mb) { StopRoutines(r => r.mb == mb); CancelInvokes(mb, null); }
            if (c.awoken && !c.destroyed) Call(c, "OnDestroy", null);
            c.destroyed = true;
        }

        static void Tree(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (Transform k in g.transform.kids) Tree(k.go, into);
        }

        // Instantiate: copies the hierarchy and its components' fields, remapping references inside it into the copy.
        internal static Object Clone(Object o, Vector3? pos, Quaternion? rot)
        {
            if (!o) throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(o is GameObject) && !(o is Component)) return o.Dup();
            GameObject src = o as GameObject ?? ((Component)o).go;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(src, map);
            copy.name = src.name + "(Clone)";
            foreach (KeyValuePair<object, object> kv in map.ToArray()) if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map);
            copy.transform.lpos = pos ?? src.transform.position;
            copy.transform.lrot = rot ?? src.transform.rotation;
            List<GameObject> tree = new List<GameObject>();
            Tree(copy, tree);
            foreach (GameObject g in tree) foreach (Component c in g.comps) { comps.Add(c); if (held) made.Add(c); }
            if (!held) WakeTree(copy);
            return (Object)map[o];
        }

        static GameObject CopyTree(GameObject s, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(s.name) { tag = s.tag, self = s.self, unknown = s.unknown };
            map[s] = g;
            map[s.transform] = g.transform;
            foreach (Component c in s.comps)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.comps.Add(n);
                map[c] = n;
            }
            foreach (Transform k in s.transform.kids)
            {
                GameObject kg = CopyTree(k.go, map);
                kg.transform.par = g.transform;
                g.transform.kids.Add(kg.transform);
            }
            return g;
        }

        /// <summary>
        /// Copies every instance field, including private non-serialized ones, where Unity's
        /// Instantiate copies only serialized fields and leaves the rest at their defaults.
        /// </summary>
        static void CopyFields(object s, object d, Dictionary<object, object> map)
        {
            for (Type t = s.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!(t == typeof(Transform) && (f.Name == "par" || f.Name == "kids")))
                        f.SetValue(d, Remap(f.GetValue(s), map));
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v is Delegate) return null;
            if (v == null || v is Object || v is string) return v != null && map.TryGetValue(v, out object m) ? m : v;
            if (map.TryGetValue(v, out object done)) return done;
            Type t = v.GetType();
            if (v is Array a && a.Rank == 1)
            {
                Array n = (Array)a.Clone();
                map[v] = n;
                if (!t.GetElementType().IsPrimitive) for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                map[v] = n;
                if (!typeof(Delegate).IsAssignableFrom(t.GetGenericArguments()[0])) foreach (object x in (IList)v) n.Add(Remap(x, map));
                return n;
            }
            if (PlainSerializable(t))
            {
                object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                map[v] = n;
                CopyFields(v, n, map);
                return n;
            }
            return v;
        }

        static bool PlainSerializable(Type t) => t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false)
            && t.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);

        static bool Serializable(Type t) => !t.IsArray && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t) && !(t.IsGenericType && t.Assembly == typeof(object).Assembly)
            && (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || PlainSerializable(t));

        // Scene fill: each unset serialized field is filled as loading a scene would fill it.
        static void FillFields(object o, Component owner, int depth)
        {
            for (Type t = o.GetType(); t != null && t.Assembly != engine && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))) continue;
                    object v = f.GetValue(o);
                    if (v == null) { v = Make(f.FieldType, f.Name, owner, depth); if (v != null) f.SetValue(o, v); }
                    else if (v is Array a && a.Rank == 1 && !f.FieldType.GetElementType().IsValueType && Serializable(f.FieldType.GetElementType()))
                        for (int i = 0; i < a.Length; i++)
                            if (a.GetValue(i) == null) a.SetValue(Make(f.FieldType.GetElementType(), f.Name + i, owner, depth, true), i);
                }
        }

        static object Make(Type ft, string name, Component owner, int depth, bool fresh = false)
        {
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return ft.GetArrayRank() == 1 && Serializable(ft.GetElementType()) ? Array.CreateInstance(ft.GetElementType(), 0) : null;
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                return Serializable(ft.GetGenericArguments()[0]) ? Activator.CreateInstance(ft) : null;
            // An unset GameObject field gets a new child object named after the field, where in
            // Unity an unassigned reference stays null.
            if (ft == typeof(GameObject)) return Child(owner, name);
            if (typeof(Component).IsAssignableFrom(ft))
            {
                if (ft.Assembly != engine)
                {
                    // An unset game-component field takes any in-scene component of that type, or
                    // a new child carrying one; Unity leaves such a field null.
                    Component found = fresh ? null : comps.Find(c => !c.destroyed && ft.IsInstanceOfType(c) && c.go.InScene);
                    if (found != null || ft.IsAbstract) return found;
                    Component n = Child(owner, name).AddComponent(ft);
                    FillFields(n, n, 0);
                    return n;
                }
                // Engine component fields likewise get a new child object in this stub rather than
                // null.
                if (typeof(Transform).IsAssignableFrom(ft)) return Child(owner, name).transform;
                return ft.IsAbstract ? null : Child(owner, name).AddComponent(ft);
            }
            // Other unset asset fields get blank named assets in this stub; in Unity they stay
            // null.
            if (typeof(Object).IsAssignableFrom(ft)) return Blank(ft, name);
            if (PlainSerializable(ft) && depth < 7)
            {
                object n = New(ft);
                FillFields(n, owner, depth + 1);
                return n;
            }
            return null;
        }

        // A blank placeholder asset (Sprite, AudioClip, Material...) named as given.
        internal static Object Blank(Type t, string name)
        {
            if (t.IsAbstract) return null;
            Object o = (Object)New(t);
            if (o.id == 0) o = o.Dup();
            o.name = name;
            return o;
        }

        static object New(Type t) => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
            ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);

        static GameObject Child(Component owner, string name)
        {
            GameObject g = new GameObject(name) { unknown = true };
            g.transform.SetParent(owner.transform, false);
            return g;
        }
    }
}
