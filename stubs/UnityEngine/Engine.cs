// Stand-in for the Unity engine's player loop, physics, input, time and scenes, written from what
// src/ calls. Engine is the host's side: it holds the scene and runs one frame, a fixed step of
// 0.02 s, in Unity's order, with the keys held in that frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        public static bool quit;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void Reset()
        {
            scene.Clear();
            routines.Clear();
            touching.Clear();
            Input.held.Clear();
            Time.frameCount = 0;
            quit = false;
        }

        // Takes an object out of the scene, so that it runs only as its clones.
        public static GameObject Prefab(GameObject obj)
        {
            scene.Remove(obj);
            return obj;
        }

        public static void Frame(params string[] keys)
        {
            Input.last = Input.held;
            Input.held = new HashSet<string>(keys);
            Time.frameCount++;
            Send("FixedUpdate");
            Triggers();
            Send("Update");
            Send("LateUpdate");
            // A routine started in this frame that yields anything but WaitForSeconds is due at
            // once and resumes here in the same frame; Unity resumes such a routine in the next
            // frame, and resumes null and WaitForSeconds waits after Update, not after LateUpdate.
            foreach (var r in routines.FindAll(r => r.due <= Time.time))
            {
                routines.Remove(r);
                Resume(r.owner, r.routine);
            }
            foreach (var obj in scene.FindAll(g => g.destroyed))
            {
                scene.Remove(obj);
                routines.RemoveAll(r => r.owner.gameObject == obj);
            }
        }

        internal static IEnumerable<Collider> Colliders() => scene.SelectMany(g => g.components.OfType<Collider>());

        internal static void Awake(Component c)
        {
            Call(c, "Awake");
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        /// <summary>
        /// Only OnTriggerEnter is sent here, once to each side of a new overlap, and no Rigidbody
        /// is needed; Unity also sends OnTriggerStay and OnTriggerExit and needs a Rigidbody on one
        /// side.
        /// </summary>
        static void Triggers()
        {
            var now = new HashSet<(Collider, Collider)>();
            var all = Colliders().ToList();
            foreach (var a in all)
            {
                foreach (var b in all.Where(b => b.gameObject != a.gameObject && (a.isTrigger || b.isTrigger)))
                {
                    var d = a.transform.position - b.transform.position;
                    var reach = (a.size + b.size) * 0.5f;
                    if (System.Math.Abs(d.x) < reach.x && System.Math.Abs(d.y) < reach.y && System.Math.Abs(d.z) < reach.z)
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            Send(a.gameObject, "OnTriggerEnter", b);
                        }
                    }
                }
            }
            touching = now;
        }

        static void Send(string message)
        {
            foreach (var obj in scene.ToArray())
            {
                Send(obj, message);
            }
        }

        static void Send(GameObject obj, string message, params object[] args)
        {
            foreach (var b in obj.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToArray())
            {
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
                Call(b, message, args);
            }
        }

        static void Call(Component c, string message, params object[] args)
        {
            c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest collider that the ray enters within maxDistance; one that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var d = direction * (1 / direction.magnitude);
            foreach (var c in Engine.Colliders())
            {
                var low = c.transform.position - c.size * 0.5f;
                var high = c.transform.position + c.size * 0.5f;
                float near = 0, far = maxDistance;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    inside &= origin[i] > low[i] && origin[i] < high[i];
                    float t1 = (low[i] - origin[i]) / d[i], t2 = (high[i] - origin[i]) / d[i];
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if (!inside && near <= far)
                {
                    maxDistance = near;
                    hitInfo.point = origin + d * near;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>(), last = new HashSet<string>();

        /// <summary>
        /// An unknown key name gives false here; Unity throws an ArgumentException.
        /// </summary>
        public static bool GetKey(string name) => held.Contains(name);

        public static bool GetKeyDown(string name) => held.Contains(name) && !last.Contains(name);
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }
        public static float deltaTime => 0.02f;
        public static float time => frameCount * deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    // The scenes themselves are not written: loading one only makes its name the active one.
    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// The name changes at once here; Unity completes the load in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            active.name = sceneName;
        }
    }
}
