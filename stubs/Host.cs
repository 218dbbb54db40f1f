// Stand-in for the Unity engine: the host's side, which holds the scene's objects, feeds input and steps frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float resumeAt;
            public int frame;
        }

        // Scene names in build order, given by Reset; the first is active until a load.
        internal static string[] scenes = { "Scene" };
        internal static string activeScene = scenes[0], loadingScene;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static int frame;

        // Empties the world and makes the first of the scene names active.
        public static void Reset(params string[] sceneNames)
        {
            scenes = sceneNames.Length > 0 ? sceneNames : new[] { "Scene" };
            (activeScene, loadingScene, Time.time) = (scenes[0], null, 0);
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            touching.Clear();
            axes.Clear();
            held.Clear();
            down.Clear();
            up.Clear();
        }

        // A key or mouse button goes down on the next frame and stays held until Release.
        public static void Press(KeyCode key)
        {
            down.Add(key);
            held.Add(key);
        }

        public static void Release(KeyCode key)
        {
            held.Remove(key);
            up.Add(key);
        }

        public static void Step()
        {
            frame++;
            Time.time += Time.deltaTime;
            var behaviours = All<MonoBehaviour>();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (var b in behaviours.Where(b => b && b.enabled && b.gameObject.activeInHierarchy)) b.Send("Update");
            foreach (var r in routines.ToList().Where(r => r.frame < frame && Time.time >= r.resumeAt)) Resume(r);

            // Bodies only drift by their velocity. Unlike Unity, there is no gravity, drag or
            // collision response.
            foreach (var body in All<Rigidbody>()) body.transform.position += body.velocity * Time.deltaTime;
            // Agents walk a straight line at full speed, unlike Unity's NavMeshAgent, which
            // follows a path on the navmesh and accelerates.
            foreach (var agent in All<AI.NavMeshAgent>().Where(a => a.destination.HasValue))
            {
                var way = agent.destination.Value - agent.transform.position;
                var stride = agent.speed * Time.deltaTime;
                agent.transform.position = way.magnitude <= stride ? agent.destination.Value : agent.transform.position + way * (stride / way.magnitude);
            }
            Contacts();

            foreach (var obj in doomed.ToList()) Remove(obj);
            doomed.Clear();
            if (loadingScene != null)
            {
                foreach (var obj in objects.ToList()) Remove(obj);
                (activeScene, loadingScene) = (loadingScene, null);
            }
            down.Clear();
            up.Clear();
        }

        internal static List<T> All<T>() where T : Component =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).Where(c => !(c is Behaviour b) || b.enabled).ToList();

        internal static void Awaken()
        {
            foreach (var b in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                b.Send("Awake");
            }
        }

        // Runs a coroutine to its next yield; a stopped or inactive owner ends it.
        internal static void Resume(Routine r)
        {
            routines.Remove(r);
            if (!r.owner || !r.owner.gameObject.activeInHierarchy || !r.routine.MoveNext()) return;
            r.resumeAt = Time.time + ((r.routine.Current as WaitForSeconds)?.seconds ?? 0);
            r.frame = frame;
            routines.Add(r);
        }

        static void Remove(Object obj)
        {
            if (obj is GameObject g)
            {
                foreach (var child in objects.Where(o => ReferenceEquals(o.transform.parent, g.transform)).ToList()) Remove(child);
                objects.Remove(g);
                g.components.ForEach(c => c.destroyed = true);
            }
            else if (obj is Component c) c.gameObject.components.Remove(c);
            obj.destroyed = true;
        }

        // Starts and ends of overlaps between colliders send the trigger and collision messages.
        static void Contacts()
        {
            var colliders = All<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].Overlaps(colliders[j])) now.Add((colliders[i], colliders[j]));

            // Colliders keep their order in the list, so a pair is always found the same way round.
            foreach (var (a, b) in now.Except(touching))
            {
                Rigidbody bodyA = a.GetComponent<Rigidbody>(), bodyB = b.GetComponent<Rigidbody>();
                // Here a trigger pair reports even when neither side has a Rigidbody. Unity sends
                // trigger messages only when one of the two has a Rigidbody or
                // CharacterController.
                if (a.isTrigger || b.isTrigger) Exchange("OnTriggerEnter", a, b);
                else if (bodyA || bodyB)
                {
                    var velocity = (bodyA?.velocity ?? Vector3.zero) - (bodyB?.velocity ?? Vector3.zero);
                    Send(a, "OnCollisionEnter", new Collision { relativeVelocity = velocity });
                    Send(b, "OnCollisionEnter", new Collision { relativeVelocity = velocity });
                }
            }
            foreach (var (a, b) in touching.Except(now))
                if ((a.isTrigger || b.isTrigger) && colliders.Contains(a) && colliders.Contains(b)) Exchange("OnTriggerExit", a, b);
            touching = now;
        }

        static void Exchange(string message, Collider a, Collider b)
        {
            Send(a, message, b);
            Send(b, message, a);
        }

        static void Send(Component to, string message, object arg) => to.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => m.Send(message, arg));
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// A fixed 1/60 s every frame, where Unity measures each frame's real duration.
        /// </summary>
        public static float deltaTime = 1 / 60f;
    }

    public enum KeyCode { E, F, R, LeftShift, LeftControl, Mouse0, Mouse1 }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Host.down.Contains(key);
        public static bool GetMouseButtonDown(int button) => Host.down.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => Host.up.Contains(KeyCode.Mouse0 + button);
        /// <summary>
        /// Returns the value set in axes at once, where Unity's GetAxis eases keyboard axes toward
        /// it. An axis that was never set gives 0, where Unity throws for an axis it does not
        /// define.
        /// </summary>
        public static float GetAxis(string axisName) => Host.axes.GetValueOrDefault(axisName);
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, unlike Unity's PlayerPrefs, which keeps values between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => ints.GetValueOrDefault(key, defaultValue);
    }
}
