// A plain stand-in for the Unity engine: the object model (Object, GameObject, Component,
// Behaviour, MonoBehaviour). It holds only what the game, its start and its tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// Compares references only, so a destroyed object is not Equals to null here, unlike
        /// Unity, whose Equals makes the same destroyed-is-null check as ==.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => id;
        /// <summary>
        /// Uses the short type name, unlike Unity, which gives the full one, such as
        /// UnityEngine.GameObject.
        /// </summary>
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Engine.Clone(original, position, rotation);

        public static void Destroy(Object obj, float t = 0f)
        {
            if (!(obj is null)) Engine.destroyQueue.Add((obj, Time.time + t));
        }

        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        public static Object FindObjectOfType(Type type) => Engine.Find(type).FirstOrDefault();
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Find(typeof(T)).Cast<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool wasActive = true;

        public int layer;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy =>
            activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Awake runs at once when the object is active.</summary>
        public Component AddComponent(Type type)
        {
            var component = Attach((Component)Activator.CreateInstance(type, true));
            if (activeInHierarchy) component.Activated();
            return component;
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => transform.GetComponent<T>();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        /// <summary>Called when the component's object becomes active in the hierarchy.</summary>
        internal virtual void Activated() { }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => gameObject.components.FirstOrDefault(type.IsInstanceOfType);
        public Component[] GetComponents(Type type) => gameObject.components.Where(type.IsInstanceOfType).ToArray();

        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));
        public Component GetComponentInChildren(Type type) => GetComponentsInChildren(type).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren(typeof(T)).Cast<T>().ToArray();

        /// <summary>This object first, then its active children depth first.</summary>
        public Component[] GetComponentsInChildren(Type type)
        {
            var result = new List<Component>();
            Collect(transform, type, result);
            return result.ToArray();
        }

        static void Collect(Transform t, Type type, List<Component> result)
        {
            result.AddRange(t.gameObject.components.Where(type.IsInstanceOfType));
            foreach (var child in t.children)
                if (child.gameObject.activeSelf) Collect(child, type, result);
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; !(t is null); t = t.parent)
            {
                var found = t.GetComponent(typeof(T));
                if (!(found is null)) return (T)(object)found;
            }
            return default;
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool isEnabled = true;
        /// <summary>
        /// Setting enabled only stores the flag, whereas Unity also sends OnEnable or OnDisable to
        /// a MonoBehaviour.
        /// </summary>
        public bool enabled { get => isEnabled; set => isEnabled = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override void Activated()
        {
            if (awoken) return;
            awoken = true;
            Engine.Send(this, "Awake");
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// Both arguments are dropped, unlike Unity, whose RangeAttribute keeps them as min and
        /// max.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
}
