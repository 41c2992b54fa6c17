// Stands in for the Unity engine's player loop and clocks: the example and the tests step frames by a
// given number of seconds, and coroutines resume as the engine resumes them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static event Action frameEnded;
        static int frame;

        /// <summary>The live objects of the scene, inactive ones too; prefabs are not in it.</summary>
        public static IEnumerable<GameObject> SceneObjects
        {
            get { return objects.Where(o => o.inScene).ToList(); }
        }

        /// <summary>An object that stays outside the scene, as a prefab asset, until instantiated.</summary>
        public static GameObject NewPrefab(string name)
        {
            return new GameObject(name) { isPrefab = true };
        }

        /// <summary>
        /// One frame: moves the clocks on, runs Start for components not yet started, then Update,
        /// then resumes the coroutines that are due.
        /// </summary>
        public static void Step(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.timeD = Math.Round(Time.timeD + Time.deltaTime, 6);
            Time.realtimeD = Math.Round(Time.realtimeD + seconds, 6);
            List<MonoBehaviour> live = running().ToList();
            foreach (MonoBehaviour mb in live)
            {
                if (!mb.started && mb)
                {
                    mb.started = true;
                    logged(() => call(mb, "Start"));
                }
            }
            foreach (MonoBehaviour mb in live)
            {
                if (mb && mb.gameObject.activeInHierarchy) logged(() => call(mb, "Update"));
            }
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) coroutines.Remove(co);
                else if (due(co)) logged(() => advance(co));
            }
            frameEnded?.Invoke();
        }

        /// <summary>Unloads the scene: every object not kept by DontDestroyOnLoad is destroyed.</summary>
        public static void UnloadScene()
        {
            foreach (GameObject go in SceneObjects)
            {
                if (go && go.transform.parent == null && !go.keptOnLoad) Object.Destroy(go);
            }
        }

        static IEnumerable<MonoBehaviour> running()
        {
            foreach (GameObject go in SceneObjects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToList())
                {
                    if (c is MonoBehaviour mb && mb.awoken) yield return mb;
                }
            }
        }

        /// <summary>As the engine does, an exception in one script is logged and the frame goes on.</summary>
        static void logged(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.Log(e.GetType().Name + ": " + e.Message);
            }
        }

        internal static void wake(GameObject go)
        {
            if (go.activeInHierarchy && go.inScene) wakeTree(go);
        }

        /// <summary>
        /// As the engine destroys at the end of the frame, every component of the object and of its
        /// children wakes even when an Awake destroyed the object; nothing else of it runs.
        /// </summary>
        static void wakeTree(GameObject go)
        {
            List<Transform> children = go.transform.children.ToList();
            foreach (Component c in go.components.ToList())
            {
                if (c is MonoBehaviour mb && !mb.awoken && (mb || go.destroyed)) awake(mb);
            }
            foreach (Transform child in children)
            {
                if (child.gameObject.activeSelf && (go.destroyed || go.activeSelf)) wakeTree(child.gameObject);
            }
        }

        internal static void awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            call(mb, "Awake");
        }

        static void call(MonoBehaviour mb, string method)
        {
            MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m != null) invoke(mb, m, null);
        }

        internal static object invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static bool due(Coroutine co)
        {
            switch (co.waitFor)
            {
                case WaitForSeconds _: return Time.timeD >= co.resumeAt;
                case CustomYieldInstruction custom: return !custom.keepWaiting;
                case AsyncOperation op: return op.isDone;
                default: return frame > co.yieldFrame;
            }
        }

        internal static void advance(Coroutine co)
        {
            coroutines.Remove(co);
            if (!co.routine.MoveNext()) return;
            coroutines.Add(co);
            co.waitFor = co.routine.Current;
            co.yieldFrame = frame;
            if (co.waitFor is WaitForSeconds wait) co.resumeAt = Math.Round(Time.timeD + wait.seconds, 6);
        }
    }

    public static class Time
    {
        internal static double timeD;
        internal static double realtimeD;
        public static float deltaTime;
        public static float timeScale = 1f;

        public static float time
        {
            get { return (float)timeD; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)realtimeD; }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public abstract class AsyncOperation
    {
        public abstract bool isDone { get; }
    }
}
