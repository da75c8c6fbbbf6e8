// Stand-in for the Unity engine's player loop (not Unity's code): Awake on AddComponent, then, frame by frame,
// Start, the coroutines and the clock.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;
        }

        private static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
        private static readonly List<Routine> routines = new List<Routine>();

        // One frame: Start on each new component, then each coroutine whose wait is over, then the clock moves on.
        // Returns whether a coroutine is still running.
        public static bool Frame()
        {
            var due = routines.FindAll(routine => routine.resumeAt <= Time.time);
            foreach (var behaviour in unstarted.ToArray())
            {
                unstarted.Remove(behaviour);
                Call(behaviour, "Start");
            }
            foreach (var routine in due)
            {
                if (routines.Contains(routine) && !Step(routine))
                {
                    routines.Remove(routine);
                }
            }
            // The clock moves a fixed 0.02 s per frame here, unlike Unity, where Time.time follows
            // real frame time.
            Time.time += Time.fixedDeltaTime;
            return routines.Count > 0;
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            unstarted.Add(behaviour);
            Call(behaviour, "Awake");
        }

        internal static void Remove(MonoBehaviour behaviour)
        {
            unstarted.Remove(behaviour);
            routines.RemoveAll(routine => ReferenceEquals(routine.owner, behaviour));
            // Only OnDisable is sent; Unity also sends OnDestroy.
            Call(behaviour, "OnDisable");
        }

        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            if (Step(routine))
            {
                routines.Add(routine);
            }
        }

        // Runs a coroutine to its next yield: null or a number waits a frame, WaitForSeconds its seconds.
        private static bool Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                return false;
            }
            routine.resumeAt = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }

        // Unity's messages are private methods found by name, up the base classes.
        private static void Call(MonoBehaviour behaviour, string message)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = behaviour.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(message, flags, null, System.Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(behaviour, null);
                    return;
                }
            }
        }
    }
}
