// Stand-in for the Unity engine's core: objects, game objects, components, transforms, scripts and
// their messages, coroutines, Invoke, time, input, saved preferences, resources, scenes and the
// frame loop. Only the members that the game's scripts, the host (the example program or a test)
// and the stand-in itself call; the host drives it through the Host class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        internal bool m_destroyed;
        private string m_name = "";
        // A component's name is its object's name, as in the engine.
        public string name {
            get { return this is Component c && c.m_gameObject != null ? c.m_gameObject.name : m_name; }
            set { if (this is Component c && c.m_gameObject != null) c.m_gameObject.name = value; else m_name = value; }
        }

        internal static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }
        public static implicit operator bool(Object o) { return IsAlive(o); }
        public static bool operator ==(Object a, Object b) {
            bool an = !IsAlive(a), bn = !IsAlive(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && !IsAlive(this); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) {
            if (IsAlive(obj)) Engine.ScheduleDestroy(obj, t);
        }
        public static void DontDestroyOnLoad(Object obj) {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go) go.transform.root.gameObject.m_keep = true;
        }

        public static Object Instantiate(Object original) {
            return Engine.Clone(original, null, null);
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            return Engine.Clone(original, position, rotation);
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static Object FindObjectOfType(Type type) {
            foreach (GameObject go in Engine.AllGameObjects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) return c;
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_active = true;
        internal bool m_keep;
        internal string m_tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] components) {
            this.name = name;
            bool rect = components.Contains(typeof(RectTransform));
            Transform t = rect ? new RectTransform() : new Transform();
            t.gameObject = this;
            this.components.Add(t);
            Engine.objects.Add(this);
            foreach (Type c in components) if (c != typeof(RectTransform)) AddComponent(c);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any tag string is accepted here; Unity throws when a tag is set that is not defined in
        /// the project's tag manager.
        /// </summary>
        public string tag { get { return m_tag; } set { m_tag = value; } }
        public bool CompareTag(string t) { return m_tag == t; }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy {
            get {
                for (Transform t = transform; t != null; t = t.m_parent)
                    if (!t.gameObject.m_active) return false;
                return !m_destroyed;
            }
        }

        public void SetActive(bool value) {
            if (m_active == value) return;
            bool wasActive = activeInHierarchy;
            m_active = value;
            bool isActive = activeInHierarchy;
            if (wasActive == isActive) return;
            foreach (GameObject go in transform.SelfAndDescendants())
                if (go.activeInHierarchy == isActive && (isActive || go.m_active)) Engine.ActivationChanged(go, isActive);
        }

        /// <summary>
        /// The DisallowMultipleComponent attribute is never checked here, so a second copy of such
        /// a script is added, while Unity refuses it.
        /// </summary>
        public Component AddComponent(Type type) {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type) {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        /// <summary>
        /// The message reaches the object's scripts even when the object is inactive in this stub;
        /// Unity sends no message to inactive objects.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options) {
            if (!Engine.Send(this, methodName, value, true) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name) {
            string[] path = name.TrimStart('/').Split('/');
            foreach (GameObject go in Engine.AllGameObjects) {
                if (!go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
                Transform t = go.transform;
                int i = path.Length - 2;
                for (; i >= 0; i--) {
                    t = t.m_parent;
                    if (t == null || t.gameObject.name != path[i]) break;
                }
                if (i < 0 && (!name.StartsWith("/") || t.m_parent == null)) return go;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// In this stub any tag is accepted, and a tag with no active match gives null; Unity
        /// throws for a tag not defined in the tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) {
            foreach (GameObject go in Engine.AllGameObjects) if (go.activeInHierarchy && go.m_tag == tag) return go;
            return null;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object {
        internal GameObject m_gameObject;
        public GameObject gameObject { get { return m_gameObject; } internal set { m_gameObject = value; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component {
        internal bool m_enabled = true;
        internal bool m_awoken, m_started;
        public bool enabled {
            get { return m_enabled; }
            set {
                if (m_enabled == value) return;
                m_enabled = value;
                if (m_gameObject == null || !m_gameObject.activeInHierarchy || !m_awoken) return;
                Engine.Call(this, value ? "OnEnable" : "OnDisable");
                if (value && !m_started && !Engine.pendingStart.Contains(this)) Engine.pendingStart.Add(this);
            }
        }
        public bool isActiveAndEnabled { get { return m_enabled && m_gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value) {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator e = (IEnumerator)m.Invoke(this, value == null ? null : new[] { value });
            return Engine.StartCoroutine(this, e, methodName);
        }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.methodName == methodName); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal float waitUntil;
        internal bool done;
    }
    public sealed class WaitForSeconds : YieldInstruction {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public abstract class CustomYieldInstruction : IEnumerator {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class Transform : Component, IEnumerable {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int i) { return m_children[i]; }
        public IEnumerator GetEnumerator() { return m_children.ToList().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays) {
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = p;
            if (p != null) p.m_children.Add(this);
            if (worldPositionStays) {
                position = pos; rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
        }
        private static float Div(float a, float b) { return b == 0 ? a : a / b; }

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

        public Vector3 position {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        /// <summary>
        /// Scaling by lossyScale after the rotation matches Unity's matrix result only while no
        /// rotated child sits under a non-uniformly scaled parent; there Unity's skewed result
        /// differs from this one.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p) {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        public void Rotate(Vector3 euler) { m_localRotation = m_localRotation * Quaternion.Euler(euler); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

        public Transform Find(string path) {
            Transform t = this;
            foreach (string part in path.Split('/')) {
                t = t.m_children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }

        internal IEnumerable<GameObject> SelfAndDescendants() {
            yield return gameObject;
            foreach (Transform c in m_children.ToList())
                foreach (GameObject g in c.SelfAndDescendants()) yield return g;
        }
    }

    public class RectTransform : Transform { }

    public sealed class DisallowMultipleComponent : Attribute { }

    public static class Debug {
        public static readonly List<string> log = new List<string>();
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        private static void Write(string kind, object message) {
            string line = kind + message;
            lock (log) log.Add(line);
            if (Host.EchoLog) Console.WriteLine(line);
        }
    }

    public static class Time {
        internal static float m_deltaTime, m_time, m_timeScale = 1;
        internal static bool m_inFixed;
        public static float deltaTime { get { return m_inFixed ? fixedDeltaTime * m_timeScale : m_deltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get { return m_time; } }
        public static float timeScale { get { return m_timeScale; } set { m_timeScale = Math.Max(0, value); } }
    }

    public enum KeyCode { None, Escape, X }
    /// <summary>
    /// Moved and Canceled do not exist in this stub, so a held touch never reports movement and
    /// only goes Began, Stationary, Ended.
    /// </summary>
    public enum TouchPhase { Began, Stationary, Ended }
    public struct Touch {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static bool mouseHeld, mouseDown, mouseUp;
        internal static List<Touch> touches = new List<Touch>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
        public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
        /// <summary>
        /// Only button 0 is modelled; buttons 1 and 2, which Unity reports, always read false here.
        /// </summary>
        public static bool GetMouseButton(int b) { return b == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int b) { return b == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int b) { return b == 0 && mouseUp; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int i) { return touches[i]; }
    }

    public static class Screen {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        /// <summary>
        /// The fullscreen flag is ignored, and width and height change at once; Unity applies a new
        /// resolution only when the current frame has finished.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static partial class Application {
        /// <summary>
        /// Settable here so a host can pose as Android or iPhone, which Misc.isMobilePlatform
        /// reads; in Unity this property is read-only.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TouchRunner");
        public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
        public static bool isQuitting { get; internal set; }
        /// <summary>
        /// No OnApplicationQuit message is sent and no object is destroyed, as Unity does on
        /// quitting; the flag only makes Host.Step stop running further frames.
        /// </summary>
        public static void Quit() { isQuitting = true; Debug.Log("Application.Quit"); }
    }

    public class TextAsset : Object {
        public string text { get; internal set; }
    }

    public static class Resources {
        /// <summary>
        /// Reads the first file in a Resources folder beside the program whose name matches with
        /// any extension, and always returns it as a TextAsset holding the whole text, so
        /// Load&lt;T&gt; gives null for any other T; Unity loads the asset as its own type.
        /// </summary>
        public static Object Load(string path) {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public static class PlayerPrefs {
        private static Dictionary<string, object> values;
        private static bool dirty;
        private static string File_ { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        private static Dictionary<string, object> Values {
            get {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(File_))
                    foreach (string line in File.ReadAllLines(File_)) {
                        string[] p = line.Split('\t');
                        if (p.Length < 3) continue;
                        string v = Uri.UnescapeDataString(p[2]);
                        values[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
                    }
                return values;
            }
        }
        internal static void Unload() { values = null; dirty = false; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int def) { return Values.TryGetValue(key, out object v) && v is int i ? i : def; }
        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static float GetFloat(string key, float def) { return Values.TryGetValue(key, out object v) && v is float f ? f : def; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string def) { return Values.TryGetValue(key, out object v) && v is string s ? s : def; }
        public static void SetInt(string key, int value) { Values[key] = value; dirty = true; }
        public static void SetFloat(string key, float value) { Values[key] = value; dirty = true; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; dirty = true; }
        public static void Save() {
            if (values == null) return;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(File_, values.Select(kv =>
                (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
                Uri.EscapeDataString(Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture))));
            dirty = false;
        }
        /// <summary>
        /// Frame calls this at the end of every frame, so each Set reaches the file within that
        /// frame; Unity writes preferences to disk only on Save or when the application quits.
        /// </summary>
        internal static void SaveIfDirty() { if (dirty) Save(); }
    }

    /// <summary>The host side of the stand-in: what the engine's player does around the scripts.</summary>
    public static class Host {
        internal static readonly OrderedDictionary<string, Action> scenes = new OrderedDictionary<string, Action>();
        internal static string pendingScene;
        public static bool EchoLog = true;
        /// <summary>Seconds of each frame the host runs.</summary>
        public static float FrameTime = 1f / 60f;

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Forgets every object, saved value in memory, input and time; reads prefs again from persistentDataPath.</summary>
        public static void Reset(string persistentDataPath) {
            foreach (GameObject go in Engine.objects.Where(o => o.transform.m_parent == null).ToList()) Engine.DestroyNow(go);
            Engine.objects.Clear(); Engine.coroutines.Clear(); Engine.invokes.Clear(); Engine.destroys.Clear();
            Engine.pendingStart.Clear(); scenes.Clear(); pendingScene = null;
            SceneManagement.SceneManager.active = "";
            Application.persistentDataPath = persistentDataPath;
            Application.isQuitting = false;
            PlayerPrefs.Unload();
            Time.m_time = 0; Time.m_timeScale = 1; Engine.fixedAccumulator = 0;
            Input.down.Clear(); Input.up.Clear(); Input.touches.Clear();
            Input.mouseHeld = Input.mouseDown = Input.mouseUp = false;
            Engine.ResetHooks();
        }

        /// <summary>Loads a scene now, as the player loads its first scene.</summary>
        public static void LoadFirstScene(string name) { Engine.LoadScene(name); }

        /// <summary>Builds objects outside any scene load (a test's own setup); their Awake/OnEnable run when the builder returns.</summary>
        public static void Build(Action build) { Engine.BuildDeferred(build); }

        /// <summary>Runs frames: input, fixed steps, Update, coroutines and Invokes, animation, LateUpdate, OnGUI, destroys and scene loads.</summary>
        public static void Step(int frames = 1) {
            for (int i = 0; i < frames && !Application.isQuitting; i++) { Engine.Frame(FrameTime); }
        }
        public static void Run(float seconds) { Step(Math.Max(1, (int)Math.Round(seconds / FrameTime))); }

        public static void KeyDown(KeyCode k) { Engine.inputQueue.Add(() => { Input.down.Add(k); }); }
        public static void KeyUp(KeyCode k) { Engine.inputQueue.Add(() => { Input.up.Add(k); }); }
        public static void MouseDown(Vector3 pos) { Engine.inputQueue.Add(() => { Input.mousePosition = pos; Input.mouseHeld = Input.mouseDown = true; }); }
        public static void MouseUp() { Engine.inputQueue.Add(() => { Input.mouseHeld = false; Input.mouseUp = true; }); }
        /// <summary>A touch for the next frame; Began, then Stationary while held, until TouchUp. As on a phone
        /// (Input.simulateMouseWithTouches), the first touch is also mouse button 0 and its release lets it go.</summary>
        public static void TouchDown(Vector2 pos) {
            Engine.inputQueue.Add(() => {
                if (Input.touches.Count == 0) { Input.mousePosition = pos; Input.mouseHeld = Input.mouseDown = true; }
                Input.touches.Add(new Touch { position = pos, phase = TouchPhase.Began });
            });
        }
        public static void TouchUp() {
            Engine.inputQueue.Add(() => {
                for (int i = 0; i < Input.touches.Count; i++) Input.touches[i] = new Touch { position = Input.touches[i].position, phase = TouchPhase.Ended };
                Input.mouseHeld = false; Input.mouseUp = true;
            });
        }
    }

    internal static partial class Engine {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        internal static readonly List<Behaviour> pendingStart = new List<Behaviour>();
        internal static readonly List<Action> inputQueue = new List<Action>();
        internal static float fixedAccumulator;
        private static List<Component> deferred;
        private static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        internal class InvokeEntry { internal MonoBehaviour owner; internal string method; internal float at, repeat; }

        internal static IEnumerable<GameObject> AllGameObjects { get { return objects.Where(o => !o.m_destroyed).ToList(); } }

        static partial void PhysicsStep(float fixedDt);
        static partial void AnimationStep(float dt, float unscaledDt);
        static partial void ResetParts();
        internal static void ResetHooks() { ResetParts(); }

        internal static MethodInfo FindMethod(Type t, string name, int args) {
            var key = (t, name, args);
            if (methodCache.TryGetValue(key, out MethodInfo m)) return m;
            for (Type ty = t; ty != null && ty != typeof(MonoBehaviour) && m == null; ty = ty.BaseType)
                m = ty.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methodCache[key] = m;
        }

        /// <summary>Calls one message on one script if it has it; an exception is logged and the frame goes on.</summary>
        internal static void Call(Component c, string name, object arg = null, bool withArg = false) {
            if (!(c is MonoBehaviour) || c.m_destroyed) return;
            MethodInfo m = FindMethod(c.GetType(), name, withArg ? 1 : 0);
            if (m == null && withArg) m = FindMethod(c.GetType(), name, 0);
            if (m == null) return;
            try {
                object r = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (r is IEnumerator e && name != "OnGUI") StartCoroutine((MonoBehaviour)c, e, name);
            } catch (TargetInvocationException ex) {
                Debug.LogError(ex.InnerException?.ToString() ?? ex.ToString());
            }
        }

        /// <summary>SendMessage: the method on every script of the object; physics messages go to disabled ones too.</summary>
        internal static bool Send(GameObject go, string method, object arg, bool withArg) {
            bool found = false;
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour && (FindMethod(c.GetType(), method, 1) != null || FindMethod(c.GetType(), method, 0) != null)) {
                    found = true;
                    Call(c, method, arg, withArg);
                }
            return found;
        }
        internal static void SendToObject(GameObject go, string method, object arg) { Send(go, method, arg, true); }

        internal static void ComponentAdded(Component c) {
            if (c is MonoBehaviour) IOSNative.RegisterFor(c.GetType().Assembly);
            if (deferred != null) { deferred.Add(c); return; }
            if (c.gameObject.activeInHierarchy) Wake(c);
        }

        private static void Wake(Component c) {
            if (!(c is Behaviour b) || c.m_destroyed) return;
            if (!b.m_awoken) { b.m_awoken = true; Call(c, "Awake"); }
            if (b.m_enabled && c.gameObject.activeInHierarchy && !c.m_destroyed) {
                Call(c, "OnEnable");
                if (!b.m_started && !pendingStart.Contains(b)) pendingStart.Add(b);
            }
        }

        internal static void ActivationChanged(GameObject go, bool active) {
            foreach (Component c in go.components.ToList()) {
                if (!(c is Behaviour b)) continue;
                if (active) Wake(c);
                else if (b.m_awoken && b.m_enabled) Call(c, "OnDisable");
            }
            if (!active) foreach (Coroutine co in coroutines) if (co.owner.m_gameObject == go) co.done = true;
        }

        internal static void BuildDeferred(Action build) {
            List<Component> outer = deferred;
            deferred = new List<Component>();
            List<Component> built;
            try { build(); } finally { built = deferred; deferred = outer; }
            foreach (Component c in built) if (c.gameObject.activeInHierarchy) Wake(c);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name) {
            if (routine == null) return null;
            Coroutine co = new Coroutine { owner = owner, methodName = name };
            co.stack.Push(routine);
            if (!owner.gameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which) {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner && which(c))) c.done = true;
        }

        private static bool Waiting(Coroutine co) {
            if (co.waitFor is Coroutine other) return !other.done;
            if (co.waitFor is WaitForSeconds) return Time.m_time < co.waitUntil;
            if (co.waitFor is CustomYieldInstruction cy) return cy.keepWaiting;
            return false;
        }

        /// <summary>Runs one coroutine to its next yield, without recursion for nested enumerators.</summary>
        private static void Advance(Coroutine co) {
            co.waitFor = null;
            while (co.stack.Count > 0) {
                IEnumerator e = co.stack.Peek();
                bool more;
                try { more = e.MoveNext(); } catch (Exception ex) { Debug.LogError(ex.ToString()); more = false; co.stack.Clear(); break; }
                if (!more) { co.stack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
                co.waitFor = y ?? 1;
                if (y is WaitForSeconds w) co.waitUntil = Time.m_time + w.seconds;
                return;
            }
            co.done = true;
        }

        /// <summary>Resumes each coroutine whose wait is over; finished and stopped ones leave the list.</summary>
        private static void RunCoroutines() {
            foreach (Coroutine co in coroutines.ToList()) {
                if (co.done) continue;
                if (!Object.IsAlive(co.owner) || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (co.waitFor is WaitForSeconds && Time.m_timeScale == 0) continue;
                if (!Waiting(co)) Advance(co);
            }
            coroutines.RemoveAll(co => co.done);
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) {
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.m_time + time, repeat = repeat });
        }
        private static void RunInvokes() {
            foreach (InvokeEntry i in invokes.ToList()) {
                if (!Object.IsAlive(i.owner)) { invokes.Remove(i); continue; }
                if (Time.m_time < i.at || !invokes.Contains(i)) continue;
                if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
                Call(i.owner, i.method);
            }
        }

        // ---- destroy and clone ----
        internal static void ScheduleDestroy(Object obj, float t) { destroys.Add((obj, Time.m_time + t)); }

        private static void RunDestroys(bool all) {
            foreach (var d in destroys.ToList()) {
                if (!all && d.at > Time.m_time) continue;
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
        }

        internal static void DestroyNow(Object obj) {
            if (!Object.IsAlive(obj)) return;
            if (obj is GameObject go) {
                bool active = go.activeInHierarchy;
                foreach (GameObject g in go.transform.SelfAndDescendants().Reverse())
                    foreach (Component c in g.components.ToList()) DestroyComponent(c, active && g.activeInHierarchy);
                Transform t = go.transform;
                if (t.m_parent != null) t.m_parent.m_children.Remove(t);
                foreach (GameObject g in go.transform.SelfAndDescendants().ToList()) { g.m_destroyed = true; objects.Remove(g); }
            } else if (obj is Component comp) {
                DestroyComponent(comp, comp.gameObject.activeInHierarchy);
                comp.gameObject.components.Remove(comp);
            } else obj.m_destroyed = true;
        }

        private static void DestroyComponent(Component c, bool active) {
            if (c.m_destroyed) return;
            if (c is Behaviour b && b.m_awoken) {
                if (active && b.m_enabled) Call(c, "OnDisable");
                Call(c, "OnDestroy");
            }
            c.m_destroyed = true;
            if (c is MonoBehaviour mb) { foreach (Coroutine co in coroutines) if (co.owner == mb) co.done = true; invokes.RemoveAll(i => i.owner == mb); }
            pendingStart.Remove(c as Behaviour);
        }

        private static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(GameObject) };

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
            if (original is Component oc) return ((GameObject)Clone(oc.gameObject, position, rotation)).GetComponent(oc.GetType());
            // Any Object other than a GameObject or Component throws here, while Unity can
            // instantiate other objects as well.
            if (!(original is GameObject src)) throw new ArgumentException("Instantiate: not a GameObject");
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            BuildDeferred(() => {
                copy = CopyTree(src, null, map);
                copy.name = src.name + "(Clone)";
                foreach (var kv in map)
                    if (kv.Key is Component c) CopyFields(c, (Component)kv.Value, map);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            });
            return copy;
        }

        private static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map) {
            GameObject go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.m_active = src.m_active; go.m_tag = src.m_tag; go.layer = src.layer;
            map[src] = go;
            Transform t = go.transform;
            map[src.transform] = t;
            if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
            t.m_localPosition = src.transform.m_localPosition;
            t.m_localRotation = src.transform.m_localRotation;
            t.m_localScale = src.transform.m_localScale;
            if (parent == null) { t.m_localPosition = src.transform.position; t.m_localRotation = src.transform.rotation; t.m_localScale = src.transform.lossyScale; }
            foreach (Component c in src.components.Skip(1)) {
                if (c.m_destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = go;
                if (n is Behaviour nb) nb.m_enabled = ((Behaviour)c).m_enabled;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.m_children) CopyTree(child.gameObject, t, map);
            foreach (Component n in go.components.Skip(1)) ComponentAdded(n);
            return go;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
            // Every instance field of the script's own classes is copied, private and
            // unserializable ones too, and only readonly ones are skipped. Other class instances
            // are shared with the original rather than copied. Unity's Instantiate copies only
            // serialized fields and gives the clone its own copy of serializable plain classes.
            for (Type t = from.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType) {
                if (t == typeof(Transform)) break;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly) f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
        }

        private static object CopyValue(object v, Dictionary<Object, Object> map) {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Array a) {
                Array n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in l) n.Add(CopyValue(e, map));
                return n;
            }
            return v;
        }

        // ---- scenes ----
        internal static void LoadScene(string name) {
            if (!Host.scenes.TryGetValue(name, out Action build)) {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            foreach (GameObject go in objects.Where(o => o.transform.m_parent == null && !o.m_keep && !o.m_destroyed).ToList()) DestroyNow(go);
            destroys.RemoveAll(d => !Object.IsAlive(d.obj));
            SceneManagement.SceneManager.active = name;
            BuildDeferred(build);
        }

        // ---- the frame ----
        internal static void Frame(float dt) {
            Input.down.Clear(); Input.up.Clear(); Input.mouseDown = Input.mouseUp = false;
            Input.touches.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < Input.touches.Count; i++)
                if (Input.touches[i].phase == TouchPhase.Began) Input.touches[i] = new Touch { position = Input.touches[i].position, phase = TouchPhase.Stationary };
            foreach (Action a in inputQueue.ToList()) a();
            inputQueue.Clear();

            Time.m_deltaTime = dt * Time.m_timeScale;
            Time.m_time += Time.m_deltaTime;

            RunStarts();
            fixedAccumulator += Time.m_deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.m_timeScale > 0) {
                fixedAccumulator -= Time.fixedDeltaTime * Time.m_timeScale;
                Time.m_inFixed = true;
                try {
                    Broadcast("FixedUpdate");
                    PhysicsStep(Time.fixedDeltaTime);
                } finally { Time.m_inFixed = false; }
                if (Time.fixedDeltaTime * Time.m_timeScale <= 0) break;
            }
            RunStarts();
            Broadcast("Update");
            RunInvokes();
            RunCoroutines();
            AnimationStep(Time.m_deltaTime, dt);
            Broadcast("LateUpdate");
            Broadcast("OnGUI");
            RunDestroys(false);
            PlayerPrefs.SaveIfDirty();
            if (Host.pendingScene != null) { string s = Host.pendingScene; Host.pendingScene = null; LoadScene(s); }
        }

        private static void RunStarts() {
            while (pendingStart.Count > 0) {
                Behaviour b = pendingStart[0];
                pendingStart.RemoveAt(0);
                if (b.m_destroyed || b.m_started) continue;
                if (!b.isActiveAndEnabled) continue;
                b.m_started = true;
                Call(b, "Start");
            }
        }

        private static void Broadcast(string message) {
            foreach (GameObject go in objects.ToList()) {
                if (go.m_destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToList())
                    if (c is MonoBehaviour mb && mb.m_enabled && mb.m_started && !mb.m_destroyed && go.activeInHierarchy)
                        Call(mb, message);
            }
        }
    }
}

namespace UnityEngine.SceneManagement {
    using System.Linq;
    public struct Scene {
        public string name { get; internal set; }
    }
    public static class SceneManager {
        internal static string active = "";
        public static Scene GetActiveScene() { return new Scene { name = active }; }
        public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }
        /// <summary>By build index: the order in which the host registered the scenes.</summary>
        public static void LoadScene(int sceneBuildIndex) {
            if (sceneBuildIndex >= 0 && sceneBuildIndex < Host.scenes.Count) Host.pendingScene = Host.scenes.Keys.ElementAt(sceneBuildIndex);
            else Debug.LogError("Cannot load scene: Invalid scene index (" + sceneBuildIndex + ").");
        }
    }
}
