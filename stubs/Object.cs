// Stand-in for the Unity engine: objects, components and the object tree, as the game's scripts use them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object equals null and is false, as in Unity.
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aLive = a, bLive = b;
            return aLive && bLive ? ReferenceEquals(a, b) : aLive == bLive;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            Host.destroyQueue.Add(obj);
        }

        /// <summary>
        /// Takes only a GameObject, where Unity also takes a component and keeps that component's
        /// object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied here; Unity also instantiates a component, copying
            // its object.
            Transform source = ((GameObject)(Object)original).transform;
            return Instantiate(original, source.position, source.rotation);
        }

        // Copies the whole tree; fields that point inside it point at the copy's own parts.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree((GameObject)(Object)original, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in map.Values.OfType<Component>())
            {
                for (System.Type type = component.GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && map.TryGetValue(value, out Object own))
                        {
                            field.SetValue(component, own);
                        }
                    }
                }
            }
            Host.Wake(copy);
            return (T)(Object)copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components.Skip(1))
            {
                // MemberwiseClone copies every field shallowly, awoken and started included, so a
                // copy of a woken object gets no Awake or Start, and its arrays and lists stay
                // shared; Unity wakes a copy and gives it its own serialized values.
                map[component] = copy.Attach((Component)component.MemberwiseClone());
            }
            foreach (Transform child in source.transform.children)
            {
                Transform childCopy = CopyTree(child.gameObject, map).transform;
                childCopy.SetParent(copy.transform);
                childCopy.localPosition = child.localPosition;
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, kept, asset;
        internal List<Component> components = new List<Component>();

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            asset = Host.makingAsset;
            transform = Attach(new Transform());
            if (!asset)
            {
                Host.objects.Add(this);
            }
        }

        // An inactive parent hides its children.
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Host.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            Host.Wake(this);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Runs to the first yield at once.
        public void StartCoroutine(IEnumerator routine)
        {
            Host.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal List<Transform> children = new List<Transform>();
        public Quaternion rotation;

        public Transform parent { get; private set; }

        // A child moves with its parent.
        public Vector3 position
        {
            // Ignores rotation and scale, unlike Unity, where a parent's rotation and scale also
            // move its children.
            get { return parent is null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent is null ? value : value - parent.position; }
        }

        // Keeps the world position, as Unity's SetParent does.
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }
    }
}
