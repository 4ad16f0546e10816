// Stand-in for the Unity engine's player loop: frames, life cycle, coroutines, scene loads and the host side that the start uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 50f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static bool makingAsset;
        internal static string pendingScene;
        internal static double time;
        static readonly List<Routine> routines = new List<Routine>();
        static bool loading;

        public static string scene { get; private set; }
        public static bool quit { get; internal set; }

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void AddResource(string path, Object asset)
        {
            resources[path] = asset;
        }

        // Builds a prefab asset: it gets no Awake, Start or Update and no scene load destroys it.
        public static GameObject MakeAsset(Func<GameObject> build)
        {
            makingAsset = true;
            GameObject asset = build();
            makingAsset = false;
            return asset;
        }

        // Queues a left click at a point for the next frame.
        public static void Click(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.clicked = true;
        }

        // The active, enabled components of a type on the live objects, in the order they were made.
        public static IEnumerable<T> Live<T>() where T : Component
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).Where(c => !(c is Behaviour b) || b.enabled);
        }

        // Plays frames, and more while a scene load waits, until the game quits.
        public static void Play(int frames)
        {
            for (int i = 0; (i < frames || pendingScene != null) && !quit; i++)
            {
                Frame();
            }
        }

        static void Frame()
        {
            if (pendingScene != null)
            {
                LoadScene();
            }
            time += Time.deltaTime;
            // Start once before the first Update, also for what another Start makes.
            List<MonoBehaviour> starting;
            while ((starting = Behaviours().Where(b => !b.started && Runs(b)).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in starting.Where(Runs))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && Runs(behaviour))
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.owner || !routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (time >= routine.until)
                {
                    routines.Remove(routine);
                    Step(routine);
                }
            }
            Input.clicked = false;
            foreach (Object obj in destroyQueue.ToArray())
            {
                Kill(obj);
            }
            destroyQueue.Clear();
        }

        static void LoadScene()
        {
            scene = pendingScene;
            pendingScene = null;
            foreach (GameObject root in objects.Where(o => o.transform.parent is null && !o.kept).ToArray())
            {
                Kill(root);
            }
            int first = objects.Count;
            loading = true;
            Run(scenes[scene]);
            loading = false;
            // Awake after the whole scene is built, in the order its objects were made.
            foreach (GameObject obj in objects.Skip(first).ToArray())
            {
                AwakeComponents(obj);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Runs(MonoBehaviour behaviour)
        {
            return behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy && !destroyQueue.Contains(behaviour.gameObject);
        }

        // Awake once, when an object is first active in the hierarchy.
        internal static void Wake(GameObject obj)
        {
            if (!loading && !obj.asset && obj.activeInHierarchy)
            {
                foreach (GameObject part in Tree(obj))
                {
                    AwakeComponents(part);
                }
            }
        }

        static void AwakeComponents(GameObject obj)
        {
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!behaviour.awoken && obj.activeInHierarchy)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
            }
        }

        static IEnumerable<GameObject> Tree(GameObject obj)
        {
            return new[] { obj }.Concat(obj.transform.children.ToArray().SelectMany(child => Tree(child.gameObject)));
        }

        // Destroying a GameObject destroys its children and components; those that woke get OnDestroy.
        static void Kill(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                foreach (GameObject part in Tree(gameObject).ToArray())
                {
                    part.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList().ForEach(b => Call(b, "OnDestroy"));
                    part.components.ForEach(c => c.destroyed = true);
                    part.destroyed = true;
                    objects.Remove(part);
                }
                gameObject.transform.parent?.children.Remove(gameObject.transform);
            }
            else if (obj is Component component)
            {
                // A destroyed component gets no OnDestroy here, where Unity calls it on a
                // MonoBehaviour that had woken.
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// Only Awake, Start, Update and OnDestroy are ever called here; Unity also calls OnEnable,
        /// OnDisable, LateUpdate and FixedUpdate.
        /// </summary>
        static void Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (info != null)
            {
                // A Start that returns IEnumerator is called, but its iterator is dropped, so its
                // body never runs; Unity would run it as a coroutine.
                Run(() => info.Invoke(behaviour, null));
            }
        }

        // An exception is logged and the frame goes on, as in Unity.
        static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception cause = e is TargetInvocationException ? e.InnerException : e;
                Debug.LogError(cause.GetType().Name + ": " + cause.Message);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Step(new Routine { owner = owner, body = body });
        }

        static void Step(Routine routine)
        {
            bool more = false;
            Run(() => more = routine.body.MoveNext());
            if (more)
            {
                // Only WaitForSeconds delays; any other yielded value, a nested IEnumerator
                // included, resumes at the next frame, where Unity waits for a yielded coroutine
                // to finish.
                routine.until = time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0f);
                routines.Add(routine);
            }
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double until;
        }
    }
}
