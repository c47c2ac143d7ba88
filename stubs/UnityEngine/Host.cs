// A plain stand-in for the Unity engine's player loop: scenes, lifecycle messages, coroutines,
// 2D triggers, time and input. Host holds the few things that only the Unity player itself does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host-facing side of the engine: register a scene, keep a prefab outside the scene, run
    /// one frame, hold or release a key.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static string activeScene, pendingScene;
        internal static int frameCount;
        private static bool building;
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<Rigidbody2D, HashSet<Collider2D>> contacts = new Dictionary<Rigidbody2D, HashSet<Collider2D>>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double resumeAt;
        }

        internal static double time => frameCount * (double)Time.deltaTime;

        public static int RunningCoroutines => routines.Count;

        /// <summary>The build callback makes the scene's objects when it is loaded.</summary>
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Takes the object out of the scene: it is never woken, found or unloaded.</summary>
        public static void KeepAsPrefab(GameObject prefab) => roots.Remove(prefab);

        public static void Hold(KeyCode key)
        {
            if (Input.held.Add(key)) Input.down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            if (Input.held.Remove(key)) Input.up.Add(key);
        }

        /// <summary>
        /// In this stub each frame runs exactly one FixedUpdate, unlike Unity, which runs as many
        /// fixed steps as the elapsed time needs, possibly none.
        /// </summary>
        public static void Frame()
        {
            if (pendingScene != null) Load();
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (Ready(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            Each("FixedUpdate");
            Triggers();
            Each("Update");
            Coroutines();
            Each("LateUpdate");
            frameCount++;
            Input.down.Clear();
            Input.up.Clear();
            Flush();
            if (pendingScene != null) Load();
        }

        internal static List<GameObject> Active() => roots.ToList().SelectMany(Walk).ToList();

        private static IEnumerable<GameObject> Walk(GameObject gameObject) =>
            gameObject.activeSelf
                ? new[] { gameObject }.Concat(gameObject.transform.children.ToList().SelectMany(c => Walk(c.gameObject)))
                : Enumerable.Empty<GameObject>();

        private static List<MonoBehaviour> Behaviours() => Active().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        private static bool Ready(MonoBehaviour behaviour) =>
            !behaviour.destroyed && behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        private static void Each(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (Ready(behaviour) && behaviour.started) Send(behaviour, message);
            }
        }

        /// <summary>Calls the message by reflection, public or private; an exception is logged, as Unity does.</summary>
        private static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                method?.Invoke(behaviour, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        /// <summary>Awake and OnEnable, as a behaviour on an active object first gets them.</summary>
        internal static void Wake(MonoBehaviour behaviour)
        {
            if (building || !behaviour.gameObject.activeInHierarchy) return;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.enableSent)
            {
                behaviour.enableSent = true;
                Send(behaviour, "OnEnable");
            }
        }

        internal static void Activate(GameObject gameObject)
        {
            if (building || !gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Wake(behaviour);
            }
            foreach (Transform child in gameObject.transform.children.ToList())
            {
                Activate(child.gameObject);
            }
        }

        internal static void Deactivate(GameObject gameObject)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => b.enableSent).ToList())
            {
                behaviour.enableSent = false;
                Send(behaviour, "OnDisable");
            }
            foreach (Transform child in gameObject.transform.children.Where(c => c.gameObject.activeSelf).ToList())
            {
                Deactivate(child.gameObject);
            }
        }

        internal static void EnabledChanged(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken || !behaviour.gameObject.activeInHierarchy) return;
            if (behaviour.enabled) Wake(behaviour);
            else if (behaviour.enableSent)
            {
                behaviour.enableSent = false;
                Send(behaviour, "OnDisable");
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        internal static void StopCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        /// <summary>Runs the routine to its next yield; it resumes on a later frame once its wait is over.</summary>
        private static void Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frameCount;
            // In this stub only WaitForSeconds delays a routine. Any other yielded value, a nested
            // coroutine included, resumes on the next frame, unlike Unity, which waits for a
            // yielded coroutine to finish.
            routine.resumeAt = time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        private static void Coroutines()
        {
            foreach (Routine routine in routines.ToList())
            {
                if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
                else if (routine.frame < frameCount && time >= routine.resumeAt - 1e-6) Advance(routine);
            }
        }

        /// <summary>Trigger enter and exit from box overlaps between each rigidbody and the other boxes.</summary>
        private static void Triggers()
        {
            // In this stub only BoxCollider2D boxes overlapping a rigidbody's own box count, and
            // OnTriggerStay2D is never sent, unlike Unity, which sends it every step while the
            // contact lasts.
            List<GameObject> active = Active();
            List<BoxCollider2D> boxes = active.SelectMany(g => g.components).OfType<BoxCollider2D>().ToList();
            foreach (Rigidbody2D body in active.SelectMany(g => g.components).OfType<Rigidbody2D>().ToList())
            {
                BoxCollider2D own = body.GetComponent<BoxCollider2D>();
                if (own == null) continue;
                HashSet<Collider2D> before = contacts.TryGetValue(body, out var found) ? found : new HashSet<Collider2D>();
                var now = new HashSet<Collider2D>(boxes.Where(b => b != own && (b.isTrigger || own.isTrigger) && own.Overlaps(b)));
                contacts[body] = now;
                foreach (Collider2D other in before.Where(c => !now.Contains(c)))
                {
                    Notify("OnTriggerExit2D", own, other);
                }
                foreach (Collider2D other in now.Where(c => !before.Contains(c)))
                {
                    Notify("OnTriggerEnter2D", own, other);
                }
            }
        }

        private static void Notify(string message, Collider2D a, Collider2D b)
        {
            foreach ((Collider2D receiver, Collider2D other) in new[] { (a, b), (b, a) })
            {
                if (receiver.destroyed || !receiver.gameObject.activeInHierarchy) continue;
                foreach (MonoBehaviour behaviour in receiver.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    Send(behaviour, message, other);
                }
            }
        }

        private static void Flush()
        {
            foreach (GameObject gameObject in destroyQueue.ToList())
            {
                DestroyNow(gameObject);
            }
            destroyQueue.Clear();
        }

        private static void DestroyNow(GameObject gameObject)
        {
            if (gameObject.destroyed) return;
            if (gameObject.activeInHierarchy) Deactivate(gameObject);
            if (gameObject.transform.parent != null) gameObject.transform.parent.children.Remove(gameObject.transform);
            roots.Remove(gameObject);
            MarkDestroyed(gameObject);
        }

        private static void MarkDestroyed(GameObject gameObject)
        {
            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
            gameObject.transform.children.ForEach(c => MarkDestroyed(c.gameObject));
        }

        /// <summary>Unloads every object not kept by DontDestroyOnLoad, builds the new scene and wakes it.</summary>
        private static void Load()
        {
            string name = pendingScene;
            pendingScene = null;
            Flush();
            foreach (GameObject root in roots.Where(r => !r.kept).ToList())
            {
                DestroyNow(root);
            }
            contacts.Clear();
            activeScene = name;
            building = true;
            try
            {
                scenes[name]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject root in roots.ToList())
            {
                Activate(root);
            }
            Flush();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>One fixed step a frame.</summary>
    public static class Time
    {
        /// <summary>
        /// In this stub every frame lasts exactly 0.02 seconds, unlike Unity, where deltaTime
        /// changes from frame to frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
    }

    public enum KeyCode { None, A, D, E, S, W, Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

    /// <summary>Keys held by the host through Host.Hold and Host.Release.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>
        /// In this stub any axis name other than Horizontal reads the vertical keys, unlike Unity,
        /// which throws for an axis that is not set up.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? Held(KeyCode.D, KeyCode.RightArrow) - Held(KeyCode.A, KeyCode.LeftArrow)
            : Held(KeyCode.W, KeyCode.UpArrow) - Held(KeyCode.S, KeyCode.DownArrow);

        private static float Held(KeyCode key, KeyCode arrow) => held.Contains(key) || held.Contains(arrow) ? 1 : 0;
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// In this stub Quit only raises the quitting event, which Program's loop checks to stop,
        /// unlike Unity, which ends the player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);

        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>A scene loads at the end of the frame, through the build callback that the host registered.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;

        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
    }
}
