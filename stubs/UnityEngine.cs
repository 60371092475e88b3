// Stand-in for the parts of the Unity engine (UnityEngine) that src/ calls, and Engine, the frame
// loop that Unity runs. No engine runs here and nothing is drawn: objects, components, prefs, time,
// input and scene loads are kept in memory, and the start in example/ drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public enum KeyCode { Escape }

    public enum RuntimePlatform { Android, LinuxPlayer, OSXPlayer, WindowsPlayer }

    // A blank placeholder: no art ships here.
    public class Sprite
    {
        public string name;
    }

    public class GameObject
    {
        public string name;
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal IEnumerable<MonoBehaviour> behaviours => components.OfType<MonoBehaviour>();

        public void SetActive(bool value) => activeSelf = value;

        // Awake runs at once, as in Unity.
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        // Calls the method, public or private, on every behaviour of this object that has one.
        public void SendMessage(string methodName, object value = null)
        {
            var receivers = behaviours.Where(b => b.GetType().GetMethod(methodName, Engine.anyInstance) != null).ToList();
            if (receivers.Count == 0)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
            foreach (var receiver in receivers)
            {
                Engine.Call(receiver, methodName, value);
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // Looks at this object, then at its parents.
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var component = t.gameObject.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }
            return default;
        }
    }

    public class Transform : Component
    {
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        // Waits scaled game time, so a timeScale of 0 holds it.
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public void StartCoroutine(IEnumerator routine) => Engine.Step(routine);

        public void StartCoroutine(string methodName, object value) => StartCoroutine((IEnumerator)Engine.Call(this, methodName, value));
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyUp(KeyCode key) => released.Contains(key);

        // The start presses and releases keys for the player.
        public static void Press(KeyCode key) => held.Add(key);

        public static void Release(KeyCode key)
        {
            if (held.Remove(key))
            {
                released.Add(key);
            }
        }

        internal static void EndFrame() => released.Clear();
    }

    // Ints in memory for the run; a missing key reads 0.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine(message);
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
    }

    public static class Application
    {
        public static string version => typeof(Application).Assembly.GetName().Version.ToString();

        public static RuntimePlatform platform =>
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        public static void LoadLevel(int index) => SceneManager.LoadScene(index);

        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.quit = true;
        }
    }

    // The engine's part: scene loads and frames. The start sets buildScene to its scene method.
    public static class Engine
    {
        public const float frameLength = 0.02f;
        public static Action<int> buildScene;
        public static bool quit;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal const BindingFlags anyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly List<(IEnumerator routine, float due, int frame)> coroutines = new List<(IEnumerator, float, int)>();
        static int frame;
        static int pendingScene = -1;
        static AsyncOperation pendingLoad;

        // Drops the old scene's objects, Invokes and coroutines, then builds the new scene.
        public static void LoadScene(int buildIndex)
        {
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            pendingScene = -1;
            pendingLoad = null;
            SceneManager.active = buildIndex;
            buildScene(buildIndex);
        }

        internal static void RequestLoad(int buildIndex, AsyncOperation load)
        {
            pendingScene = buildIndex;
            pendingLoad = load;
        }

        // Start before a behaviour's first Update, Update on active objects, then the Invokes and
        // coroutine steps that are due on scaled time; a requested scene load ends the frame.
        public static void Frame()
        {
            frame++;
            Time.deltaTime = frameLength * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.behaviours).ToList();
            foreach (var behaviour in live.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in live.Where(b => b.gameObject.activeInHierarchy))
            {
                Call(behaviour, "Update");
            }
            foreach (var due in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(due);
                Call(due.target, due.method);
            }
            foreach (var due in coroutines.Where(c => c.frame < frame && c.due <= Time.time).ToList())
            {
                coroutines.Remove(due);
                Step(due.routine);
            }
            Input.EndFrame();
            if (pendingScene < 0)
            {
                return;
            }
            // An asynchronous load reports 0.9 for one frame while it waits to activate, as in Unity.
            var load = pendingLoad;
            if (load != null && load.progress < 0.9f)
            {
                load.progress = 0.9f;
                return;
            }
            LoadScene(pendingScene);
            if (load != null)
            {
                load.progress = 1;
            }
        }

        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add((routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0), frame));
            }
        }

        internal static object Call(object target, string method, object value = null)
        {
            var m = target.GetType().GetMethod(method, anyInstance);
            return m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    // Stand-in for Unity's Java bridge, that is, the Android device: each call is written to the
    // output, a runnable passed to a call (runOnUiThread) runs at once, and a call that returns an
    // object returns another bridge object named by the call.
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        internal string java;

        internal AndroidJavaObject() { }

        public AndroidJavaObject(string className, params object[] args)
        {
            java = Write("new " + className, args);
        }

        public void Call(string methodName, params object[] args)
        {
            Write(java + "." + methodName, args);
            foreach (var runnable in args.OfType<AndroidJavaRunnable>())
            {
                runnable();
            }
        }

        public T Call<T>(string methodName, params object[] args) => Result<T>(Write(java + "." + methodName, args));

        public T CallStatic<T>(string methodName, params object[] args) => Call<T>(methodName, args);

        public T GetStatic<T>(string fieldName) => Result<T>(Write(java + "." + fieldName, null));

        static string Write(string call, object[] args)
        {
            if (args != null)
            {
                call += "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject o ? o.java : a is AndroidJavaRunnable ? "runnable" : a)) + ")";
            }
            Console.WriteLine("Java: " + call);
            return call;
        }

        static T Result<T>(string java) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject { java = java } : default;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            java = className;
        }
    }
}
