// Stand-in for the Unity engine (namespace UnityEngine): the objects, components and services that
// the game's scripts call, with Unity's null rules, and the engine's own loop (Engine) that the
// start and the tests drive. A plain stand-in: no rendering, physics or editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object equals null and converts to false.
        public static bool operator ==(Object a, Object b) =>
            a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null || o.destroyed);

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj) Engine.destroyQueue.Add((obj, Time.time + t));
        }

        /// <summary>
        /// The target is cast to GameObject, so passing a component throws here, while Unity keeps
        /// that component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => Engine.kept.Add((GameObject)target);

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        /// <summary>Clones the object with its components and children; fields that point inside the
        /// original point to the matching part of the clone.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = original.CloneTree(map, null);
            clone.name = original.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object v && map.TryGetValue(v, out var n)) f.SetValue(c, n);
            Engine.Enable(clone.Tree());
            return clone;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Deactivating only clears the flag, and no OnDisable runs on the scripts below, while
            // Unity calls OnDisable on each script that was enabled.
            if (activeSelf == value) return;
            activeSelf = value;
            if (value) Engine.Enable(Tree());
        }

        public T AddComponent<T>() where T : Component
        {
            var c = Activator.CreateInstance<T>();
            c.gameObject = this;
            components.Add(c);
            Engine.Enable(new[] { c });
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws a
        /// UnityException.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        /// <summary>The components of this object and of all its children.</summary>
        internal IEnumerable<Component> Tree() => components.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

        internal GameObject CloneTree(Dictionary<Object, Object> map, Transform parent)
        {
            var go = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            map[this] = go;
            map[transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = transform.localPosition;
            go.transform.localRotation = transform.localRotation;
            foreach (var c in components.Skip(1)) go.components.Add((Component)(map[c] = c.CloneFor(go)));
            foreach (var child in transform.children) child.gameObject.CloneTree(map, go.transform);
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool awoken, started;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found) return found;
            return default;
        }

        internal Component CloneFor(GameObject go)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = go;
            c.awoken = c.started = false;
            return c;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);

        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>Setting the parent keeps the world position and rotation, as in Unity.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle);
    }

    public class RectTransform : Component
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// A plain settable field. In Unity, rect is read-only and derived from the size and pivot,
        /// and RectTransform replaces Transform rather than sitting beside it.
        /// </summary>
        public Rect rect;
    }

    public static class RectTransformUtility
    {
        /// <summary>For an overlay canvas (no camera): the screen point relative to the rect's pivot.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Only the position is subtracted. The rect's rotation and scale and the cam argument
            // are ignored, and the result is always true, while Unity transforms the point into
            // the rectangle's space and returns false when the point can't reach the rectangle's
            // plane.
            Vector3 p = rect.transform.position;
            localPoint = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
            return true;
        }
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1);
    }

    public class MeshRenderer : Component
    {
        /// <summary>
        /// A plain field, so reading it returns the shared Material itself, while Unity's material
        /// getter makes and returns a copy for this renderer.
        /// </summary>
        public Material material;
    }

    public class Texture2D : Object
    {
        public int width, height;
        readonly Color[] pixels;
        bool readable = true;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) => readable = !makeNoLongerReadable;

        public Color32[] GetPixels32()
        {
            CheckReadable();
            return pixels.Select(c => new Color32((byte)(c.r * 255), (byte)(c.g * 255), (byte)(c.b * 255), (byte)(c.a * 255))).ToArray();
        }

        public Color GetPixelBilinear(float u, float v)
        {
            CheckReadable();
            float fx = u * width - 0.5f, fy = v * height - 0.5f;
            int x = (int)MathF.Floor(fx), y = (int)MathF.Floor(fy);
            Color P(int px, int py) => pixels[Math.Clamp(py, 0, height - 1) * width + Math.Clamp(px, 0, width - 1)];
            return Color.Lerp(Color.Lerp(P(x, y), P(x + 1, y), fx - x), Color.Lerp(P(x, y + 1), P(x + 1, y + 1), fx - x), fy - y);
        }

        void CheckReadable()
        {
            if (!readable) throw new UnityException("Texture '" + name + "' is not readable: its pixels can't be read from scripts.");
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, name = texture.name };
    }

    public class Animator : Component
    {
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Records a value for any name. Unity also drives the animator's state machine and warns
        /// about a parameter the controller doesn't define.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }

    public class Animation : Component { }
    public class Collider : Component { }
    public class Camera : Component { }
    public class GUITexture : Behaviour { }

    public class ParticleSystem : Component
    {
        public MainModule main = new MainModule { duration = 5f };
        /// <summary>
        /// A settable field that Play sets and nothing clears, while Unity's isPlaying is read-only
        /// and turns false once the system stops.
        /// </summary>
        public bool isPlaying;
        public void Play() => isPlaying = true;

        public struct MainModule
        {
            public float duration;
        }
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// Stays true after Play, while Unity's isPlaying is read-only and turns false when the
        /// clip ends.
        /// </summary>
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SerializeField : Attribute { }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum KeyCode { C, Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>Loads the placeholder Resources/PATH.* beside the program once, and then returns the
        /// same asset, as Unity does; a missing one loads as null. A prefab's file holds its tag on a
        /// line "m_TagString: TAG".</summary>
        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path;
            if (!loaded.TryGetValue(key, out Object asset))
                loaded[key] = asset = Read<T>(path);
            return (T)asset;
        }

        static T Read<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            if (typeof(T) != typeof(GameObject))
            {
                // Any asset type other than GameObject loads as an empty T with only its name set,
                // not with the file's content as Unity loads it.
                var created = (T)Activator.CreateInstance(typeof(T));
                created.name = Path.GetFileName(path);
                return created;
            }
            var prefab = Engine.Prefab(new GameObject(Path.GetFileName(path)));
            foreach (string line in File.ReadAllLines(file))
                if (line.StartsWith("m_TagString: ")) prefab.tag = line.Substring("m_TagString: ".Length);
            return prefab as T;
        }
    }

    public static class PlayerPrefs
    {
        // Kept in PlayerPrefs.txt beside the program, one key a line: key, tab, i or s, tab, value.
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        internal static Dictionary<string, object> prefs;

        static Dictionary<string, object> Prefs => prefs ??= !File.Exists(file) ? new Dictionary<string, object>()
            : File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1] == "i" ? int.Parse(p[2]) : (object)p[2]);

        public static int GetInt(string key) => Prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static string GetString(string key) => Prefs.TryGetValue(key, out object v) && v is string s ? s : "";
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        static void Set(string key, object value)
        {
            if (Equals(Prefs.GetValueOrDefault(key), value)) return;
            Prefs[key] = value;
            Save();
        }

        static void Save() =>
            File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
    }

    /// <summary>The engine's own loop: scenes built by name, the frame (Start, Update, coroutines,
    /// delayed Destroy), input for one frame and trigger contacts.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float at, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();
        static bool loading;
        static int frame;
        internal static string sceneName, pendingScene;

        /// <summary>Scene builders by name; the start registers them.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        /// <summary>Keys and virtual buttons down for the next frame.</summary>
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly HashSet<string> buttons = new HashSet<string>();
        public static bool quit;

        public static void LoadScene(string name)
        {
            Action build = scenes[name];
            foreach (var root in objects.Where(g => g.transform.parent == null && !kept.Contains(g)).ToList()) DestroyNow(root);
            routines.Clear();
            destroyQueue.Clear();
            keys.Clear();
            buttons.Clear();
            sceneName = name;
            loading = true;
            try { build(); }
            finally { loading = false; }
            Enable(objects.SelectMany(g => g.components).ToList());
        }

        /// <summary>Takes an object out of the scene, as a prefab asset: it is never updated nor found.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var c in go.Tree()) objects.Remove(c.gameObject);
            return go;
        }

        /// <summary>Awake (once) and OnEnable for the scripts that have just come alive.</summary>
        internal static void Enable(IEnumerable<Component> components)
        {
            if (loading) return;
            foreach (var m in components.OfType<MonoBehaviour>().ToList())
            {
                if (!m || !m.gameObject.activeInHierarchy) continue;
                if (!m.awoken)
                {
                    m.awoken = true;
                    Call(m, "Awake");
                }
                Call(m, "OnEnable");
            }
        }

        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds;
            Time.time += seconds;
            var alive = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var m in alive.Where(m => m.awoken && !m.started))
                if (m && m.gameObject.activeInHierarchy)
                {
                    m.started = true;
                    Call(m, "Start");
                }
            foreach (var m in alive)
                if (m && m.started && m.gameObject.activeInHierarchy) Call(m, "Update");
            foreach (var r in routines.ToList())
            {
                if (r.frame == frame || Time.time < r.at) continue;
                routines.Remove(r);
                if (r.owner && r.owner.gameObject.activeInHierarchy) Step(r.owner, r.routine);
            }
            foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
            keys.Clear();
            buttons.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        /// <summary>A trigger contact: OnTriggerEnter on the scripts of both objects, each given the
        /// other's Collider; objects without a Collider don't touch.</summary>
        public static void Touch(GameObject a, GameObject b)
        {
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            if (!ca || !cb) return;
            foreach (var m in a.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter", cb);
            foreach (var m in b.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter", ca);
        }

        /// <summary>Runs a coroutine to its next yield; it resumes on a later frame once its wait is over.</summary>
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0f), frame));
        }

        /// <summary>Calls a script's callback; an exception is logged and the loop goes on, as in Unity.</summary>
        static void Call(Component c, string method, params object[] args)
        {
            try
            {
                c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + c.GetType().Name + "." + method + ")");
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                // No OnDisable or OnDestroy runs on the removed scripts, while Unity calls these
                // callbacks when it destroys an object.
                foreach (var c in go.components) c.destroyed = true;
                go.transform.parent = null;
                objects.Remove(go);
                kept.Remove(go);
            }
            obj.destroyed = true;
        }
    }
}
