// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour and coroutines. No renderer and no physics; Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Engine object model in which objects, components and child transforms live in plain lists
    /// and lifecycle work is passed to Host: AddComponent registers MonoBehaviours in
    /// Host.behaviours, and activating an object or reparenting an active one calls Host.Wake.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Host.Clone(original as GameObject) as T;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Host.Clone(original as GameObject);
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            return copy as T;
        }

        public static void Destroy(Object obj, float t = 0) { Host.Destroy(obj, t); }
        public static void DestroyObject(Object obj) { Host.Destroy(obj, 0); }

        /// <summary>Live components of type T on active objects, in the order they were made.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only MonoBehaviours in Host.behaviours are searched, so a plain component type such
            // as Transform finds nothing, unlike Unity, which returns live components of any type.
            return Host.behaviours.OfType<T>().Where(c => (c as Component).gameObject.activeInHierarchy).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public int layer;
        public readonly Transform transform;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            components.Add(transform);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            if (value) Host.Wake(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (c is MonoBehaviour) Host.behaviours.Add((MonoBehaviour)c);
            if (activeInHierarchy) Host.Wake(this);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        /// <summary>Components of type T on this object and its active children.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            return components.OfType<T>().Concat(transform.children.Where(t => t.gameObject.activeSelf)
                .SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        [SerializeField] Vector3 euler;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // Setting parent keeps localPosition, so the world position shifts by the new
                // parent's position, unlike Unity, whose parent setter keeps the world position.
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                if (gameObject.activeInHierarchy) Host.Wake(gameObject);
            }
        }

        /// <summary>World position; this stand-in places children by offset, without rotation or scale.</summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>Read back normalised to 0-360, as Unity does.</summary>
        public Vector3 localEulerAngles
        {
            get { return new Vector3(Normalise(euler.x), Normalise(euler.y), Normalise(euler.z)); }
            set { euler = value; }
        }

        public Quaternion localRotation
        {
            get { return new Quaternion { eulerAngles = localEulerAngles }; }
            set { euler = value.eulerAngles; }
        }

        static float Normalise(float angle) { return (angle % 360 + 360) % 360; }

        public Transform FindChild(string name) { return children.FirstOrDefault(t => t.name == name); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool enabledSelf = true;
        /// <summary>
        /// Setting enabled only stores the flag, unlike Unity, which also calls OnEnable or
        /// OnDisable.
        /// </summary>
        public bool enabled { get { return enabledSelf; } set { enabledSelf = value; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = Host.Find(GetType(), methodName);
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            return StartCoroutine((IEnumerator)m.Invoke(this, args));
        }

        public void StopCoroutine(Coroutine routine) { Host.coroutines.Remove(routine); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wait;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
