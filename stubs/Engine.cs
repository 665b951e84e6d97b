// Stand-in for Unity's player loop, time, coroutines, scene loading, input, screen and PlayerPrefs: the engine is not
// to be had here. The host (example/) builds the scenes for SceneManager and plays the frames one at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> awaking = new List<MonoBehaviour>(), starting = new List<MonoBehaviour>(), running = new List<MonoBehaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;
        internal static int frame;

        //one frame of dt seconds: Awake, Start, fixed steps with physics, Update, coroutines, LateUpdate
        public static void Frame(float dt)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            SceneManager.Progress();
            // Awake comes on the first frame after AddComponent, for objects active by then,
            // unlike Unity, which calls it as the component is added to an active object.
            foreach (MonoBehaviour b in awaking.ToArray())
                if (b.gameObject.activeInHierarchy) { awaking.Remove(b); starting.Add(b); Send(b, "Awake"); }
            foreach (MonoBehaviour b in starting.ToArray())
                if (b.gameObject.activeInHierarchy) { starting.Remove(b); running.Add(b); Send(b, "Start"); }
            for (fixedTime += Time.deltaTime; fixedTime > 0.0199f; fixedTime -= 0.02f)
            {
                Time.deltaTime = 0.02f;
                SendAll("FixedUpdate");
                Physics.Step();
            }
            Time.deltaTime = dt * Time.timeScale;
            SendAll("Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner.gameObject.activeInHierarchy && c.frame < frame && c.Ready() && !c.Next()) coroutines.Remove(c);
            SendAll("LateUpdate");
        }

        static void SendAll(string message)
        {
            foreach (MonoBehaviour b in running.ToArray())
                if (b.gameObject.activeInHierarchy) Send(b, message);
        }

        //calls the script's own method of that name, if it has one
        internal static void Send(MonoBehaviour b, string message, object arg = null)
        {
            (Type, string) key = (b.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new[] { arg }, null);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            if (c.Next()) coroutines.Add(c);
        }

        //the scene's objects are destroyed
        internal static void Unload()
        {
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
                foreach (Component c in o.components) c.destroyed = true;
            }
            objects.Clear(); awaking.Clear(); starting.Clear(); running.Clear(); coroutines.Clear();
        }

        class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public int frame;
            float until;

            public bool Next()
            {
                frame = Engine.frame;
                if (!routine.MoveNext()) return false;
                if (routine.Current is WaitForSeconds w) until = Time.time + w.seconds;
                return true;
            }

            public bool Ready() => routine.Current is WaitForSeconds ? Time.time >= until - 0.0001f
                : !(routine.Current is AsyncOperation op) || op.isDone;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        internal int sceneIndex;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime, time;
    }

    public static class Application
    {
        public static int targetFrameRate;
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public int fingerId;
    }

    public static class Input
    {
        //the touches of this frame, fed by the host
        public static List<Touch> touches = new List<Touch>();
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
    }

    //kept in a file as key=value lines; each test gives its own path
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".shape-runner-prefs");

        static Dictionary<string, int> Read() => !File.Exists(path) ? new Dictionary<string, int>()
            : File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));

        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);
        public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
    }

    //keeps the triggers set; nothing is animated
    public class Animator : Component
    {
        public HashSet<string> triggers = new HashSet<string>();
        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        //the host's builder of the scene of a build index (Unity loads it from the scene file)
        public static Action<int> builder;
        static AsyncOperation loading;

        /// <summary>
        /// Unloads and builds at once, unlike Unity, where a LoadScene completes on the next frame.
        /// </summary>
        public static void LoadScene(int sceneIndex)
        {
            loading = null;
            Engine.Unload();
            builder(sceneIndex);
        }

        public static AsyncOperation LoadSceneAsync(int sceneIndex) => loading = new AsyncOperation { sceneIndex = sceneIndex };

        //progress climbs to 0.9 over a few frames, then the scene is loaded
        internal static void Progress()
        {
            if (loading == null) return;
            AsyncOperation operation = loading;
            if (operation.progress < 0.9f) { operation.progress = Math.Min(0.9f, operation.progress + 0.3f); return; }
            LoadScene(operation.sceneIndex);
            operation.progress = 1;
            operation.isDone = true;
        }
    }
}
