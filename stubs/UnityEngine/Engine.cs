// A plain stand-in for the Unity engine, not the engine: the frame loop, time, input and random numbers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<Component> components = new List<Component>();
        internal static List<GameObject> destroyed = new List<GameObject>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static IEnumerable<T> Active<T>() => components.Where(c => c.gameObject.activeInHierarchy).OfType<T>();

        /// <summary>Runs one frame.</summary>
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds;
            Time.time += seconds;
            Input.NextFrame();
            // Only Start, Update and LateUpdate are ever sent. Unity also sends Awake, OnEnable,
            // FixedUpdate and other messages, and none of them reach behaviours in this stub.
            Run("Start", true);
            Triggers();
            Run("Update", false);
            Run("LateUpdate", false);
            foreach (var obj in destroyed.SelectMany(g => g.Tree()).ToList())
            {
                obj.dead = true;
                obj.transform.Attach(null);
                components.RemoveAll(obj.components.Contains);
            }
            destroyed.Clear();
            if (SceneManager.next is string scene)
            {
                Clear();
                SceneManager.scenes[scene]();
            }
        }

        /// <summary>Destroys every object at once.</summary>
        public static void Clear()
        {
            components.ForEach(c => c.gameObject.dead = true);
            components.Clear();
            destroyed.Clear();
            touching.Clear();
            Input.Clear();
            RenderSettings.fog = false;
            SceneManager.next = null;
        }

        // Start runs once, on behaviours that existed when the frame began; the other messages run on started ones.
        static void Run(string message, bool start)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                if (b.gameObject.activeInHierarchy && b.started != start)
                {
                    b.started = true;
                    Send(b, message);
                }
            }
        }

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            try
            {
                b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        static void Triggers()
        {
            var colliders = Active<Collider>().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    // Pairs are found with no Rigidbody on either side, unlike Unity, which sends
                    // trigger messages only when one of the two objects has a Rigidbody or a
                    // character controller.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.box.Intersects(b.box)) now.Add((a, b));
                }
            }
            foreach (var (a, b) in now.Except(touching).ToList()) Message(a, b, "OnTriggerEnter");
            // A pair that ended because a side was deactivated or destroyed gets no message.
            foreach (var (a, b) in touching.Except(now).Where(p => colliders.Contains(p.Item1) && colliders.Contains(p.Item2)).ToList()) Message(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Message(Collider a, Collider b, string message)
        {
            foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, message, b);
            foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, message, a);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// Only two keys exist here, unlike Unity's KeyCode, which names every key.
    /// </summary>
    public enum KeyCode { Return, KeypadEnter }

    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static bool[] buttons = new bool[3];

        /// <summary>Makes the key a key-down for the next frame.</summary>
        public static void Press(KeyCode key) => pressed.Add(key);
        public static void SetMouseButton(int button, bool down) => buttons[button] = down;

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButton(int button) => buttons[button];

        internal static void NextFrame() => (down, pressed) = (pressed, new HashSet<KeyCode>());
        internal static void Clear() => (down, pressed, buttons) = (new HashSet<KeyCode>(), new HashSet<KeyCode>(), new bool[3]);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string next;

        /// <summary>Says how LoadScene builds the scene of that name.</summary>
        public static void Register(string name, Action build) => scenes[name] = build;

        public static void LoadScene(string sceneName) =>
            next = scenes.ContainsKey(sceneName) ? sceneName : throw new ArgumentException("scene not registered: " + sceneName);
    }
}
