// Stand-in for the Unity engine's loop, which the host runs: scene loading and one call a frame.
// The host builds each scene's objects through BuildScene, as the engine would read a scene file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        internal static string pendingLevel;

        /// <summary>
        /// Set by the host: creates the objects of the named scene and sets their fields.
        /// </summary>
        public static Action<string> BuildScene;

        /// <summary>
        /// Loads a scene now: objects that DontDestroyOnLoad did not keep are destroyed, the scene is
        /// built and awoken, and the survivors get OnLevelWasLoaded.
        /// </summary>
        public static void Load(string level)
        {
            foreach (GameObject obj in objects.ToArray())
            {
                if (!obj.Kept)
                {
                    obj.destroyed = true;
                    objects.Remove(obj);
                }
            }
            List<MonoBehaviour> survivors = Behaviours();
            Application.loadedLevelName = level;
            BuildScene(level);
            Awaken();
            foreach (MonoBehaviour behaviour in survivors)
                Send(behaviour, "OnLevelWasLoaded", 0);
        }

        /// <summary>
        /// Runs one frame that lasted the given real seconds, with the user's touches of that frame.
        /// </summary>
        public static void Frame(float seconds, params Touch[] touches)
        {
            Time.realtimeSinceStartup += seconds;
            Time.time += seconds * Time.timeScale;
            Input.touches = touches;

            Awaken();
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started)
                    Send(behaviour, "Update");
            }
            foreach (KeyValuePair<MonoBehaviour, IEnumerator> coroutine in coroutines.ToArray())
            {
                if (!coroutine.Key || !Step(coroutine.Value))
                    coroutines.Remove(coroutine);
            }

            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                Load(level);
            }
        }

        /// <summary>
        /// Drops every object, as a fresh start of the player does. Time goes on.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            pendingLevel = null;
            Time.timeScale = 1;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (Step(routine))
                coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
        }

        /// <summary>
        /// Calls the named method if the target has one. An exception is logged and the frame goes on.
        /// </summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (!target || method == null)
                return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        static bool Step(IEnumerator routine)
        {
            try
            {
                return routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e);
                return false;
            }
        }

        static void Awaken()
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(obj => obj.activeInHierarchy).SelectMany(obj => obj.components.OfType<MonoBehaviour>()).ToList();
        }
    }
}
