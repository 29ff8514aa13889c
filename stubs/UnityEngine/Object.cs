// Stand-in for the Unity engine, written from the scripts' calls: objects, components and their
// messages. Unity itself is not rebuilt here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        /// <summary>
        /// Done at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Host.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.Objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.Objects.Add(this);
        }

        public bool active { get { return activeSelf; } set { SetActive(value); } }

        /// <summary>
        /// Sends OnEnable or OnDisable; behaviours first enabled here get Awake too.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            foreach (var behaviour in components.OfType<Behaviour>().ToList())
            {
                if (!value && behaviour.awoken && behaviour.enabled) Host.Send(behaviour, "OnDisable");
                if (value && !Host.building) Host.Wake(behaviour);
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Outside a scene build a behaviour gets Awake and OnEnable at once.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            component.gameObject = this;
            components.Add(component);
            if (component is Behaviour behaviour && activeSelf && !Host.building) Host.Wake(behaviour);
            return component;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.Objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        bool mEnabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (value == mEnabled) return;
                mEnabled = value;
                if (awoken && gameObject.activeSelf) Host.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        // Whether the engine sends this behaviour its per-frame messages.
        internal bool live { get { return awoken && mEnabled && gameObject.activeSelf && !destroyed; } }
    }

    /// <summary>
    /// The engine calls Awake, OnEnable, Start, FixedUpdate, Update, OnGUI, OnDisable,
    /// OnTriggerEnter and OnTriggerExit by name, whatever their access.
    /// </summary>
    public class MonoBehaviour : Behaviour { }

    /// <summary>
    /// No parenting in the stand-in: localPosition is position.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;

        public Vector3 localPosition { get { return position; } set { position = value; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
    }
}
