// Stand-in for the Unity engine (Transform and RectTransform hierarchy); not the engine itself.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform par;
        internal List<Transform> kids = new List<Transform>();
        internal Vector3 lpos, lscale = Vector3.one;
        internal Quaternion lrot = Quaternion.identity;

        public Transform parent { get => par; set => SetParent(value, true); }
        public Transform root { get { Transform t = this; while (t.par != null) t = t.par; return t; } }
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];
        public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();

        public Vector3 localPosition { get => lpos; set => lpos = value; }
        public Vector3 localScale { get => lscale; set => lscale = value; }
        public Quaternion rotation { get => par == null ? lrot : par.rotation * lrot; set => lrot = par == null ? value : Inv(par.rotation) * value; }
        static Quaternion Inv(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
        public Vector3 lossyScale => par == null ? lscale : Vector3.Scale(par.lossyScale, lscale);
        public Vector3 position
        {
            get => par == null ? lpos : par.position + par.rotation * Vector3.Scale(par.lossyScale, lpos);
            set
            {
                if (par == null) { lpos = value; return; }
                Vector3 s = par.lossyScale, d = Inv(par.rotation) * (value - par.position);
                lpos = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == this || p == par) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool was = go.activeInHierarchy;
            if (par != null) par.kids.Remove(this);
            par = p;
            if (p != null) p.kids.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                Vector3 s = p == null ? Vector3.one : p.lossyScale;
                lscale = new Vector3(s.x == 0 ? 0 : scale.x / s.x, s.y == 0 ? 0 : scale.y / s.y, s.z == 0 ? 0 : scale.z / s.z);
            }
            if (was != go.activeInHierarchy) EngineLoop.Activate(go, !was);
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.kids.Find(k => k.go.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string n) => Find(n);
    }

    public class RectTransform : Transform
    {
        internal Vector2 size = new Vector2(100, 100);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta { get => size; set => size = value; }
        public Vector2 anchoredPosition { get => new Vector2(lpos.x, lpos.y); set => lpos = new Vector3(value.x, value.y, lpos.z); }
        /// <summary>
        /// The rect size here is always sizeDelta, even with stretched anchors, while Unity adds
        /// the anchored share of the parent's size.
        /// </summary>
        public Rect rect => new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
    }
}
