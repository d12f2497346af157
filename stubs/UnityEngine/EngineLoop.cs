// Stand-in for the Unity engine's player loop (not Unity itself): the example and the tests call
// Step for each frame, and Clear for a new, empty scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Drops every object and coroutine.</summary>
        public static void Clear()
        {
            objects.Clear();
            coroutines.Clear();
        }

        /// <summary>
        /// One frame over the active objects: Awake on first activation, Start before the first
        /// Update, Update, then coroutines and clips.
        /// </summary>
        public static void Step(float dt)
        {
            Time.deltaTime = dt;
            List<MonoBehaviour> live = Live<MonoBehaviour>();
            foreach (MonoBehaviour b in live.Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (MonoBehaviour b in live.Where(b => !b.started && b.gameObject.activeInHierarchy))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in live.Where(b => b.started && b.gameObject.activeInHierarchy))
                Call(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner.gameObject.activeInHierarchy && (c.wait -= dt) <= 0 && !Run(c.MoveNext))
                    coroutines.Remove(c);
            }
            foreach (Animation clip in Live<Animation>())
            {
                float from = clip.time;
                clip.time += dt;
                foreach ((float time, string method) in clip.events)
                {
                    if (time > from && time <= clip.time && clip.gameObject.activeInHierarchy)
                        clip.gameObject.SendMessage(method);
                }
            }
        }

        static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        /// <summary>Calls the behaviour's method of that name, if it has one; as in Unity, an
        /// exception is logged and the frame goes on.</summary>
        internal static bool Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m == null)
                return false;
            Run(() => { m.Invoke(b, null); return true; });
            return true;
        }

        static bool Run(Func<bool> action)
        {
            try
            {
                return action();
            }
            catch (Exception e)
            {
                Debug.LogError(e is TargetInvocationException ? e.InnerException : e);
                return false;
            }
        }
    }
}
