// Stand-in for the Unity engine (UnityEngine.Object and the scene object model); not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;
        string objName = "";

        public string name
        {
            get { Component c = this as Component; return c != null && c.go != null ? c.go.name : objName; }
            set { Component c = this as Component; if (c != null && c.go != null) c.go.name = value; else objName = value; }
        }
        public int GetInstanceID() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && destroyed);
        public override int GetHashCode() => id;
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        internal Object Dup() { Object x = (Object)MemberwiseClone(); x.id = ++lastId; return x; }

        public static Object Instantiate(Object original) => EngineLoop.Clone(original, null, null);
        public static T Instantiate<T>(T original) where T : Object => (T)EngineLoop.Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => EngineLoop.Clone(original, position, rotation);
        public static void Destroy(Object obj, float t = 0f) => EngineLoop.Destroy(obj, t);
        public static void DestroyObject(Object obj, float t = 0f) => EngineLoop.Destroy(obj, t);
        /// <summary>
        /// The allowDestroyingAssets flag is ignored in this stub, so loaded assets are killed like
        /// scene objects, while Unity refuses to destroy an asset unless the flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) => EngineLoop.Kill(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.go;
            // Any object passed here keeps its whole root hierarchy alive, while Unity applies
            // DontDestroyOnLoad only to root GameObjects and warns when given a child.
            if (g != null) g.transform.root.gameObject.keep = true;
        }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        /// <summary>
        /// Only components are searched in this stub, so asking for GameObject or any other
        /// non-component type gives null, while Unity also finds such objects.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (Component c in EngineLoop.comps.ToArray())
                if (!c.destroyed && type.IsInstanceOfType(c) && c.go.activeInHierarchy) return c;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool self = true, asset, unknown, keep;
        /// <summary>
        /// Any string is accepted as a tag here, and FindGameObjectsWithTag with an unknown tag
        /// returns an empty array, while Unity throws for tags not defined in the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name; this.asset = asset;
            // Every object in this stub starts with a RectTransform as its Transform, while Unity
            // gives a plain Transform to objects made in code.
            comps.Add(new RectTransform { go = this });
            EngineLoop.all.Add(this);
        }

        public Transform transform => (Transform)comps[0];
        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && !destroyed && (transform.par == null ? !asset : transform.par.go.activeInHierarchy);
        internal bool InScene => transform.root.go.asset == false;

        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = activeInHierarchy;
            self = value;
            if (was != activeInHierarchy) EngineLoop.Activate(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            if (typeof(Transform).IsAssignableFrom(t)) return transform;
            // Only the first two types named by RequireComponent are added here, while Unity also
            // adds the third.
            foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new[] { r.m_Type0, r.m_Type1 })
                    if (need != null && Own(need) == null) AddComponent(need);
            Component c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            comps.Add(c);
            EngineLoop.Added(c);
            return c;
        }

        Component Own(Type t)
        {
            foreach (Component c in comps) if (t.IsInstanceOfType(c)) return c;
            return null;
        }
        // An object standing for a scene object whose components are unknown gets an engine component on request.
        Component OwnOrMade(Type t, Component found)
        {
            if (found != null || !unknown || t.Assembly != typeof(Object).Assembly || t.IsAbstract || !typeof(Component).IsAssignableFrom(t)) return found;
            return AddComponent(t);
        }
        void Under(Type t, bool inactive, List<Component> into, bool first)
        {
            if (!inactive && !activeInHierarchy) return;
            foreach (Component c in comps) if (t.IsInstanceOfType(c)) { into.Add(c); if (first) return; }
            foreach (Transform k in transform.kids.ToArray()) { if (first && into.Count > 0) return; k.go.Under(t, inactive, into, first); }
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => OwnOrMade(type, Own(type));
        public T GetComponentInChildren<T>(bool includeInactive = false) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            List<Component> l = new List<Component>();
            Under(type, includeInactive, l, true);
            return OwnOrMade(type, l.Count > 0 ? l[0] : null);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<Component> l = new List<Component>();
            Under(typeof(T), includeInactive, l, false);
            return l.ConvertAll(c => (T)(object)c).ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.par)
                if (t.go.activeInHierarchy) { Component c = t.go.Own(typeof(T)); if (c != null) return (T)(object)c; }
            return (T)(object)OwnOrMade(typeof(T), null);
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool got = false;
            if (activeInHierarchy)
                foreach (Component c in comps.ToArray())
                    if (c is MonoBehaviour && !c.destroyed && EngineLoop.Method(c.GetType(), methodName) != null) { got = true; EngineLoop.Call(c, methodName, value); }
            // A missing receiver is written to standard output in this stub, while Unity reports
            // it through its error log.
            if (!got && options == SendMessageOptions.RequireReceiver) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject g in EngineLoop.all.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy || g.name != parts[0] || (name.StartsWith("/") && g.transform.par != null)) continue;
                if (parts.Length == 1) return g;
                Transform t = g.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                if (t != null && t.go.activeInHierarchy) return t.go;
            }
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            EngineLoop.all.FindAll(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started, onEnabled;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type, bool includeInactive = false) => go.GetComponentInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        public bool enabled
        {
            get => on;
            set { if (on != value) { on = value; EngineLoop.EnabledChanged(this); } }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartRoutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            System.Reflection.MethodInfo m = EngineLoop.Method(GetType(), methodName);
            if (m == null) { Console.WriteLine("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return EngineLoop.StartRoutine(this, (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }), methodName);
        }
        public void StopCoroutine(IEnumerator routine) => EngineLoop.StopRoutines(r => r.e == routine && r.mb == this);
        public void StopCoroutine(Coroutine routine) => EngineLoop.StopRoutines(r => r == routine);
        public void StopCoroutine(string methodName) => EngineLoop.StopRoutines(r => r.name == methodName && r.mb == this);
        public void StopAllCoroutines() => EngineLoop.StopRoutines(r => r.mb == this);

        public void Invoke(string methodName, float time) => EngineLoop.AddInvoke(this, methodName, time, 0f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineLoop.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => EngineLoop.CancelInvokes(this, null);
        public void CancelInvoke(string methodName) => EngineLoop.CancelInvokes(this, methodName);
        public bool IsInvoking() => EngineLoop.Invoking(this, null);
        public bool IsInvoking(string methodName) => EngineLoop.Invoking(this, methodName);
    }
}
