// Stand-in for the Unity engine: the host's part, which Unity's player does. It keeps the scenes
// and objects, runs frames in Unity's order at a fixed step, with plain physics, and holds the
// input that a player would give. Unity itself is not rebuilt here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public const float Step = 0.02f;
        const float Gravity = 9.81f;

        /// <summary>
        /// Scenes in build order: a name and the code that builds its objects.
        /// </summary>
        public static List<(string name, Action build)> Scenes = new List<(string name, Action build)>();
        public static readonly List<GameObject> Objects = new List<GameObject>();

        /// <summary>
        /// What GUI.DrawTexture drew over the screen this frame; alpha 0 when nothing.
        /// </summary>
        public static Color Overlay { get; internal set; }
        public static int FrameCount { get; private set; }

        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static int? pending;
        internal static int activeScene;
        internal static bool building;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Sets a field by name, private ones too, as a scene file does.
        /// </summary>
        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>
        /// Starts afresh at the named scene, as a new run of the game would: every object goes, kept
        /// ones too, the clock and input are reset, and a first frame loads the scene.
        /// </summary>
        public static void Begin(string scene)
        {
            foreach (var o in Objects.ToList()) Remove(o);
            destroyQueue.Clear();
            touching.Clear();
            Input.wasHeld.Clear();
            Time.time = 0;
            SceneManager.LoadScene(scene);
            Run(1);
        }

        /// <summary>
        /// Holds the input for that many frames: "NAME" holds a button, or clicks the GUI button of
        /// that text, and "NAME=VALUE" sets an axis; what is not named is released.
        /// </summary>
        public static void Run(int frames, params string[] input)
        {
            Input.held.Clear();
            Input.axes.Clear();
            foreach (string item in input)
            {
                string[] parts = item.Split('=');
                if (parts.Length == 2) Input.axes[parts[0]] = float.Parse(parts[1], CultureInfo.InvariantCulture);
                else Input.held.Add(item);
            }
            for (int i = 0; i < frames; ++i) Frame();
        }

        static void Frame()
        {
            if (pending.HasValue) Load();
            foreach (var behaviour in Behaviours(Objects))
            {
                if (behaviour.live && !behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            Each("FixedUpdate");
            Physics();
            Each("Update");
            foreach (var animator in Object.FindObjectsOfType<Animator>()) animator.Tick();
            Overlay = new Color(0, 0, 0, 0);
            Each("OnGUI");
            foreach (var o in destroyQueue.ToList()) Remove(o);
            destroyQueue.Clear();
            Time.time += Step;
            FrameCount++;
            Input.wasHeld = new HashSet<string>(Input.held);
        }

        /// <summary>
        /// Destroys what is not kept, builds the scene, then wakes its objects, so that fields set
        /// while building are in place before Awake.
        /// </summary>
        static void Load()
        {
            foreach (var o in Objects.Where(o => !o.kept).ToList()) Remove(o);
            activeScene = pending.Value;
            pending = null;
            int first = Objects.Count;
            building = true;
            Scenes[activeScene].build();
            building = false;
            foreach (var behaviour in Behaviours(Objects.Skip(first)))
            {
                if (behaviour.gameObject.activeSelf) Wake(behaviour);
            }
            SceneManager.sceneLoaded?.Invoke(SceneManager.GetActiveScene(), LoadSceneMode.Single);
        }

        static void Physics()
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
            {
                Vector3 velocity = body.velocity;
                velocity.y -= Gravity * Step;
                Vector3 position = body.position + velocity * Step;
                // The ground at y = 0 stops a body that lands on it.
                if (position.y <= 0)
                {
                    position.y = 0;
                    velocity = Vector3.zero;
                }
                body.velocity = velocity;
                body.position = position;
            }

            var colliders = Object.FindObjectsOfType<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; ++i)
            {
                for (int j = i + 1; j < colliders.Length; ++j)
                {
                    Vector3 apart = colliders[i].transform.position - colliders[j].transform.position;
                    Vector3 reach = (colliders[i].size + colliders[j].size) * 0.5f;
                    if (Math.Abs(apart.x) < reach.x && Math.Abs(apart.y) < reach.y && Math.Abs(apart.z) < reach.z)
                        now.Add((colliders[i], colliders[j]));
                }
            }
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList()) Trigger("OnTriggerEnter", pair);
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) Trigger("OnTriggerExit", pair);
            touching = now;
        }

        /// <summary>
        /// Each object's behaviours hear of the other's collider, while both are still there.
        /// </summary>
        static void Trigger(string message, (Collider, Collider) pair)
        {
            foreach (var (self, other) in new[] { pair, (pair.Item2, pair.Item1) })
            {
                foreach (var behaviour in Behaviours(new[] { self.gameObject }))
                {
                    if (behaviour.awoken && Present(self) && Present(other)) Send(behaviour, message, other);
                }
            }
        }

        static bool Present(Collider collider)
        {
            return collider != null && collider.gameObject.activeSelf;
        }

        static List<Behaviour> Behaviours(IEnumerable<GameObject> objects)
        {
            return objects.SelectMany(o => o.components).OfType<Behaviour>().ToList();
        }

        static void Each(string message)
        {
            foreach (var behaviour in Behaviours(Objects))
            {
                if (behaviour.live && behaviour.started) Send(behaviour, message);
            }
        }

        internal static void Wake(Behaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled) Send(behaviour, "OnEnable");
        }

        /// <summary>
        /// As in Unity, a script's exception is logged and the frame goes on.
        /// </summary>
        internal static void Send(Behaviour behaviour, string message, params object[] args)
        {
            var key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// A destroyed GameObject takes its components; behaviours that were enabled get OnDisable.
        /// </summary>
        static void Remove(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject gameObject)
            {
                foreach (var component in gameObject.components.ToList()) Remove(component);
                Objects.Remove(gameObject);
            }
            else if (o is Component component)
            {
                if (component is Behaviour behaviour && behaviour.awoken && behaviour.enabled && component.gameObject.activeSelf)
                    Send(behaviour, "OnDisable");
                component.gameObject.components.Remove(component);
            }
            o.destroyed = true;
        }
    }
}
