// Stand-in for the Unity engine (not Unity itself): objects, components, transforms and the
// Instantiate copy, with only the members that the game, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps scene objects, components and transforms in memory and deep-copies object trees. World
    /// positions here only add parent offsets and ignore parent rotation and scale, which Unity
    /// applies.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>
        /// Deep copy of the object, its children and their components' fields; references to
        /// objects inside the copied tree point at the copies.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Copy(original, copies);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (KeyValuePair<object, object> pair in copies)
            {
                if (!(pair.Key is Component) || pair.Key is Transform)
                    continue;
                for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(pair.Key);
                        // Every instance field is copied, private and non-serialized ones too,
                        // while Unity's Instantiate copies only serialized fields; references into
                        // the copied tree are pointed at the copies.
                        f.SetValue(pair.Value, value != null && copies.TryGetValue(value, out object inside) ? inside : value);
                    }
                }
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<object, object> copies)
        {
            var copy = new GameObject(original.name) { activeSelf = original.activeSelf };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
                copies[c] = copy.Add((Component)Activator.CreateInstance(c.GetType()));
            for (int i = 0; i < original.transform.childCount; i++)
                Copy(original.transform.GetChild(i).gameObject, copies).transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = Add(new Transform());
            EngineLoop.objects.Add(this);
        }

        /// <summary>Activating an object plays its clip from the start.</summary>
        public void SetActive(bool value)
        {
            if (value && !activeSelf)
            {
                foreach (Animation clip in components.OfType<Animation>())
                    clip.time = 0;
            }
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new() => Add(new T());

        internal T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>The first active object of that name, or null.</summary>
        public static GameObject Find(string name) => EngineLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>Calls the method of that name, without arguments, on each MonoBehaviour here.</summary>
        public void SendMessage(string methodName)
        {
            if (components.OfType<MonoBehaviour>().ToList().Count(b => EngineLoop.Call(b, methodName)) == 0)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        /// <summary>Runs the routine up to its first yield now, the rest in later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            if (coroutine.MoveNext())
                EngineLoop.coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wait;

        internal bool MoveNext()
        {
            if (!routine.MoveNext())
                return false;
            // Any other yielded value counts as no wait, whereas in Unity a yielded Coroutine
            // makes the caller wait until that routine ends.
            wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            return true;
        }
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        /// <summary>
        /// Only position is kept when worldPositionStays is true; Unity also keeps world rotation
        /// and scale.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
                position = world;
        }
    }
}
