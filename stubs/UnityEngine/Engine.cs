// Stand-in for the Unity engine, written from the scripts' calls: time, input, GUI, physics,
// rendering, animation and audio parts. Unity itself is not rebuilt here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get { return Host.Step; } }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    /// <summary>
    /// What is held is set by the host for the coming frames.
    /// </summary>
    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>(), wasHeld = new HashSet<string>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return wasHeld.Contains(buttonName) && !held.Contains(buttonName); }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0; }
    }

    public static class GUI
    {
        public static Color color = Color.white;

        /// <summary>
        /// Clicked on the first frame that an input named as its text is held.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            return Input.held.Contains(text) && !Input.wasHeld.Contains(text);
        }

        /// <summary>
        /// Records the texture's colour, at GUI.color's alpha, as what covers the screen this frame.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image)
        {
            Color drawn = ((Texture2D)image).pixels[0];
            drawn.a = color.a;
            Host.Overlay = drawn;
        }
    }

    public enum EventType { Repaint }

    /// <summary>
    /// The host sends OnGUI once a frame, as the repaint event.
    /// </summary>
    public class Event
    {
        public static Event current { get; } = new Event();
        public EventType type { get { return EventType.Repaint; } }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        internal readonly Color[] pixels;
        readonly int mWidth;

        public Texture2D(int width, int height)
        {
            mWidth = width;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            pixels[y * mWidth + x] = color;
        }

        // Uploads to the graphics card in Unity; nothing to do here.
        public void Apply() { }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
    }

    /// <summary>
    /// Falls under gravity and moves by its velocity in the host's physics step.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        public void MovePosition(Vector3 position)
        {
            this.position = position;
        }
    }

    /// <summary>
    /// An axis-aligned box of the given size around its object; every collider is a trigger.
    /// </summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);

        public Vector3 ClosestPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(Mathf.Clamp(position.x, centre.x - size.x / 2, centre.x + size.x / 2),
                Mathf.Clamp(position.y, centre.y - size.y / 2, centre.y + size.y / 2),
                Mathf.Clamp(position.z, centre.z - size.z / 2, centre.z + size.z / 2));
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
    }

    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>
    /// A bool set true enters a state that ends on the next frame, calling OnStateExit on the
    /// controller's behaviours.
    /// </summary>
    public class Animator : Behaviour
    {
        public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        readonly Dictionary<string, bool> mBools = new Dictionary<string, bool>();
        int mEnteredFrame = -1;

        public void SetBool(string name, bool value)
        {
            if (value && !GetBool(name)) mEnteredFrame = Host.FrameCount;
            mBools[name] = value;
        }

        public bool GetBool(string name)
        {
            return mBools.TryGetValue(name, out bool value) && value;
        }

        internal void Tick()
        {
            if (mEnteredFrame < 0 || mEnteredFrame == Host.FrameCount) return;
            mEnteredFrame = -1;
            foreach (var behaviour in behaviours) behaviour.OnStateExit(this, new AnimatorStateInfo(), 0);
        }
    }

    public class AudioClip : Object { }

    /// <summary>
    /// Plays nothing aloud: isPlaying tells whether a player would hear it.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1, pitch = 1;
        public AudioClip clip;
        float mPlayAt = -1;

        public bool isPlaying { get { return mPlayAt >= 0 && Time.time >= mPlayAt; } }

        public void PlayDelayed(float delay)
        {
            mPlayAt = Time.time + delay;
        }
    }

    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    /// <summary>
    /// Linear between its keys and flat beyond the first and last.
    /// </summary>
    public class AnimationCurve
    {
        readonly Keyframe[] mKeys;

        public AnimationCurve(params Keyframe[] keys)
        {
            mKeys = keys;
        }

        public float Evaluate(float time)
        {
            if (time <= mKeys[0].time) return mKeys[0].value;
            for (int i = 1; i < mKeys.Length; ++i)
            {
                Keyframe from = mKeys[i - 1], to = mKeys[i];
                if (time <= to.time) return from.value + (to.value - from.value) * (time - from.time) / (to.time - from.time);
            }
            return mKeys[mKeys.Length - 1].value;
        }
    }
}
