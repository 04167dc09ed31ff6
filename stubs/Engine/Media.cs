// Stand-in for the Unity engine's assets, renderers, audio, animation, camera and physics raycast; not the engine itself.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width = 2, height = 2;
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        /// <summary>
        /// Out-of-range coordinates are always clamped to the edge. Unity clamps or repeats them
        /// according to the texture's wrap mode, and a new Texture2D repeats by default.
        /// </summary>
        public Color GetPixel(int x, int y) { x = Mathf.Clamp(x, 0, width - 1); y = Mathf.Clamp(y, 0, height - 1); return pixels[y * width + x]; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect, textureRect;
        public Vector2 pivot;
        public Vector4 border;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
            => new Sprite { texture = texture, rect = rect, textureRect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), name = texture != null ? texture.name : "" };
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class RuntimeAnimatorController : Object { }

    public struct AnimatorStateInfo
    {
        public string stateName;
        /// <summary>
        /// Only an exact match with the bare state name passes here. Unity's IsName also accepts
        /// the layer-qualified full path, such as the base layer name, a dot, then the state.
        /// </summary>
        public bool IsName(string name) => stateName == name;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public string currentState = "Default";
        public readonly List<string> triggers = new List<string>();
        public readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        public void Play(string stateName) { currentState = stateName; }
        public void Stop() { }
        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetInteger(string name, int value) { integers[name] = value; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { stateName = currentState };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, isPlaying;
        public float volume = 1f;
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
        /// <summary>
        /// volumeScale is ignored in this stub. Unity scales the one-shot's volume by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider != null ? collider.transform : null;
    }

    public class Camera : Behaviour
    {
        static readonly List<Camera> all = new List<Camera>();
        public Camera() { all.Add(this); }
        public float orthographicSize = 5f;
        public static Camera main
        {
            get
            {
                all.RemoveAll(c => c == null);
                // A camera named "Main Camera" counts here even without the MainCamera tag.
                // Unity's Camera.main goes by the tag alone.
                foreach (Camera c in all)
                    if (c.enabled && c.gameObject.activeInHierarchy && (c.gameObject.tag == "MainCamera" || c.gameObject.name == "Main Camera")) return c;
                return null;
            }
        }
        // Screen and world share x,y: a screen point is the world point under it.
        public Vector3 WorldToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
    }

    public class Collider : Component
    {
        internal static readonly List<Collider> all = new List<Collider>();
        public Collider() { all.Add(this); }
        public bool enabled = true;
        internal virtual bool HitTest(Vector2 p, out float nearZ) { nearZ = 0; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override bool HitTest(Vector2 p, out float nearZ)
        {
            Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(center, s), h = Vector3.Scale(size, s) * 0.5f;
            nearZ = c.z - Math.Abs(h.z);
            return Math.Abs(p.x - c.x) <= Math.Abs(h.x) && Math.Abs(p.y - c.y) <= Math.Abs(h.y);
        }
    }

    public static class Physics
    {
        // A plain 2D hit test: the ray's origin x,y inside an active, enabled collider; the nearest front face wins.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            Collider.all.RemoveAll(c => c == null);
            float best = float.PositiveInfinity;
            foreach (Collider c in Collider.all)
                if (c.enabled && c.gameObject.activeInHierarchy && c.HitTest(new Vector2(ray.origin.x, ray.origin.y), out float z) && z < best)
                {
                    best = z;
                    hitInfo = new RaycastHit { collider = c, point = new Vector3(ray.origin.x, ray.origin.y, z), distance = Math.Abs(z - ray.origin.z) };
                }
            return hitInfo.collider != null;
        }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];
        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            // Each segment is a straight line between neighbouring keys. Unity's curves
            // interpolate with each key's tangents, so in-between values differ. For keys (0, 0)
            // and (2, 10), t = 1 gives 5 here.
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time) return Mathf.Lerp(keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].value;
        }
    }
}
