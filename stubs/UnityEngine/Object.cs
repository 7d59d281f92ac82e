// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only the members the game's scripts call, with Unity's lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// False for null and for destroyed objects, as in Unity.
        /// </summary>
        public static implicit operator bool(Object obj)
        {
            return (object)obj != null && !obj.destroyed;
        }

        /// <summary>
        /// The scripts destroy whole GameObjects only.
        /// </summary>
        public static void Destroy(Object obj)
        {
            ((GameObject)obj).Destroy();
        }

        /// <summary>
        /// Clones the original's GameObject with its hierarchy and components, then wakes the clone.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            Component component = original as Component;
            GameObject source = component ? component.gameObject : original as GameObject;
            GameObject clone = source.Clone();
            if (clone.activeInHierarchy)
            {
                clone.Activate();
            }
            return component ? clone.components[source.components.IndexOf(component)] as T : clone as T;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// A Component argument throws InvalidCastException here, whereas Unity keeps that
        /// component's GameObject across loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keep = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// This object first, then its children depth first.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            // Inactive objects, this one included, are searched too, unlike Unity, whose default
            // overload returns only components found on active GameObjects.
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null)
                {
                    found = child.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        internal Component Copy()
        {
            // The copy is shallow, so fields that refer to objects in the original's hierarchy
            // still point at the originals, unlike Unity's Instantiate, which remaps such
            // references to the matching objects in the clone.
            Component copy = (Component)MemberwiseClone();
            MonoBehaviour behaviour = copy as MonoBehaviour;
            if (behaviour != null)
            {
                behaviour.awoken = behaviour.started = behaviour.onEnabled = false;
                behaviour.routines = new List<Routine>();
            }
            return copy;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it calls neither OnEnable nor OnDisable, unlike Unity's enabled
        /// property, which does.
        /// </summary>
        public bool enabled = true;

        public bool isActiveAndEnabled
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }

    internal class Routine
    {
        internal IEnumerator enumerator;
        internal string methodName;
        internal int frame;
        internal float resumeAt;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;
        internal List<Routine> routines = new List<Routine>();

        /// <summary>
        /// Writes to standard output instead of Unity's log.
        /// </summary>
        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Runs the routine to its first yield at once; Host.Step resumes it after the frame's
        /// Updates, the next frame or once a WaitForSeconds has passed.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing, unlike Unity, which returns a Coroutine handle that StopCoroutine
            // can take.
            StartRoutine(new Routine { enumerator = routine });
        }

        /// <summary>
        /// Starts this behaviour's parameterless coroutine method of that name; StopCoroutine with
        /// the same name stops it.
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            StartRoutine(new Routine { enumerator = (IEnumerator)method.Invoke(this, null), methodName = methodName });
        }

        void StartRoutine(Routine started)
        {
            routines.Add(started);
            Advance(started);
        }

        /// <summary>
        /// Stops every routine started by this method name.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
            routines.RemoveAll(r => r.methodName == methodName);
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }

        internal void Resume()
        {
            foreach (Routine routine in routines.ToList())
            {
                if (routines.Contains(routine) && routine.frame < Host.frame && Time.time >= routine.resumeAt)
                {
                    Advance(routine);
                }
            }
        }

        void Advance(Routine routine)
        {
            routine.frame = Host.frame;
            if (!routine.enumerator.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.enumerator.Current as WaitForSeconds;
            routine.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep, prefab;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return active; }
        }

        /// <summary>
        /// A prefab's objects are never active: they only serve as originals for Instantiate.
        /// </summary>
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool inPrefab
        {
            get { return transform.parent == null ? prefab : transform.parent.gameObject.inPrefab; }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds the components that the type requires first; on an active object the new one is
        /// woken at once (Awake, then OnEnable).
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.type.IsInstanceOfType))
                {
                    AddComponent(required.type);
                }
            }
            Component component = (Component)Activator.CreateInstance(type);
            Attach(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && activeInHierarchy)
            {
                Wake(behaviour);
            }
            return component;
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            if (!wasActive && activeInHierarchy)
            {
                Activate();
            }
            else if (wasActive && !activeInHierarchy)
            {
                Deactivate();
            }
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Host.Call(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.onEnabled && activeInHierarchy)
            {
                behaviour.onEnabled = true;
                Host.Call(behaviour, "OnEnable");
            }
        }

        /// <summary>
        /// Wakes each behaviour in turn, then the children; one that deactivates the object stops
        /// the rest.
        /// </summary>
        internal void Activate()
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (activeInHierarchy)
                {
                    Wake(behaviour);
                }
            }
            foreach (Transform child in transform.children.ToList())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    child.gameObject.Activate();
                }
            }
        }

        void Deactivate()
        {
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Deactivate();
            }
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (behaviour.onEnabled)
                {
                    behaviour.onEnabled = false;
                    behaviour.StopAllCoroutines();
                    Host.Call(behaviour, "OnDisable");
                }
            }
        }

        /// <summary>
        /// Takes effect at once, so the object reads as false straight away, unlike Unity, which
        /// delays destruction until after the current frame's Update loop.
        /// </summary>
        internal void Destroy()
        {
            if (destroyed)
            {
                return;
            }
            Deactivate();
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Destroy();
            }
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (behaviour.awoken)
                {
                    Host.Call(behaviour, "OnDestroy");
                }
            }
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            transform.SetParent(null);
            Host.objects.Remove(this);
        }

        internal GameObject Clone()
        {
            // The clone keeps the original's name, whereas Unity appends "(Clone)" to it.
            GameObject clone = new GameObject(name);
            clone.active = active;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localScale = transform.localScale;
            foreach (Component component in components.Skip(1))
            {
                clone.Attach(component.Copy());
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone().transform.SetParent(clone.transform);
            }
            return clone;
        }
    }

    /// <summary>
    /// Position and scale only (no rotation); a child's position is its parent's plus its local
    /// position.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// Setting it keeps the world position.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                SetParent(value);
                position = world;
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        internal void SetParent(Transform value)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = value;
            if (value != null)
            {
                value.children.Add(this);
            }
        }

        /// <summary>
        /// Follows a path of child names such as "a/b/c"; null when a name is missing.
        /// </summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.children.FirstOrDefault(c => c.name == part);
                if (found == null)
                {
                    return null;
                }
            }
            return found;
        }

        public Transform FindChild(string path)
        {
            return Find(path);
        }
    }
}
