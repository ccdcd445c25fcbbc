// Stand-in for the Unity engine: only the members that src/ and host/ call. Engine runs one
// frame at a time for the host (messages, coroutines, Invoke, Destroy) and loads the scenes
// that the host's builders make.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        public string name;
        internal bool destroyed;
        internal virtual bool Dead => destroyed;

        /// <summary>
        /// Only a GameObject can be destroyed here: a component makes the cast throw
        /// InvalidCastException, whereas Unity removes just that component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.doomed.Add((GameObject)obj);
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => a is null || a.Dead ? b is null || b.Dead : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => this == other as Object;
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b && !Engine.loading && activeInHierarchy)
                b.Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!Engine.loading && was != activeInHierarchy)
                Engine.Switch(this, value);
        }

        /// <summary>
        /// A message no script handles is silently ignored here, whereas Unity by default logs an
        /// error when a message finds no receiver.
        /// </summary>
        public void SendMessage(string method, object value)
        {
            foreach (var b in GetComponents<MonoBehaviour>())
                b.Call(method, value);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        internal override bool Dead => gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component {
        /// <summary>
        /// Positions here are plain world values. Moving a parent leaves its children where they
        /// are, unlike Unity, where children follow their parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        public Transform parent;

        internal Transform[] children => Engine.objects.Where(g => g.transform.parent == this).Select(g => g.transform).ToArray();
    }

    public class Behaviour : Component {
        /// <summary>
        /// Here enabled is a plain field, so switching it calls neither OnEnable nor OnDisable,
        /// unlike Unity, which calls them when a behaviour is enabled or disabled.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awake, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);

        public void Invoke(string method, float delay) => Engine.calls.Add((this, method, Engine.now + delay));

        internal void Call(string method, object value = null)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Call("Awake");
            }
            Call("OnEnable");
        }
    }

    public class Canvas : Behaviour { }

    public class Collider : Component { }

    public class Rigidbody : Component { }

    public class ConfigurableJoint : Component {
        public Rigidbody connectedBody;
    }

    public class WaitForSeconds(float seconds) {
        internal float seconds = seconds;
    }

    public class AsyncOperation {
        public bool isDone;
        internal string scene;
        internal int frames = 30;
    }

    public static class Time {
        public static float deltaTime;
    }

    public static class Application {
        public static int targetFrameRate = -1;
    }

    public struct Vector3(float x, float y, float z) {
        public float x = x, y = y, z = z;

        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
        public static Vector3 operator /(Vector3 a, float k) => a * (1 / k);
    }

    public struct Quaternion {
        public float x, y, z, w;

        public static Quaternion identity => new Quaternion { w = 1 };

        // Heading about the vertical axis, in degrees; the scripts only turn about that axis.
        public Vector3 eulerAngles => new Vector3(0, (float)((Math.Atan2(y, w) * 360 / Math.PI + 360) % 360), 0);

        // Only the heading of forward counts: the arrow is given a level direction.
        public static Quaternion LookRotation(Vector3 forward)
        {
            double half = Math.Atan2(forward.x, forward.z) / 2;
            return new Quaternion { y = (float)Math.Sin(half), w = (float)Math.Cos(half) };
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            float sign = dot < 0 ? -1 : 1;
            double angle = Math.Acos(Math.Min(dot * sign, 1)), sin = Math.Sin(angle);
            float p = sin < 1e-6 ? 1 - t : (float)(Math.Sin((1 - t) * angle) / sin);
            float q = sign * (sin < 1e-6 ? t : (float)(Math.Sin(t * angle) / sin));
            return new Quaternion { x = p * a.x + q * b.x, y = p * a.y + q * b.y, z = p * a.z + q * b.z, w = p * a.w + q * b.w };
        }
    }

    public struct Color(float r, float g, float b, float a) {
        public float r = r, g = g, b = b, a = a;
    }

    // Kept in a file beside the program, so progress outlasts a restart.
    public static class PlayerPrefs {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;

        /// <summary>
        /// Every SetInt rewrites the whole file at once, whereas Unity writes prefs to disk on quit
        /// or on PlayerPrefs.Save.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
    }

    // Not Unity's: the host's hold on the engine. It registers the scene builders and runs frames.
    public static class Engine {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static List<GameObject> objects = new List<GameObject>(), doomed = new List<GameObject>();
        internal static List<(MonoBehaviour b, IEnumerator e, double at, int frame)> routines = new();
        internal static List<(MonoBehaviour b, string method, double at)> calls = new();
        internal static AsyncOperation loadOp;
        internal static double now;
        internal static bool loading;
        static int frame;

        public static void Frame()
        {
            Time.deltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            now += Time.deltaTime;
            frame++;
            foreach (var g in objects.ToArray())
                foreach (var b in g.GetComponents<MonoBehaviour>())
                    if (g.activeInHierarchy && b.enabled)
                    {
                        if (!b.started)
                        {
                            b.started = true;
                            b.Call("Start");
                        }
                        b.Call("Update");
                    }
            foreach (var r in routines.ToArray())
                if (r.b == null || !r.b.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (frame > r.frame && now >= r.at - 1e-4)
                {
                    routines.Remove(r);
                    Run(r.b, r.e);
                }
            foreach (var c in calls.ToArray())
                if (now >= c.at - 1e-4 && calls.Remove(c) && c.b != null)
                    c.b.Call(c.method);
            foreach (var g in doomed)
                Kill(g);
            doomed.Clear();
            if (loadOp != null && --loadOp.frames == 0)
            {
                var op = loadOp;
                Load(op.scene);
                op.isDone = true;
            }
        }

        // Runs a coroutine up to its next yield: null waits a frame, WaitForSeconds its time.
        internal static void Run(MonoBehaviour b, IEnumerator e)
        {
            if (e.MoveNext())
                routines.Add((b, e, now + (e.Current is WaitForSeconds w ? w.seconds : 0), frame));
        }

        internal static void Switch(GameObject g, bool on)
        {
            foreach (var b in g.GetComponents<MonoBehaviour>())
                if (on)
                    b.Wake();
                else
                    b.Call("OnDisable");
            foreach (var t in g.transform.children)
                if (t.gameObject.activeSelf)
                    Switch(t.gameObject, on);
        }

        static void Kill(GameObject g)
        {
            foreach (var t in g.transform.children)
                Kill(t.gameObject);
            g.destroyed = true;
            objects.Remove(g);
        }

        // Clears the old scene, builds the new one, then wakes what is active.
        internal static void Load(string scene)
        {
            foreach (var g in objects)
                g.destroyed = true;
            objects.Clear();
            routines.Clear();
            calls.Clear();
            loadOp = null;
            loading = true;
            scenes[scene]();
            loading = false;
            foreach (var g in objects.ToArray())
                if (g.transform.parent == null && g.activeSelf)
                    Switch(g, true);
        }
    }
}

namespace UnityEngine.SceneManagement {

    public static class SceneManager {
        /// <summary>
        /// The new scene is built before this call returns, whereas Unity completes LoadScene in
        /// the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.Load(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.loadOp = new AsyncOperation { scene = sceneName };
    }
}

namespace UnityEngine.Events {

    public class UnityEvent {
        Action listeners;

        public void AddListener(Action call) => listeners += call;

        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI {

    public class Text : Behaviour {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Behaviour {
        public float fillAmount;
    }

    public class Button : Behaviour {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
