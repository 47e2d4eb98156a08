// A plain stand-in for the Unity engine, the host of this game: not the engine. It holds only the
// types and members that src/ calls, plus the player loop (PlayerLoop) that example/ runs. Time is
// simulated at a fixed step; what a person would see or hear is printed.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI { }

namespace UnityEngine {
    public enum KeyCode { None, Escape }
    public enum SystemLanguage { English, French, German, Portuguese, Russian, Spanish, Ukrainian }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static float Distance(Vector3 a, Vector3 b) {
            Vector3 d = a - b;
            return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
        public static Vector3 MoveTowards(Vector3 from, Vector3 to, float maxDelta) {
            float dist = Distance(from, to);
            if (dist <= maxDelta) return to;
            Vector3 d = to - from;
            float k = maxDelta / dist;
            return new Vector3(from.x + d.x * k, from.y + d.y * k, from.z + d.z * k);
        }
    }

    public struct Ray {
        public Vector3 origin;
        public Ray(Vector3 origin) { this.origin = origin; }
    }

    public struct RaycastHit {
        public Collider collider;
    }

    public class Object {
        public string name;
    }

    public class GameObject : Object {
        internal static List<GameObject> all = new List<GameObject>();
        List<Component> m_components = new List<Component>();
        bool m_active = true;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name) {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy {
            get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            if (m_active != value) System.Console.WriteLine((value ? "show " : "hide ") + name);
            m_active = value;
        }

        /// <summary>
        /// Here a MonoBehaviour only joins the behaviour list, and its Awake waits for
        /// PlayerLoop.Load; Unity runs Awake inside AddComponent on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() {
            T c = new T();
            c.gameObject = this;
            m_components.Add(c);
            if (c is MonoBehaviour b) PlayerLoop.behaviours.Add(b);
            return c;
        }

        public T GetComponent<T>() {
            return m_components.OfType<T>().FirstOrDefault();
        }

        /// <summary>The first active object of that name, or null.</summary>
        public static GameObject Find(string name) {
            // A name containing slashes is matched as a whole here, while Unity treats it as a
            // path through the hierarchy.
            return all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        public new string name { get { return gameObject.name; } }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public bool CompareTag(string tag) { return gameObject.tag == tag; }
    }

    /// <summary>Position only, relative to the parent; scale is kept but not applied.</summary>
    public class Transform : Component {
        Transform m_parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position {
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        // A new parent keeps the world position.
        public Transform parent {
            get { return m_parent; }
            set { Vector3 p = position; m_parent = value; position = p; }
        }
    }

    public class MonoBehaviour : Component {
        public void Invoke(string methodName, float time) {
            PlayerLoop.invokes.Add(new PlayerLoop.Call { owner = this, name = methodName, time = Time.time + time });
        }

        public void CancelInvoke() {
            PlayerLoop.invokes.RemoveAll(c => c.owner == this);
        }

        // Runs to the first yield at once, as in Unity.
        public void StartCoroutine(string methodName, object value = null) {
            IEnumerator body = (IEnumerator)PlayerLoop.Call.Run(this, methodName, value == null ? null : new[] { value });
            PlayerLoop.Step(new PlayerLoop.Routine { owner = this, name = methodName, body = body });
        }

        public void StopCoroutine(string methodName) {
            foreach (PlayerLoop.Routine r in PlayerLoop.routines.Where(r => r.owner == this && r.name == methodName)) r.done = true;
            PlayerLoop.routines.RemoveAll(r => r.done);
        }
    }

    /// <summary>A screen point is the world point.</summary>
    public class Camera : Component {
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(position); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    /// <summary>A box around its object's position.</summary>
    public class Collider : Component {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Physics {
        /// <summary>Hits the nearest (lowest z) active collider whose box holds the ray's x and y.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
            hitInfo = new RaycastHit {
                collider = GameObject.all.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider>())
                    .Where(c => c != null
                        && System.Math.Abs(ray.origin.x - c.transform.position.x) <= c.size.x / 2
                        && System.Math.Abs(ray.origin.y - c.transform.position.y) <= c.size.y / 2)
                    .OrderBy(c => c.transform.position.z).FirstOrDefault()
            };
            return hitInfo.collider != null;
        }
    }

