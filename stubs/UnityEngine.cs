// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): a plain object model
// and frame loop, with no rendering, physics or sound, holding only the members that the game's
// scripts call. Engine, at the end of this file, is the loop that the example program drives:
// scenes are loaded through builders the example registers, and frames run at a fixed step.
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
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null, as the engine's objects do.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static T Instantiate<T>(T original) where T : Object { return Engine.Clone(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Clone(original, position, rotation);
        }
        public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
        public static void DontDestroyOnLoad(Object obj) { Engine.Keep(obj); }
        /// <summary>
        /// This returns the bare name, unlike Unity's Object.ToString, which adds the type in
        /// brackets after the name.
        /// </summary>
        public override string ToString() { return name; }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal bool prefab;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            var t = new Transform();
            t.gameObject = this;
            components.Add(t);
            Engine.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool value) { Engine.SetActive(this, value); }
        public bool CompareTag(string value) { return tag == value; }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        /// <summary>
        /// This stub also searches inactive objects and children. Unity's overload without
        /// includeInactive only returns components found on active GameObjects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }
        public T AddComponent<T>() where T : Component, new() { return (T)Engine.Attach(this, new T()); }
        public void SendMessage(string methodName, object value = null) { Engine.Send(this, methodName, value, true); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Engine.Send(this, methodName, value, options == SendMessageOptions.RequireReceiver);
        }

        /// <summary>
        /// The name here must match the whole name exactly. Unity's GameObject.Find also accepts a
        /// hierarchy path separated by '/', which this stub does not support.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.First(g => g.name == name && g.activeInHierarchy);
        }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws for an
        /// undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.First(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    /// <summary>No scale or rotation is applied to children: a child's world position is its
    /// parent's plus its local one.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }
        // Reparenting keeps the world position, as the engine does.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                    if (value.gameObject.prefab) Engine.MarkPrefab(gameObject);
                }
                position = world;
            }
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// In this stub enabled is a plain field, so changing it calls neither OnEnable nor
        /// OnDisable. In Unity, setting enabled calls them. The flag is only read when the loop
        /// decides whether Start, Update or those callbacks run.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
    }

    public class Coroutine { }
    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class AsyncOperation : YieldInstruction
    {
        internal readonly string scene;
        internal AsyncOperation(string scene) { this.scene = scene; }
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    [AttributeUsage(AttributeTargets.All)]
    public class SerializeField : Attribute { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
        public static float Distance(Vector2 a, Vector2 b) { return Vector3.Distance(a, b); }
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            return Vector3.MoveTowards(current, target, maxDistanceDelta);
        }
        /// <summary>
        /// This prints three components, with z always 0, because it goes through Vector3. Unity's
        /// Vector2.ToString prints only x and y.
        /// </summary>
        public override string ToString() { return ((Vector3)this).ToString(); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0f) { }
        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return a + (b - a) * t;
        }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 step = target - current;
            float distance = step.magnitude;
            if (distance <= maxDistanceDelta || distance == 0f) return target;
            return current + step * (maxDistanceDelta / distance);
        }
        public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity { get { return new Quaternion { w = 1f }; } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public override string ToString() { return string.Format("RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public override string ToString() { return string.Format("(x:{0:0.###}, y:{1:0.###}, width:{2:0.###}, height:{3:0.###})", x, y, width, height); }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static void InitState(int seed) { generator = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
        /// <summary>
        /// NextDouble never reaches 1, so max is never returned. Unity's float Random.Range
        /// includes max. Range(2f, 5f) gives values from 2 up to, but not including, 5.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
        /// <summary>
        /// This lies in [0, 1) and never reaches 1, whereas Unity's Random.value includes 1.
        /// </summary>
        public static float value { get { return (float)generator.NextDouble(); } }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public enum SystemLanguage { English, Vietnamese }

    public static class Application
    {
        // Read from the LANG setting, as the device's language would be.
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
                return lang.StartsWith("vi", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.Vietnamese : SystemLanguage.English;
            }
        }
        public static void LoadLevel(string name) { Engine.RequestScene(name); }
        public static void Quit()
        {
            Engine.Print("application quit");
            Engine.Quit();
        }
        /// <summary>
        /// This only prints the URL. Unity would open it in the device's browser.
        /// </summary>
        public static void OpenURL(string url) { Engine.Print("open url: " + url); }
    }

    /// <summary>Kept in a plain text file; the PREFS_FILE setting gives its place.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        public static string FilePath = Environment.GetEnvironmentVariable("PREFS_FILE") ?? "playerprefs.txt";

        static Dictionary<string, string> Values()
        {
            if (values == null || loadedFrom != FilePath)
            {
                values = new Dictionary<string, string>();
                loadedFrom = FilePath;
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
            }
            return values;
        }
        static void Write(string key, string value)
        {
            Values()[key] = value;
            // Each Set rewrites the whole file at once, as one key, a tab and the value per line.
            // Unity keeps changes in memory until PlayerPrefs.Save or application quit. Values()
            // rereads the file only when FilePath changes, so edits made to the file by hand while
            // the program runs are not picked up.
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + p.Value));
        }
        public static bool HasKey(string key) { return Values().ContainsKey(key); }
        public static void SetString(string key, string value) { Write(key, value); }
        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Values().TryGetValue(key, out value) ? value : defaultValue;
        }
        public static void SetInt(string key, int value) { Write(key, value.ToString()); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return int.TryParse(GetString(key, null), out value) ? value : defaultValue;
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        /// <summary>A prefab that Load hands out by name, as the engine's Resources folder would.</summary>
        public static void Register(string path, Object asset) { registered[path] = asset; }

        // Text files under Resources/ beside the program come back as TextAsset.
        public static Object Load(string path)
        {
            Object asset;
            if (registered.TryGetValue(path, out asset)) return asset;
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
            string file = Directory.Exists(folder)
                ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
                return camera == null ? null : camera.GetComponent<Camera>();
            }
        }
    }

    public static class LayerMask
    {
        /// <summary>Layer names by index; the example names its own layers (Tutorial).</summary>
        public static readonly string[] names = new string[32];

        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                int layer = NameToLayer(layerName);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, int> integers = new Dictionary<string, int>();
        public void SetInteger(string name, int value) { integers[name] = value; }
        public int GetInteger(string name)
        {
            int value;
            return integers.TryGetValue(name, out value) ? value : 0;
        }
    }

    public class BoxCollider : Behaviour { }
    public class BoxCollider2D : Behaviour { }
    public class MeshRenderer : Behaviour { }

    /// <summary>
    /// The engine's loop. A scene load destroys what is not kept and runs the scene's builder; Awake
    /// and OnEnable run when an object is (first) active, Start before its first Update, Update every
    /// frame, then due Invokes and coroutines in scaled time, then pending Destroys. Each frame is
    /// 1/30 s times Time.timeScale, so runs repeat exactly. Quit sends OnApplicationQuit.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;

        class Routine { public MonoBehaviour owner; public IEnumerator body; public float resumeAt; public int frame; public AsyncOperation op; }
        class Invocation { public MonoBehaviour owner; public string method; public float at; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static string pendingScene;
        static bool building;
        static int suspended;
        static float clock;

        /// <summary>Where the stand-ins print what happens (scenes, audio, dialogs, URLs).</summary>
        public static Action<string> Output = Console.WriteLine;
        public static bool QuitRequested;
        public static string Scene { get; private set; }

        public static void Print(string line) { Output(line); }
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void PressKey(KeyCode key) { Input.down.Add(key); }

        /// <summary>Live scene objects in creation order: no prefabs, nothing destroyed.</summary>
        public static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed).ToList(); }
        // The scripts' per-frame lookups scan the live objects without copying them.
        internal static GameObject First(Func<GameObject, bool> match) { return objects.FirstOrDefault(g => !g.destroyed && match(g)); }

        /// <summary>Drops every object, kept ones too, and all timers: a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) DestroyNow(g);
            objects.Clear(); routines.Clear(); invocations.Clear(); destroys.Clear(); loads.Clear();
            Input.down.Clear();
            pendingScene = null; QuitRequested = false; Scene = null;
            Time.timeScale = 1f; clock = 0f;
        }

        public static void LoadScene(string name)
        {
            pendingScene = null;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(g);
            objects.RemoveAll(g => g.destroyed);
            Time.timeSinceLevelLoad = 0f;
            Scene = name;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (GameObject g in objects.ToList()) Awaken(g);
            Print("scene loaded: " + name);
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            clock += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            List<MonoBehaviour> running = Behaviours();
            foreach (MonoBehaviour b in running)
                if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in running)
                if (b.started && Runs(b)) Call(b, "Update");
            foreach (Invocation due in invocations.Where(i => i.at <= clock).ToList())
            {
                invocations.Remove(due);
                if (!due.owner.destroyed) Call(due.owner, due.method);
            }
            foreach (Routine r in routines.ToList())
                if ((r.op == null ? clock >= r.resumeAt : r.op.isDone) && Time.frameCount > r.frame) Step(r);
            foreach (AsyncOperation op in loads.ToList())
            {
                op.progress = Math.Min(0.9f, op.progress + 0.1f);
                if (op.allowSceneActivation && op.progress >= 0.9f)
                {
                    loads.Remove(op);
                    op.progress = 1f;
                    op.isDone = true;
                    pendingScene = op.scene;
                }
            }
            Flush();
            Input.down.Clear();
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameTime); n > 0 && !QuitRequested; n--) Frame();
        }

        /// <summary>Carries out due Destroys and a requested scene load.</summary>
        public static void Flush()
        {
            foreach (var due in destroys.Where(d => d.Value <= clock).ToList())
            {
                destroys.Remove(due);
                var component = due.Key as Component;
                if (component != null && !(component is Transform))
                {
                    component.gameObject.components.Remove(component);
                    component.destroyed = true;
                }
                else if (due.Key is GameObject) DestroyNow((GameObject)due.Key);
            }
            objects.RemoveAll(g => g.destroyed);
            if (pendingScene != null) LoadScene(pendingScene);
        }

        public static void MarkPrefab(GameObject root)
        {
            root.prefab = true;
            objects.Remove(root);
            foreach (Transform child in root.transform.children) MarkPrefab(child.gameObject);
        }

        /// <summary>The application closes: the live scripts get OnApplicationQuit, once.</summary>
        public static void Quit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            foreach (MonoBehaviour b in Behaviours()) Call(b, "OnApplicationQuit");
        }

        internal static void RequestScene(string name) { pendingScene = name; }
        internal static AsyncOperation LoadAsync(string name)
        {
            var op = new AsyncOperation(name);
            loads.Add(op);
            return op;
        }

        internal static void Register(GameObject g) { objects.Add(g); }

        internal static Component Attach(GameObject g, Component c)
        {
            c.gameObject = g;
            g.components.Add(c);
            var b = c as MonoBehaviour;
            if (b != null && !building && suspended == 0 && !g.prefab && g.activeInHierarchy) Wake(b);
            return c;
        }

        internal static void Keep(Object obj)
        {
            GameObject g = obj as GameObject ?? ((Component)obj).gameObject;
            g.kept = true;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null)) destroys.Add(new KeyValuePair<Object, float>(obj, clock + t));
        }

        internal static void SetActive(GameObject g, bool value)
        {
            if (g.active == value) return;
            List<GameObject> tree = Tree(g).ToList();
            var before = tree.ToDictionary(o => o, o => o.activeInHierarchy);
            g.active = value;
            if (building || suspended > 0 || g.prefab) return;
            foreach (GameObject o in tree)
            {
                if (!before[o] && o.activeInHierarchy) Awaken(o);
                else if (before[o] && !o.activeInHierarchy)
                    foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
                        if (b.awoken)
                        {
                            routines.RemoveAll(r => r.owner == b);
                            if (b.enabled) Call(b, "OnDisable");
                        }
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            invocations.Add(new Invocation { owner = owner, method = method, at = clock + time });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invocations.RemoveAll(i => i.owner == owner && i.method == method);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        // SendMessage reaches private methods too; a method with one parameter gets the value.
        internal static bool Send(GameObject g, string method, object value, bool requireReceiver)
        {
            bool received = false;
            if (g.activeInHierarchy)
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    MethodInfo m = Method(b.GetType(), method);
                    if (m == null) continue;
                    received = true;
                    ParameterInfo[] parameters = m.GetParameters();
                    object[] args = parameters.Length == 0 ? null
                        : new[] { value is string && parameters[0].ParameterType != typeof(string)
                            ? Convert.ChangeType(value, parameters[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) : value };
                    Call(b, m, args);
                }
            if (!received && requireReceiver) Print("SendMessage " + method + " has no receiver!");
            return received;
        }

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            suspended++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, null, map);
                foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
                copy.name = source.name + "(Clone)";
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            }
            finally { suspended--; }
            if (!building && copy.activeInHierarchy) foreach (GameObject o in Tree(copy)) Awaken(o);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.localScale = source.transform.localScale;
            g.transform.rotation = source.transform.rotation;
            if (parent != null) g.transform.parent = parent;
            g.transform.localPosition = source.transform.localPosition;
            foreach (Component c in source.components.Skip(1))
                map[c] = Attach(g, (Component)Activator.CreateInstance(c.GetType(), true));
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, g.transform, map);
            return g;
        }

        // Public and [SerializeField] fields are copied (arrays and lists copied too); references
        // into the copied hierarchy point at the copies. Other fields keep their initial values.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Serialized(f.FieldType))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        /// <summary>
        /// Fields whose type is a custom [Serializable] class or struct of other types still count
        /// as plain when they are value types. Reference-type classes that are not Objects are
        /// skipped and keep their initial values in the clone. Unity's Instantiate deep-copies
        /// fields of serializable classes.
        /// </summary>
        static bool Serialized(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && Plain(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Plain(t.GetGenericArguments()[0]);
            return Plain(t);
        }
        static bool Plain(Type t) { return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t); }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            var obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            var array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            var list = value as IList;
            if (list != null)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            return value;
        }

        static IEnumerable<GameObject> Tree(GameObject g)
        {
            yield return g;
            foreach (Transform child in g.transform.children.ToList())
                foreach (GameObject o in Tree(child.gameObject)) yield return o;
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }
        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static void Awaken(GameObject g)
        {
            if (g.prefab || g.destroyed || !g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                if (b.awoken) { if (b.enabled) Call(b, "OnEnable"); }
                else Wake(b);
        }
        static void Wake(MonoBehaviour b)
        {
            b.awoken = true;
            Call(b, "Awake");
            if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        static void DestroyNow(GameObject g)
        {
            if (g.destroyed) return;
            foreach (GameObject o in Tree(g).Reverse())
            {
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>())
                    if (b.awoken)
                    {
                        if (b.enabled && o.activeInHierarchy) Call(b, "OnDisable");
                        Call(b, "OnDestroy");
                    }
                o.destroyed = true;
                foreach (Component c in o.components) c.destroyed = true;
            }
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            routines.RemoveAll(r => r.owner.destroyed);
            invocations.RemoveAll(i => i.owner.destroyed);
        }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { routines.Remove(r); return; }
            object wait = r.body.Current;
            r.frame = Time.frameCount;
            r.resumeAt = wait is WaitForSeconds ? clock + ((WaitForSeconds)wait).seconds : clock;
            r.op = wait as AsyncOperation;
        }

        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            return m;
        }
        static void Call(MonoBehaviour b, string name)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m != null && m.GetParameters().Length == 0) Call(b, m, null);
        }
        static void Call(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try
            {
                object result = m.Invoke(b, args);
                if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }
        static void Report(Exception e)
        {
            Print("exception: " + e.GetType().Name + ": " + e.Message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads in the background: progress climbs to 0.9 and waits for allowSceneActivation.
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.LoadAsync(sceneName); }
    }
}
