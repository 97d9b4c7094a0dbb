// Stand-in for the Unity engine (UnityEngine), which can't be had here. It holds only the members
// the game's scripts call, plus the frame loop and scene list that the Unity player would run
// (Engine). Objects keep their last state and tell it through ToString.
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
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) { Engine.Start(this, routine); }
        public void StopAllCoroutines() { Engine.Stop(this); }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class GameObject : Object
    {
        public readonly List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        /// <summary>
        /// Only the flag changes here. Unity also stops the object's running coroutines and sends
        /// OnDisable when a GameObject is deactivated, while routines here keep running.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// The name is matched whole, whereas Unity's Find reads a name containing '/' as a
        /// hierarchy path.
        /// </summary>
        public static GameObject Find(string name) { return Engine.scene.FirstOrDefault(o => o.name == name && o.activeSelf); }

        public override string ToString() { return activeSelf ? "active" : "inactive"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    /// <summary>A blank placeholder: no art exists here, only the name.</summary>
    public class Sprite : Object
    {
        public override string ToString() { return name; }
    }

    public enum FontStyle { Normal, BoldAndItalic }

    public class Animator : Behaviour
    {
        public string state = "";
        public void Play(int stateNameHash) { state = "play " + stateNameHash; }
        public void SetTrigger(string trigger) { state = "trigger " + trigger; }
        public void SetBool(string key, bool value) { state = key + " = " + value; }
        public override string ToString() { return state; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public override string ToString() { return isPlaying ? "playing" : "stopped"; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        /// <summary>
        /// This seeds System.Random, so a given seed yields other rolls than Unity's own generator
        /// would.
        /// </summary>
        public static void InitState(int seed) { random = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Time
    {
        public static float time;
        public static float timeScale = 1;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
        public string sceneName;
    }

    public static class Application
    {
        public static string identifier = "com.example.forgegame";

        /// <summary>The data folder: GAME_DATA_DIR, or "save" in the current folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                // The folder is GAME_DATA_DIR or ./save, created on demand. It ends in a
                // separator, unlike Unity's persistentDataPath, so a file name joined with a plain
                // + forms a path here.
                string path = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "save");
                Directory.CreateDirectory(path);
                return path.EndsWith(Path.DirectorySeparatorChar) ? path : path + Path.DirectorySeparatorChar;
            }
        }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    /// <summary>Kept in the file PlayerPrefs.txt of the data folder, one "key=value" a line.</summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, int> values = new Dictionary<string, int>();

        static string FilePath { get { return Application.persistentDataPath + "PlayerPrefs.txt"; } }

        static Dictionary<string, int> Values()
        {
            if (loadedFrom != FilePath)
            {
                loadedFrom = FilePath;
                values = File.Exists(loadedFrom)
                    ? File.ReadAllLines(loadedFrom).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Values().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { Values()[key] = value; }

        /// <summary>
        /// Nothing reaches the file until Save is called; Unity also writes prefs when the
        /// application quits.
        /// </summary>
        public static void Save() { File.WriteAllLines(FilePath, Values().Select(p => p.Key + "=" + p.Value)); }
    }

    /// <summary>
    /// What the Unity player does around the scripts: the live scene's objects, coroutines, the
    /// frame loop and scene loading. Not part of Unity's API.
    /// </summary>
    public static class Engine
    {
        public const float frame = 1f / 60f;
        public static List<GameObject> scene = new List<GameObject>();
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static List<Routine> routines = new List<Routine>();
        static AsyncOperation loading;
        static double now;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wakeAt;
            public bool stopped;
        }

        public static void Start(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        public static void Stop(MonoBehaviour owner)
        {
            foreach (Routine routine in routines.Where(r => r.owner == owner))
            {
                routine.stopped = true;
            }
            routines.RemoveAll(r => r.owner == owner);
        }

        static void Step(Routine routine)
        {
            bool more;
            try
            {
                more = routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().FullName + ": " + e.Message);
                more = false;
            }
            WaitForSeconds wait = more ? routine.body.Current as WaitForSeconds : null;
            routine.wakeAt = wait == null ? now : now + wait.seconds;
            if (!more || routine.stopped)
            {
                routine.stopped = true;
                routines.Remove(routine);
            }
        }

        /// <summary>Lets the game run this many seconds, frame by frame.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frame); i++)
            {
                now += frame * Time.timeScale;
                Time.time = (float)now;
                foreach (Routine routine in routines.ToList())
                {
                    if (!routine.stopped && routine.wakeAt <= now + 1e-6)
                    {
                        Step(routine);
                    }
                }
                if (loading != null && loading.allowSceneActivation)
                {
                    AsyncOperation done = loading;
                    loading = null;
                    Load(done.sceneName);
                    done.progress = 1;
                    done.isDone = true;
                }
            }
        }

        public static AsyncOperation LoadAsync(string name)
        {
            // Progress reads 0.9 at once, where Unity climbs to it. The switch happens in the
            // first Run frame that finds allowSceneActivation set.
            loading = new AsyncOperation { sceneName = name, progress = 0.9f };
            return loading;
        }

        /// <summary>Destroys the live scene, builds the named one, then runs Awake and Start.</summary>
        public static void Load(string name)
        {
            foreach (Routine routine in routines)
            {
                routine.stopped = true;
            }
            routines.Clear();
            scene = new List<GameObject>();
            builders[name]();
            // Awake and Start run on every script, including those on inactive objects, which
            // Unity skips until they are activated. Start also follows straight after all Awakes
            // instead of waiting for the first frame.
            List<MonoBehaviour> scripts = scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            Call(scripts, "Awake");
            Call(scripts, "Start");
        }

        static void Call(List<MonoBehaviour> scripts, string method)
        {
            foreach (MonoBehaviour script in scripts)
            {
                MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                try
                {
                    info?.Invoke(script, null);
                }
                catch (TargetInvocationException e)
                {
                    Console.WriteLine(e.InnerException);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.LoadAsync(sceneName); }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void Transaction(string productId, decimal amount, string currency, string transactionId, string signature)
        {
            // Only prints; no transaction is reported anywhere.
            Debug.Log("Analytics.Transaction " + productId + " " + amount + " " + currency + " " + transactionId);
        }
    }
}