    public static class Input {
        public static Vector3 mousePosition;
        public static bool mouseDown, mouseUp;
        public static KeyCode keyDown;
        /// <summary>
        /// The button index is ignored, so every index reads the one simulated press; in Unity, 0,
        /// 1 and 2 are separate buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return mouseDown; }
        public static bool GetMouseButtonUp(int button) { return mouseUp; }
        public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
    }

    public class Animator : Component {
        public void SetBool(string name, bool value) {
            System.Console.WriteLine("anim " + gameObject.name + " " + name + " " + value);
        }
    }

    public class AudioClip : Object {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Component {
        public AudioClip clip;
        public bool loop;
        public void Play() { System.Console.WriteLine("play " + gameObject.name + " " + clip.name); }
        public void Pause() { System.Console.WriteLine("pause " + gameObject.name); }
        public void Stop() { System.Console.WriteLine("stop " + gameObject.name); }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component {
        public Sprite sprite;
        public int sortingOrder;
    }

    /// <summary>In memory, for one run.</summary>
    public static class PlayerPrefs {
        static Dictionary<string, int> values = new Dictionary<string, int>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return values.TryGetValue(key, out int v) ? v : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Application {
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static bool isPlaying = true;
        public static void OpenURL(string url) { System.Console.WriteLine("open " + url); }
        public static void Quit() {
            System.Console.WriteLine("quit");
            isPlaying = false;
        }
    }

    public static class Random {
        static System.Random s_random = new System.Random();
        public static void InitState(int seed) { s_random = new System.Random(seed); }
        public static int Range(int min, int max) { return s_random.Next(min, max); }
    }

    public static class Time {
        /// <summary>
        /// Every frame here is exactly 0.02 s and the loop sets time; in Unity, deltaTime is
        /// measured each frame and time is read-only.
        /// </summary>
        public const float deltaTime = 0.02f;
        public static float time;
    }

    public class WaitForSeconds {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// The host's loop: Load runs every Awake, then every Start; each Frame runs Update of each
    /// behaviour whose object is active in the hierarchy, then the due Invokes, then coroutines.
    /// </summary>
    public static class PlayerLoop {
        public class Call {
            public MonoBehaviour owner;
            public string name;
            public float time;

            public static object Run(object target, string name, object[] args) {
                MethodInfo m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                return m == null ? null : m.Invoke(target, args);
            }
        }

        public class Routine {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public int frame;
            public float time;
            public bool done;
        }

        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Call> invokes = new List<Call>();
        internal static List<Routine> routines = new List<Routine>();
        static int s_frame;
        const float Epsilon = 0.0001f;

        /// <summary>Forgets the last scene and its time; the prefs stay.</summary>
        public static void Reset() {
            GameObject.all.Clear();
            behaviours.Clear();
            invokes.Clear();
            routines.Clear();
            Application.isPlaying = true;
            s_frame = 0;
            Time.time = 0;
        }

        public static void Load() {
            // Awake and Start run here for every behaviour, active or not, while Unity calls them
            // only for objects active in the hierarchy.
            foreach (MonoBehaviour b in behaviours.ToList()) Call.Run(b, "Awake", null);
            foreach (MonoBehaviour b in behaviours.ToList()) Call.Run(b, "Start", null);
        }

        /// <summary>One frame with the Input already set; the press, release and key last this frame only.</summary>
        public static void Frame() {
            s_frame++;
            Time.time = s_frame * Time.deltaTime;
            foreach (MonoBehaviour b in behaviours.ToList()) {
                if (b.gameObject.activeInHierarchy) Call.Run(b, "Update", null);
            }
            foreach (Call c in invokes.Where(c => c.time <= Time.time + Epsilon).OrderBy(c => c.time).ToList()) {
                invokes.Remove(c);
                Call.Run(c.owner, c.name, null);
            }
            foreach (Routine r in routines.ToList()) {
                if (!r.done && s_frame >= r.frame && Time.time + Epsilon >= r.time) Step(r);
            }
            Input.mouseDown = Input.mouseUp = false;
            Input.keyDown = KeyCode.None;
        }

        public static void Wait(float seconds) {
            for (float t = 0; t < seconds - Epsilon; t += Time.deltaTime) Frame();
        }

        // null waits a frame, WaitForSeconds waits simulated time.
        internal static void Step(Routine r) {
            routines.Remove(r);
            if (!r.body.MoveNext() || r.done) return;
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.frame = s_frame + 1;
            r.time = Time.time + (wait == null ? 0 : wait.seconds);
            routines.Add(r);
        }
    }
}
