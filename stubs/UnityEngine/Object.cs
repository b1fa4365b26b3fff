// A plain stand-in of the Unity engine (not Unity's code): objects, components and their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// This compares references only, so a destroyed object does not equal null here. Unity's
        /// Equals treats a destroyed object as null, as its == does.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// This marks the root of the target's hierarchy, so calling it on a child keeps the whole
        /// tree. Unity's DontDestroyOnLoad only acts on root objects or components on them, and
        /// only warns for others.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            Transform root = ((target as GameObject) ?? ((Component)target).gameObject).transform;
            while (root.parent != null)
                root = root.parent;
            root.gameObject.kept = true;
        }

        /// <summary>The components of that type on active objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();

        /// <summary>
        /// This destroys at once, so the object equals null right after the call. Unity delays
        /// destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object target)
        {
            if (target is GameObject gameObject)
            {
                foreach (GameObject child in gameObject.Subtree())
                {
                    if (child.activeInHierarchy)
                        foreach (Component component in child.components)
                            EngineHost.Deactivate(component);
                    child.destroyed = true;
                    child.components.ForEach(c => c.destroyed = true);
                    GameObject.all.Remove(child);
                }
                gameObject.transform.parent = null;
            }
            else if (target is Component component)
            {
                EngineHost.Deactivate(component);
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        private bool active = true;

        public GameObject(string name = "GameObject", params Type[] components)
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            this.components.Add(transform);
            all.Add(this);
            foreach (Type type in components)
                AddComponent(type);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Gives the new component its serialized defaults; outside a scene load an active object
        /// wakes it at once.
        /// </summary>
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                RectTransform rect = new RectTransform { gameObject = this, name = name };
                rect.Adopt(transform);
                components[components.IndexOf(transform)] = rect;
                transform = rect;
                return rect;
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            component.name = name;
            EngineHost.SetDefaults(component, 0);
            components.Add(component);
            if (!EngineHost.Loading && activeInHierarchy)
                EngineHost.Activate(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            if (value == active)
                return;
            List<GameObject> subtree = Subtree().ToList();
            List<bool> before = subtree.Select(o => o.activeInHierarchy).ToList();
            active = value;
            for (int i = 0; i < subtree.Count; i++)
                if (subtree[i].activeInHierarchy != before[i])
                    foreach (Component component in subtree[i].components.ToArray())
                        if (value)
                            EngineHost.Activate(component);
                        else
                            EngineHost.Deactivate(component);
        }

        /// <summary>Calls the named method on every behaviour of this object that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
                EngineHost.Call(behaviour, methodName, value);
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject gameObject in child.gameObject.Subtree())
                    yield return gameObject;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>The parent's position plus the local one; rotation and scale do not move children.</summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// <summary>
        /// This keeps localPosition, so the world position shifts with the new parent. Unity's
        /// SetParent(parent) and its parent setter keep the world position instead.
        /// </summary>
        public void SetParent(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        internal void Adopt(Transform old)
        {
            localPosition = old.localPosition;
            localScale = old.localScale;
            rotation = old.rotation;
            parent = old.parent;
            old.parent = null;
            foreach (Transform child in old.children.ToArray())
                child.parent = this;
        }
    }

    public class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        /// <summary>Turning a behaviour of an active object on or off sends OnEnable or OnDisable.</summary>
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (this is MonoBehaviour behaviour && behaviour.awoken && gameObject.activeInHierarchy)
                    EngineHost.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
        public void StopAllCoroutines() => EngineHost.StopCoroutines(this);
        public void Invoke(string methodName, float time) => EngineHost.Invoke(this, methodName, time);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T instance = (T)Activator.CreateInstance(typeof(T), true);
            EngineHost.SetDefaults(instance, 0);
            return instance;
        }
    }

    public sealed class Coroutine
    {
    }
}
