// Stand-in for the Unity engine (UnityEngine.Object and the scene object model); not the engine itself.
namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class GameObject : Object
    {
    }

    public class Transform : Component
    {
    }

    public class RectTransform : Transform
    {
    }
}
