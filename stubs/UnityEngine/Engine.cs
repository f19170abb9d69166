// Stand-in for Unity's engine (UnityEngine): objects, components, scripts and a plain player loop.
// Unity does not run here; this holds what the game's scripts call, plus the host's side (Player).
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
        internal bool destroyed;
        public virtual string name { get; set; }

        // False for null and for a destroyed object, as Unity's objects test.
        public static implicit operator bool(Object obj) { return obj != null && !obj.destroyed; }

        /// <summary>
        /// Unity destroys an object only after the current Update loop; this stub removes it at
        /// once, so later lookups in the same frame no longer find it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = obj as GameObject;
            if (gameObject != null)
            {
                Player.objects.Remove(gameObject);
                foreach (Component component in gameObject.components) component.destroyed = true;
            }
            else ((Component)obj).gameObject.components.Remove((Component)obj);
            obj.destroyed = true;
        }

        /// <summary>
        /// Unity also accepts a component here and keeps its GameObject; this stub casts, so a
        /// component throws InvalidCastException.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).keptOnLoad = true; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            Player.objects.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        /// <summary>
        /// Unity sends Awake and OnEnable on activation and OnDisable on deactivation; this stub
        /// only sets the flag.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }
        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }
        internal Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

        // Awake runs as the script is added to an active object.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeSelf) Player.Send(component, "Awake");
            return component;
        }

        public static GameObject Find(string name) { return Player.objects.FirstOrDefault(o => o.activeSelf && o.name == name); }
        public static GameObject FindWithTag(string tag) { return Player.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } }
        public Transform transform { get { return gameObject.transform; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) { Player.Resume(this, routine); }
        public void Invoke(string methodName, float time) { Player.Schedule(this, time, () => Player.Send(this, methodName)); }
    }

    // No hierarchy: localRotation is the rotation.
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public void Rotate(float xAngle, float yAngle, float zAngle) { rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : Attribute { }

    // The host's side: the build order, scene loads, frames.
    public static class Player
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<string> scenes = new List<string>();
        public static Action<int> build;
        internal static int pendingLevel = -1;
        static int frame;
        static readonly List<(MonoBehaviour owner, float at, int frame, Action run)> pending = new List<(MonoBehaviour, float, int, Action)>();

        // A fresh player: nothing loaded, time at 0, no input.
        public static void Reset()
        {
            foreach (GameObject o in objects.ToList()) Object.Destroy(o);
            pending.Clear();
            pendingLevel = -1;
            Time.time = 0;
            Time.timeScale = 1;
            Application.quit = false;
            Application.openedURL = null;
            Input.Reset();
        }

        public static void Load(int level)
        {
            foreach (GameObject o in objects.Where(o => !o.keptOnLoad).ToList()) Object.Destroy(o);
            Application.loadedLevel = level;
            Time.timeSinceLevelLoad = 0;
            build(level);
        }

        public static void Play(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 30); i > 0; i--) Step();
        }

        // One frame: physics, Starts, Updates, due coroutines and Invokes, then a pending level load.
        public static void Step()
        {
            frame++;
            // Unity's frame time varies; here every frame lasts 1/30 of a second times timeScale.
            Time.deltaTime = Time.timeScale / 30f;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Physics.Simulate(Time.deltaTime);
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started).ToList())
            {
                if (Runs(script)) { script.started = true; Send(script, "Start"); }
            }
            foreach (MonoBehaviour script in Scripts().Where(s => s.started).ToList())
            {
                if (Runs(script)) Send(script, "Update");
            }
            foreach (var due in pending.Where(p => p.frame < frame && p.at <= Time.time).ToList())
            {
                pending.Remove(due);
                if (due.owner && due.owner.gameObject.activeSelf) due.run();
            }
            Input.EndFrame();
            if (pendingLevel >= 0) { int level = pendingLevel; pendingLevel = -1; Load(level); }
        }

        static IEnumerable<MonoBehaviour> Scripts() { return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()); }
        static bool Runs(MonoBehaviour script) { return script && script.enabled && script.gameObject.activeSelf; }

        internal static void Send(Component target, string message, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (target is MonoBehaviour && method != null) method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Schedule(MonoBehaviour owner, float delay, Action run) { pending.Add((owner, Time.time + delay, frame, run)); }

        // Runs a coroutine to its next yield: WaitForSeconds waits in game time, anything else a frame.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            Schedule(owner, wait == null ? 0 : wait.seconds, () => Resume(owner, routine));
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// This screen size is fixed; on Unity it is the real screen's.
        /// </summary>
        public static int width = 800;
        public static int height = 480;
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
        public static string openedURL;
        public static bool quit;

        public static void LoadLevel(int index) { Player.pendingLevel = index; }
        public static void LoadLevel(string name) { LoadLevel(Player.scenes.IndexOf(name)); }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); openedURL = url; }
        public static void Quit() { Debug.Log("Quit"); quit = true; }
    }

    public static class Debug
    {
        // What the scripts logged, for the host to print.
        public static readonly List<string> lines = new List<string>();
        public static void Log(object message) { lines.Add(message.ToString()); }
        public static void LogWarning(object message) { lines.Add("Warning: " + message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        /// <summary>
        /// Unity keeps these values on disk across runs; this stub holds them in memory only, and
        /// DeleteAll in Game.Open empties them.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out int value) ? value : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Resources
    {
        // An asset named after the path when Resources/<path>.* lies beside the program.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length == 0) return null;
            // Unity loads the file's content; this stub makes an empty asset of the type, named
            // after the path.
            Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = Path.GetFileName(path);
            return asset;
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        public static int Range(int min, int max) { return generator.Next(min, max); }
    }
}
