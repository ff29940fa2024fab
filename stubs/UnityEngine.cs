// Stand-in for the Unity engine (4.6-era API): only the UnityEngine members the game's scripts call,
// plus what the console host needs to play the engine's part (the scene's live objects, the frame
// step, input, and a record of GUI draws, sounds and logs). It renders nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Unlike Unity, == is not overloaded here, so a destroyed object counts as null only
        /// through this bool conversion.
        /// </summary>
        public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.Objects.Where(go => go.activeSelf).SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
        }

        // Copies a GameObject with its components' field values; the copy is live and named "<name>(Clone)".
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Unlike Unity, this accepts only GameObjects and throws InvalidCastException for
            // anything else. The rotation argument is ignored. MemberwiseClone copies components
            // shallowly, so array and reference fields are shared with the original. Unity would
            // also run Awake during the call, while here Awake waits for the next Frame.
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.transform.position = position;
            foreach (Component c in source.components)
                copy.Attach((Component)c.MemberwiseClone());
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Unity destroys at the end of the frame; here the object leaves the scene at once.
            if (!obj) return;
            obj.destroyed = true;
            GameObject go = obj as GameObject;
            if (go == null) return;
            Engine.Objects.Remove(go);
            foreach (Component c in go.components) c.destroyed = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform { gameObject = this, name = name };
            Engine.Objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public void SetActive(bool value) { activeSelf = value; }
        /// <summary>
        /// Transform is not in the component list, so GetComponent&lt;Transform&gt;() gives null
        /// here, unlike Unity, which returns the transform.
        /// </summary>
        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        // The stand-in keeps no hierarchy, so an object's children are itself alone.
        public T[] GetComponentsInChildren<T>() where T : Component { return components.OfType<T>().ToArray(); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
            return Attach((Component)Activator.CreateInstance(type));
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObject.components.FirstOrDefault(c => c.GetType().Name == type); }
        public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class MonoBehaviour : Component
    {
        // Calls the method once, after the delay.
        public void Invoke(string methodName, float time)
        {
            Engine.invocations.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invocations.RemoveAll(i => i.target == this && i.method == methodName);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    public class Transform : Component { public Vector3 position; }

    public class Rigidbody : Component
    {
        public Quaternion rotation = Quaternion.identity;
        public Vector3 velocity;
    }

    public class Camera : Component
    {
        public Matrix4x4 projectionMatrix;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public static Camera main { get { return (Camera)Object.FindObjectOfType(typeof(Camera)); } }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class Texture2D : Object
    {
        public readonly int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class AudioSource : Component
    {
        public static readonly List<string> played = new List<string>();
        public AudioClip clip;
        public float volume = 1f;
        /// <summary>
        /// Records the clip's name and plays nothing. A null clip throws NullReferenceException
        /// here, where Unity would only play no sound.
        /// </summary>
        public void Play() { played.Add(clip.name); }
        public void PlayOneShot(AudioClip clip) { played.Add(clip.name); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 operator *(Vector3 v, float d) { return new Vector3(v.x * d, v.y * d, v.z * d); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        // Degrees about z, then x, then y, as the engine applies Euler angles.
        public Vector3 eulerAngles { set { this = Turn(value.y, 0, 1, 0) * Turn(value.x, 1, 0, 0) * Turn(value.z, 0, 0, 1); } }

        static Quaternion Turn(float degrees, float ax, float ay, float az)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                                  a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                                  a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                                  a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion p = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(p.x, p.y, p.z);
        }
    }

    public struct Matrix4x4
    {
        public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;

        public static Matrix4x4 Ortho(float left, float right, float bottom, float top, float zNear, float zFar)
        {
            return new Matrix4x4 {
                m00 = 2 / (right - left), m03 = -(right + left) / (right - left),
                m11 = 2 / (top - bottom), m13 = -(top + bottom) / (top - bottom),
                m22 = -2 / (zFar - zNear), m23 = -(zFar + zNear) / (zFar - zNear),
                m33 = 1 };
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
        public override string ToString() { return string.Format("({0:0.#}, {1:0.#}, {2:0.#}, {3:0.#})", x, y, width, height); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
    }

    public enum TextAnchor { UpperCenter, MiddleCenter }
    public enum KeyCode { Escape = 27 }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) { return Math.Max(min, Math.Min(max, value)); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
    }

    public static class Time
    {
        public static float time;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
    }

    public static class Screen
    {
        public static int width = 800, height = 480;
        public static bool lockCursor;
    }

    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        // Keys pressed this frame; a key pressed is also held for that frame.
        public static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static float GetAxis(string axisName) { float v; axes.TryGetValue(axisName, out v); return v; }
        public static bool GetKey(KeyCode key) { return pressed.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
    }

    public static class Debug
    {
        public static readonly List<string> lines = new List<string>();
        /// <summary>
        /// Lines are collected for the host to print, not written to any console.
        /// </summary>
        public static void Log(object message) { lines.Add("" + message); }
    }

    public static class Application
    {
        public static string loadedLevelName = "", levelToLoad;
        public static bool quit;
        public static void LoadLevel(string name) { levelToLoad = name; }
        public static void Quit() { quit = true; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public string name = "";
        public int fontSize;
        public TextAnchor alignment;
        public Vector2 contentOffset;
        public GUIStyleState normal = new GUIStyleState();
        public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle(), button = new GUIStyle(), box = new GUIStyle();
        public GUIStyle[] customStyles = new GUIStyle[0];

        public GUIStyle GetStyle(string styleName)
        {
            GUIStyle style = customStyles.FirstOrDefault(s => s.name == styleName);
            if (style == null) Debug.Log("Unable to find style '" + styleName + "' in skin '" + name + "'");
            return style ?? new GUIStyle();
        }
    }

    public static class GUI
    {
        public class Draw
        {
            public string kind, text;
            public Rect rect;
            public override string ToString() { return kind + " " + rect + " \"" + text.Replace("\n", "\\n") + "\""; }
        }

        // The draws of the last OnGUI pass, and a pending click that the first button holding it takes.
        public static readonly List<Draw> drawn = new List<Draw>();
        public static Vector2? click;
        static readonly GUISkin fallback = new GUISkin { name = "default" };
        static GUISkin current;

        public static GUISkin skin { get { return current ? current : fallback; } set { current = value; } }

        static void Record(string kind, Rect rect, string text) { drawn.Add(new Draw { kind = kind, rect = rect, text = text }); }

        public static bool Button(Rect position, string text)
        {
            Record("button", position, text);
            if (click == null || !position.Contains(click.Value)) return false;
            click = null;
            return true;
        }

        /// <summary>
        /// The style is ignored; the button is recorded and hit-tested like a plain one.
        /// </summary>
        public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }
        public static void Label(Rect position, string text) { Record("label", position, text); }
        public static void Box(Rect position, string text) { Record("box", position, text); }
        public static void DrawTexture(Rect position, Texture2D image) { Record("texture", position, image.name); }
    }

    /// <summary>
    /// The host's side of the stand-in: the loaded scene's live objects and one frame of the engine's loop.
    /// </summary>
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
        }

        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();

        public static void Clear()
        {
            foreach (GameObject go in Objects.ToArray()) Object.Destroy(go);
            invocations.Clear();
            awoken.Clear();
            started.Clear();
        }

        static List<MonoBehaviour> Live() { return Objects.Where(go => go.activeSelf).SelectMany(go => go.components).OfType<MonoBehaviour>().ToList(); }

        // One frame of one physics step: Awake, Start, FixedUpdate, Update, the due invocations, then
        // two OnGUI passes (layout and repaint); the draws of the last pass stay in GUI.drawn.
        public static void Frame()
        {
            List<MonoBehaviour> fresh;
            while ((fresh = Live().Where(awoken.Add).ToList()).Count > 0)
                fresh.ForEach(b => Send(b, "Awake"));
            Live().Where(started.Add).ToList().ForEach(b => Send(b, "Start"));
            List<MonoBehaviour> live = Live().Where(started.Contains).ToList();
            // FixedUpdate runs exactly once per frame, unlike Unity, which may run it zero or
            // several times for each rendered frame.
            if (Time.timeScale > 0) live.ForEach(b => Send(b, "FixedUpdate"));
            live.ForEach(b => Send(b, "Update"));
            foreach (Invocation i in invocations.ToArray())
            {
                if (!i.target) { invocations.Remove(i); continue; }
                if (Time.time < i.due - Time.fixedDeltaTime / 2) continue;
                invocations.Remove(i);
                Send(i.target, i.method);
            }
            for (int pass = 0; pass < 2; pass++)
            {
                GUI.drawn.Clear();
                live.ForEach(b => Send(b, "OnGUI"));
            }
            GUI.click = null;
            Input.pressed.Clear();
            Time.time += Time.fixedDeltaTime * Time.timeScale;
        }

        // Calls a script's message by name, public or private, as the engine does; a script's
        // exception is logged and the frame goes on.
        public static bool Send(MonoBehaviour b, string message)
        {
            MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m == null || !b || !b.gameObject.activeSelf) return false;
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
            return true;
        }
    }
}
