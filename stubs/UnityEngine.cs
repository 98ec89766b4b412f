// Stand-in for the Unity engine, not the engine: only the members that the game's scripts call,
// holding their state in plain C#, and Engine, the handle through which a host runs frames and
// builds scenes. Nothing is drawn, no physics is simulated and no sound is played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's loop: frames, Invoke, coroutines and scene loads. The host opens the first scene,
    /// builds each scene that is asked for in BuildScene, and runs frames.
    /// </summary>
    public static class Engine
    {
        public static Action<string> BuildScene;
        public static string scene, requested;
        public static float time;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(float at, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        internal static List<(IEnumerator routine, float at)> routines = new List<(IEnumerator, float)>();

        /// <summary>Drops the scene's objects, Invokes and coroutines and builds the named scene.</summary>
        public static void Open(string name)
        {
            scene = name;
            requested = null;
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            BuildScene?.Invoke(name);
        }

        /// <summary>One frame of the given length; a scene asked for during it is opened at its end.</summary>
        public static void Frame(float length)
        {
            Time.deltaTime = length * Time.timeScale;
            time += Time.deltaTime;
            var live = Live<MonoBehaviour>().ToList();
            foreach (var b in live.Where(b => !b.awoken)) { b.awoken = true; b.Call("Awake"); }
            foreach (var b in live.Where(b => b.enabled && !b.started)) { b.started = true; b.Call("Start"); }
            foreach (var b in live.Where(b => b.enabled && b.started)) b.Call("Update");
            // Coroutines keep running here after their object is deactivated, unlike Unity, which
            // stops them when the GameObject is deactivated.
            foreach (var r in routines.Where(r => r.at <= time).ToList()) { routines.Remove(r); Step(r.routine); }
            foreach (var i in invokes.Where(i => i.at <= time).ToList()) { invokes.Remove(i); i.target.Call(i.method); }
            foreach (var b in live.Where(b => b.enabled && b.started)) b.Call("LateUpdate");
            if (requested != null) Open(requested);
        }

        /// <summary>The components of type T on active objects.</summary>
        internal static IEnumerable<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();

        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((routine, time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }
    }

    public class Object
    {
        public static T FindObjectOfType<T>() where T : class => Engine.Live<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string name, tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits here for the next Engine.Frame, while Unity calls it as soon as the
            // component is added to an active GameObject.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        public void SendMessage(string methodName, object value)
        {
            // A component without the method is skipped silently here, while Unity's SendMessage
            // by default logs an error when no component receives it.
            foreach (var b in components.OfType<MonoBehaviour>()) b.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>() where T : class
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found) return found;
            return null;
        }

        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((Engine.time + time, this, methodName));
        public void StartCoroutine(IEnumerator routine) => Engine.Step(routine);
        public void StopCoroutine(IEnumerator routine) => Engine.routines.RemoveAll(r => r.routine == routine);
    }

    public class Transform : Component
    {
        /// <summary>
        /// position is a plain field that does not follow the parent here, unlike Unity, where it
        /// is world-space and children move with their parent.
        /// </summary>
        public Vector3 position, localScale = Vector3.one;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 angles;

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>Each angle kept in 0 to 360, as Unity reports them.</summary>
        public Vector3 localEulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        /// <summary>
        /// Derived only from the local yaw here, ignoring the x and z angles and any parent, unlike
        /// Unity, whose forward comes from the full world rotation.
        /// </summary>
        public Vector3 forward => new Vector3((float)Math.Sin(angles.y * Math.PI / 180), 0, (float)Math.Cos(angles.y * Math.PI / 180));
        public void Rotate(Vector3 eulers) => localEulerAngles = angles + eulers;
        static float Wrap(float angle) => (angle % 360 + 360) % 360;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component { }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    /// <summary>Kept in a plain file in the working directory, read on first use and written on each change.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs => prefs ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key) => Prefs.TryGetValue("int " + key, out var v) ? int.Parse(v) : 0;
        public static string GetString(string key) => Prefs.TryGetValue("string " + key, out var v) ? v : "";
        public static void SetInt(string key, int value) => Set("int " + key, value.ToString());
        public static void SetString(string key, string value) => Set("string " + key, value);
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        static void Set(string key, string value) { Prefs[key] = value; Save(); }
        static void Save() => File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + p.Value));
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Engine.requested = name;
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public class AudioClip { }

    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class HideInInspector : Attribute { }

    public struct RaycastHit
    {
        public Collider collider;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour { }

    public class Button : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.requested = sceneName;
    }
}
