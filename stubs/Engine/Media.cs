// Stand-in for the Unity engine's assets, renderers, audio, animation, camera and physics raycast; not the engine itself.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public int width = 2, height = 2;
        public FilterMode filterMode;
        public TextureWrapMode wrapMode;
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public TextureFormat format = TextureFormat.RGBA32;
        public Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { this.format = format; }
        public Color GetPixel(int x, int y) { x = Mathf.Clamp(x, 0, width - 1); y = Mathf.Clamp(y, 0, height - 1); return pixels[y * width + x]; }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
        public void Apply() { }
        public bool LoadImage(byte[] data) => false;
        public byte[] EncodeToPNG() => new byte[0];
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect, textureRect;
        public Vector2 pivot;
        public Vector4 border;
        public float pixelsPerUnit = 100;
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
            => new Sprite { texture = texture, rect = rect, textureRect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
    }

    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
    }

    public class Shader : Object { public static Shader Find(string name) => new Shader { name = name }; }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
        public int samples = 44100, channels = 1, frequency = 44100;
    }

    public class RuntimeAnimatorController : Object { }

    public struct AnimatorStateInfo
    {
        public string stateName;
        public float normalizedTime, length;
        public bool IsName(string name) => stateName == name;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        public string currentState = "Default";
        public readonly List<string> triggers = new List<string>();
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void Play(string stateName) => Play(stateName, -1, 0f);
        public void Play(string stateName, int layer) => Play(stateName, layer, 0f);
        public void Play(string stateName, int layer, float normalizedTime) { currentState = stateName; }
        public void SetTrigger(string name) { triggers.Add(name); }
        public void ResetTrigger(string name) { triggers.Remove(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { stateName = currentState, length = 1f };
        public void Stop() { }
        public void StartPlayback() { }
        public void StopPlayback() { }
        public void Rebind() { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, playOnAwake = true;
        public float volume = 1f, pitch = 1f, time, spatialBlend;
        public bool isPlaying;
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        public void Play() { isPlaying = true; time = 0; }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void Stop() { isPlaying = false; time = 0; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = clip != null; }
        public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); }
    }

    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            internal ParticleSystem ps;
            public float duration { get { return ps.duration; } set { ps.duration = value; } }
            public bool loop { get { return ps.loop; } set { ps.loop = value; } }
            public Color startColor { get { return ps.startColor; } set { ps.startColor = value; } }
            public float simulationSpeed { get { return ps.simulationSpeed; } set { ps.simulationSpeed = value; } }
        }
        public bool isPlaying, isStopped = true, loop;
        public float duration = 1f, simulationSpeed = 1f;
        public Color startColor = Color.white;
        public MainModule main => new MainModule { ps = this };
        public void Play() { isPlaying = true; isStopped = false; }
        public void Play(bool withChildren) => Play();
        public void Stop() { isPlaying = false; isStopped = true; }
        public void Stop(bool withChildren) => Stop();
        public void Pause() { isPlaying = false; }
        public void Clear() { }
        public void Emit(int count) { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material, sharedMaterial;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public int sortingLayerID;
        public Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }

    public class MeshRenderer : Renderer { }

    public enum TextAlignment { Left, Center, Right }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
        public float characterSize = 1f;
        public TextAnchor anchor;
        public TextAlignment alignment;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal;
        public float distance;
        public Transform transform => collider != null ? collider.transform : null;
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        internal static readonly List<Camera> all = new List<Camera>();
        public Camera() { all.Add(this); }
        public bool orthographic = true;
        public float orthographicSize = 5f, fieldOfView = 60f, depth, nearClipPlane = 0.3f, farClipPlane = 1000f;
        public Color backgroundColor = Color.black;
        public CameraClearFlags clearFlags = CameraClearFlags.SolidColor;
        public int cullingMask = -1;
        public float aspect => (float)Screen.width / Screen.height;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public static Camera main
        {
            get
            {
                all.RemoveAll(c => c == null);
                Camera found = null;
                foreach (Camera c in all)
                    if (c.enabled && c.gameObject.activeInHierarchy && (c.gameObject.tag == "MainCamera" || c.gameObject.name == "Main Camera") && (found == null || c.depth > found.depth)) found = c;
                return found;
            }
        }
        public static Camera current => main;
        public static Camera[] allCameras { get { all.RemoveAll(c => c == null); return all.FindAll(c => c.enabled && c.gameObject.activeInHierarchy).ToArray(); } }
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
        public Vector3 WorldToScreenPoint(Vector3 position) => position;
        public Vector3 ViewportToWorldPoint(Vector3 p) => new Vector3(p.x * Screen.width, p.y * Screen.height, p.z);
        public Vector3 WorldToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        public Vector3 ScreenToViewportPoint(Vector3 p) => WorldToViewportPoint(p);
        public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
    }

    public class Collider : Component
    {
        internal static readonly List<Collider> all = new List<Collider>();
        public Collider() { all.Add(this); }
        public bool enabled = true;
        public bool isTrigger;
        public virtual bool HitTest(Vector2 p, out float nearZ) { nearZ = 0; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public Bounds bounds { get { Vector3 s = transform.lossyScale; return new Bounds(transform.position + Vector3.Scale(center, s), Vector3.Scale(size, s)); } }
        public override bool HitTest(Vector2 p, out float nearZ)
        {
            Bounds b = bounds;
            nearZ = b.center.z - Math.Abs(b.extents.z);
            return p.x >= b.center.x - Math.Abs(b.extents.x) && p.x <= b.center.x + Math.Abs(b.extents.x) && p.y >= b.center.y - Math.Abs(b.extents.y) && p.y <= b.center.y + Math.Abs(b.extents.y);
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;
        public static bool Raycast(Ray ray) => Raycast(ray, out RaycastHit _, float.PositiveInfinity, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, float maxDistance) => Raycast(ray, out RaycastHit _, maxDistance, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(new Ray(origin, direction), out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            Collider.all.RemoveAll(c => c == null);
            float best = float.PositiveInfinity;
            foreach (Collider c in Collider.all)
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy) continue;
                if (c.HitTest(new Vector2(ray.origin.x, ray.origin.y), out float z) && z < best)
                {
                    best = z;
                    hitInfo = new RaycastHit { collider = c, point = new Vector3(ray.origin.x, ray.origin.y, z), normal = Vector3.back, distance = Math.Abs(z - ray.origin.z) };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        static readonly string[] builtin = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string layerName) => Array.IndexOf(builtin, layerName);
        public static string LayerToName(int layer) => layer >= 0 && layer < builtin.Length ? builtin[layer] : "";
        public static int GetMask(params string[] layerNames) { int m = 0; foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
    }

    public class Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
        public static AnimationCurve Linear(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
        public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) => Linear(t0, v0, t1, v1);
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time) return Mathf.Lerp(keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].value;
        }
    }
}
