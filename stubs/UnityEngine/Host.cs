// Host side of the engine stand-in: what Unity itself does around the scripts (the frame loop,
// building objects, prefabs, scene loads) and what its devices receive, printed one line each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static int frame;

        /// <summary>
        /// Every line a device received, in order.
        /// </summary>
        public static readonly List<string> Output = new List<string>();

        /// <summary>
        /// Builds the objects of a scene once SceneManager.LoadScene has cleared the old ones.
        /// </summary>
        public static Action<string> SceneBuilder;

        internal static void Device(string line)
        {
            Console.WriteLine(line);
            Output.Add(line);
        }

        /// <summary>
        /// Calls an engine message (Awake, Start, ...) found by name, private ones and base
        /// classes' included.
        /// </summary>
        internal static void Call(MonoBehaviour behaviour, string message)
        {
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method != null)
                {
                    method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }

        /// <summary>
        /// Makes an object under parent (or at the root) and adds the components in order, as a
        /// scene or prefab holds them.
        /// </summary>
        public static GameObject Create(string name, Transform parent, params Type[] components)
        {
            GameObject created = new GameObject(name);
            created.transform.SetParent(parent);
            foreach (Type type in components)
            {
                created.AddComponent(type);
            }
            return created;
        }

        /// <summary>
        /// Makes an inert prefab root that Resources.Load finds under path.
        /// </summary>
        public static GameObject Prefab(string path, params Type[] components)
        {
            GameObject root = new GameObject(path.Split('/').Last());
            root.prefab = true;
            prefabs[path] = root;
            foreach (Type type in components)
            {
                root.AddComponent(type);
            }
            return root;
        }

        /// <summary>
        /// The first object of that name outside the prefabs.
        /// </summary>
        public static GameObject Find(string name)
        {
            return objects.FirstOrDefault(o => o.name == name && !o.inPrefab);
        }

        internal static void LoadScene(string name)
        {
            Device("scene " + name + " loaded");
            foreach (GameObject root in objects.Where(o => o.transform.parent == null && !o.keep && !o.prefab).ToList())
            {
                root.Destroy();
            }
            if (SceneBuilder != null)
            {
                SceneBuilder(name);
            }
        }

        /// <summary>
        /// One frame: Start where due, every Update, then the coroutines that wait on this frame.
        /// </summary>
        public static void Step(float deltaTime = 1f / 60)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            AudioSettings.dspTime += deltaTime;
            List<MonoBehaviour> behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.isActiveAndEnabled && !behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.isActiveAndEnabled)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Resume();
                }
            }
            Input.keyDown = KeyCode.None;
        }

        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++)
            {
                Step();
            }
        }

        /// <summary>
        /// Destroys every object and prefab and resets the clocks, input, screen and PlayerPrefs.
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList())
            {
                root.Destroy();
            }
            prefabs.Clear();
            Output.Clear();
            PlayerPrefs.values.Clear();
            SceneBuilder = null;
            frame = 0;
            Time.time = 0;
            AudioSettings.dspTime = 0;
            Input.mouseHeld = false;
            Input.keyDown = KeyCode.None;
            Screen.width = 1920;
            Screen.height = 1080;
        }
    }
}
