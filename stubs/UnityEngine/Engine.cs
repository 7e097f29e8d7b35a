// Stand-in for the Unity engine: the player loop, scene loading and time. There are no scene
// files: each scene is built by code that the start or a test hands to Engine.Start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags AnyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static (string name, Action build)[] scenes;
        static int? pending;
        static int frameCount;
        static double time;

        /// <summary>The scene's objects, in the order they were made.</summary>
        public static GameObject[] Objects { get { return objects.ToArray(); } }
        public static string Scene { get { return scenes[Application.loadedLevel].name; } }

        /// <summary>Starts the player afresh: drops every object, then builds the first scene.</summary>
        public static void Start(params (string name, Action build)[] buildOrder)
        {
            foreach (var o in objects.ToList())
            {
                Object.Destroy(o);
            }
            coroutines.Clear();
            Time.timeScale = 1;
            scenes = buildOrder;
            pending = null;
            Build(0);
        }

        /// <summary>Runs one frame of the given length; true when a scene was loaded at its end.</summary>
        public static bool Frame(float length)
        {
            frameCount++;
            Time.deltaTime = length * Time.timeScale;
            time += Time.deltaTime;
            var behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours)
            {
                bool active = Live(b);
                if (active && !b.enabledSeen)
                {
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        // Awake runs here, in the first frame that finds the script live. Unity
                        // instead runs it when AddComponent is called or the scene loads, so here
                        // fields set after AddComponent are already in place.
                        Call(b, "Awake");
                    }
                    b.enabledSeen = !b.destroyed;
                    if (b.enabledSeen)
                    {
                        Call(b, "OnEnable");
                    }
                }
                else if (!active)
                {
                    // Unity calls OnDisable here, and OnDestroy on destroyed scripts; this code
                    // calls neither.
                    b.enabledSeen = false;
                }
            }
            foreach (var b in behaviours.Where(b => Live(b) && b.awoken && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in behaviours.Where(b => Live(b) && b.started))
            {
                Call(b, "Update");
            }
            foreach (var c in coroutines.ToList())
            {
                if (!Live(c.owner))
                {
                    coroutines.Remove(c);
                }
                else if (frameCount > c.frame && time >= c.until - 1e-6)
                {
                    c.Step();
                }
            }
            if (pending == null)
            {
                return false;
            }
            int index = pending.Value;
            pending = null;
            foreach (var o in objects.Where(o => !o.IsKept()).ToList())
            {
                Object.Destroy(o);
            }
            Build(index);
            return true;
        }

        internal static void Load(string name)
        {
            int index = Array.FindIndex(scenes, s => s.name == name);
            if (index < 0)
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded: it is not in the build");
                return;
            }
            pending = index;
        }

        internal static void Load(int index)
        {
            pending = index;
        }

        static void Build(int index)
        {
            Application.loadedLevel = index;
            scenes[index].build();
        }

        static bool Live(MonoBehaviour b)
        {
            return !b.destroyed && b.gameObject.activeInHierarchy;
        }

        static bool IsKept(this GameObject o)
        {
            return o.keepOnLoad || (o.transform.parent != null && o.transform.parent.gameObject.IsKept());
        }

        static void Call(MonoBehaviour b, string method)
        {
            if (!b.destroyed)
            {
                b.GetType().GetMethod(method, AnyMethod, Type.EmptyTypes)?.Invoke(b, null);
            }
        }

        internal sealed class Coroutine
        {
            internal MonoBehaviour owner;
            internal IEnumerator routine;
            internal int frame;
            internal double until;

            // Runs to the next yield: WaitForSeconds counts scaled time, anything else waits a frame.
            internal void Step()
            {
                if (!routine.MoveNext())
                {
                    coroutines.Remove(this);
                    return;
                }
                var wait = routine.Current as WaitForSeconds;
                frame = frameCount;
                until = time + (wait == null ? 0 : wait.seconds);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static event Action quitting;

        public static void LoadLevel(string name)
        {
            Engine.Load(name);
        }

        public static void LoadLevel(int index)
        {
            Engine.Load(index);
        }

        public static void Quit()
        {
            // Only raises the event. Unlike a Unity build, which then closes, nothing ends here
            // unless a handler stops its own loop.
            quitting?.Invoke();
        }

        // There is no browser here: the address is printed.
        public static void OpenURL(string url)
        {
            Debug.Log("Open URL: " + url);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.Load(sceneName);
        }
    }
}
