// Stand-in for the Unity engine's player loop: the build's scenes, scene loading, waking (Awake,
// Start), frames (Update, Invoke, coroutines, tweens, LateUpdate, destroys) and the host's controls.
// It is not Unity: nothing is drawn, and a host program (example/) drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Func<bool>> tickers = new List<Func<bool>>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static Scene active;
        internal static KeyCode keyDown;
        static bool building;
        static int pending = -1;

        /// <summary>Set by Application.Quit: the host stops running the game.</summary>
        public static bool quit;

        // ---- for the host ----
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        /// <summary>Starts the game afresh from scene 0.</summary>
        public static void Launch()
        {
            foreach (var o in objects) o.destroyed = true;
            objects.Clear(); tickers.Clear(); doomed.Clear(); Social.unlocked.Clear();
            Time.time = 0; Time.timeScale = 1; quit = false; pending = -1; keyDown = KeyCode.None;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Open(0);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !quit; i--) Frame();
        }

        public static void PressKey(KeyCode key) { keyDown = key; Frame(); }

        public static void Print(string line) { Console.WriteLine(line); }

        // ---- the frame ----
        static void Frame()
        {
            // Each frame advances a fixed 1/60 s times Time.timeScale, so "wait 1" runs 60 frames
            // and a time scale of 0 freezes Time.time. Unity's deltaTime is the measured frame
            // time instead.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = Behaviours();
            // Only Start, Update and LateUpdate are sent each frame. Unity also sends FixedUpdate,
            // OnEnable, OnDisable and OnDestroy, which scripts never receive here.
            foreach (var b in live.Where(b => !b.started)) { b.started = true; Send(b, "Start"); }
            foreach (var b in live) Send(b, "Update");
            foreach (var b in Behaviours()) b.StepRoutines();
            foreach (var t in tickers.ToArray()) if (t()) tickers.Remove(t);
            foreach (var b in Behaviours()) Send(b, "LateUpdate");
            foreach (var go in doomed) Remove(go);
            doomed.Clear();
            keyDown = KeyCode.None;
            if (pending >= 0) Open(pending);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(b => b.enabled && b.awoken).ToList();
        }

        internal static void Send(MonoBehaviour b, string message)
        {
            MethodInfo m;
            string key = b.GetType().FullName + "." + message;
            if (!methods.TryGetValue(key, out m))
                methods[key] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null) Guard(b, message, () => m.Invoke(b, null));
        }

        /// <summary>As in Unity, an exception in a script is printed and the game goes on.</summary>
        internal static void Guard(Component c, string what, Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException) e = e.InnerException;
                Print("Exception in " + c.GetType().Name + "." + what + ": " + e.GetType().Name + ": " + e.Message);
            }
        }

        // ---- objects ----
        internal static void Wake(IEnumerable<GameObject> gos)
        {
            if (building) return;
            var all = gos.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(c => !c.awoken).ToList();
            foreach (var c in all.Where(c => !(c is MonoBehaviour))) { c.awoken = true; c.OnAwake(); }
            foreach (var c in all.OfType<MonoBehaviour>()) { c.awoken = true; Send(c, "Awake"); }
        }

        internal static void Destroy(GameObject go) { doomed.Add(go); }

        static void Remove(GameObject go)
        {
            for (int i = go.transform.childCount - 1; i >= 0; i--) Remove(go.transform.GetChild(i).gameObject);
            go.transform.parent = null;
            go.destroyed = true;
            objects.Remove(go);
        }

        // ---- scenes ----
        internal static void Load(int index, string asked)
        {
            if (index < 0 || index >= scenes.Count)
                Print("Error: scene '" + asked + "' couldn't be loaded because it has not been added to the build settings");
            else pending = index;
        }

        internal static int IndexOf(string name) { return scenes.FindIndex(s => s.Key == name); }

        static void Open(int index)
        {
            pending = -1;
            foreach (var o in objects) o.destroyed = !o.transform.root.gameObject.kept;
            objects.RemoveAll(o => o.destroyed);
            active = new Scene { name = scenes[index].Key, buildIndex = index };
            int first = objects.Count;
            building = true;
            try { scenes[index].Value(); } finally { building = false; }
            Wake(objects.Skip(first).ToList());
        }
    }
}
