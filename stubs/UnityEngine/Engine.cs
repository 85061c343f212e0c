// Stand-in for Unity's player loop, clock, input and log: the host side (EngineHost) runs frames on a
// simulated clock and feeds the pointer; Time, Input and Debug are the members the project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What Unity's player does for the scripts: frames, message calls, coroutines and the
    /// pointer, driven by the host (stubs/Player, or a test).
    /// </summary>
    internal static class EngineHost
    {
        internal const float FrameTime = 1f / 30f;

        internal static readonly List<GameObject> SceneRoots = new List<GameObject>();
        internal static readonly List<string> GuiDrawn = new List<string>();
        internal static string PendingGuiClick;
        internal static GameObject PointerOverUi;
        internal static Collider PointerOverCollider;
        internal static int Building;
        internal static event Action TweenUpdate;

        internal static string BaseDirectory = AppContext.BaseDirectory;

        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// Writes a script's exception as Unity's console does, and lets the frame go on.
        /// </summary>
        internal static void ReportException(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Debug.LogError(e.GetType().Name + ": " + e.Message);
        }

        internal static IEnumerable<GameObject> AllSceneObjects()
        {
            foreach (var root in SceneRoots.ToArray())
            {
                foreach (var go in Tree(root))
                {
                    yield return go;
                }
            }
        }

        private static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.Children.ToArray())
            {
                foreach (var d in Tree(child.gameObject))
                {
                    yield return d;
                }
            }
        }

        /// <summary>
        /// Awakes the components of an object and its children that have become active.
        /// </summary>
        internal static void Wake(GameObject go)
        {
            if (Building > 0 || go.IsDestroyed || !go.activeInHierarchy)
            {
                return;
            }
            foreach (var c in go.Components.ToArray())
            {
                if (!c.Awoken && !c.IsDestroyed)
                {
                    c.Awoken = true;
                    SendMessage(c, "Awake");
                }
            }
            foreach (var child in go.transform.Children.ToArray())
            {
                Wake(child.gameObject);
            }
        }

        private static void SendMessage(Component c, string message)
        {
            var method = FindMessage(c.GetType(), message);
            if (method == null)
            {
                return;
            }
            try
            {
                // The return value is dropped, so a Start written as an IEnumerator never runs its
                // body, unlike Unity, which runs such a Start as a coroutine.
                method.Invoke(c, null);
            }
            catch (Exception e)
            {
                ReportException(e);
            }
        }

        private static MethodInfo FindMessage(Type type, string message)
        {
            var key = type.FullName + ":" + message;
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[key] = method;
            }
            return method;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { Owner = owner, Routine = routine };
            Step(coroutine);
            if (!coroutine.Done)
            {
                coroutines.Add(coroutine);
            }
            return coroutine;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var c in coroutines)
            {
                if (c.Owner == owner && c.Routine == routine)
                {
                    c.Done = true;
                }
            }
        }

        private static void Step(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.Routine.MoveNext())
                {
                    coroutine.Done = true;
                    return;
                }
                var wait = coroutine.Routine.Current as WaitForSeconds;
                coroutine.ResumeTime = wait != null ? Time.time + wait.Seconds : 0;
            }
            catch (Exception e)
            {
                coroutine.Done = true;
                ReportException(e);
            }
        }

        private static bool IsReady(Coroutine coroutine)
        {
            var current = coroutine.Routine.Current;
            var inner = current as Coroutine;
            if (inner != null)
            {
                return inner.Done;
            }
            var www = current as WWW;
            if (www != null)
            {
                return www.isDone;
            }
            return Time.time >= coroutine.ResumeTime - 0.0001f;
        }

        private static void RunCoroutines()
        {
            foreach (var c in coroutines.ToArray())
            {
                var owner = c.Owner;
                if (!c.Done && (owner.IsDestroyed || (owner.gameObject != null && !owner.gameObject.activeInHierarchy)))
                {
                    c.Done = true;
                }
                if (!c.Done && IsReady(c))
                {
                    Step(c);
                }
            }
            coroutines.RemoveAll(c => c.Done);
        }

        private static List<Behaviour> ActiveBehaviours()
        {
            var result = new List<Behaviour>();
            foreach (var go in AllSceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (var c in go.Components)
                {
                    var b = c as Behaviour;
                    if (b != null && b.enabled && b.Awoken)
                    {
                        result.Add(b);
                    }
                }
            }
            return result;
        }

        private static void ForEachLive(List<Behaviour> behaviours, Action<Behaviour> action)
        {
            foreach (var b in behaviours)
            {
                if (b.isActiveAndEnabled && !b.IsDestroyed)
                {
                    try
                    {
                        action(b);
                    }
                    catch (Exception e)
                    {
                        ReportException(e);
                    }
                }
            }
        }

        /// <summary>
        /// One frame: the clock, the pointer, Start and Update, coroutines, tweens, animation,
        /// LateUpdate and OnGUI.
        /// </summary>
        internal static void RunFrame()
        {
            // FixedUpdate is never sent in this stub, whereas Unity calls it on its fixed
            // timestep.
            Time.Advance(FrameTime);
            Input.NextFrame();
            ForEachLive(ActiveBehaviours(), b => b.EngineEarlyUpdate());
            ForEachLive(ActiveBehaviours(), b =>
            {
                if (!b.Started)
                {
                    b.Started = true;
                    SendMessage(b, "Start");
                }
                if (b.isActiveAndEnabled)
                {
                    SendMessage(b, "Update");
                }
            });
            RunCoroutines();
            if (TweenUpdate != null)
            {
                TweenUpdate();
            }
            ForEachLive(ActiveBehaviours(), b => b.EngineAnimate(Time.deltaTime));
            ForEachLive(ActiveBehaviours(), b => SendMessage(b, "LateUpdate"));
            GuiDrawn.Clear();
            ForEachLive(ActiveBehaviours(), b => SendMessage(b, "OnGUI"));
            PendingGuiClick = null;
        }

        /// <summary>
        /// Runs frames until the clock has gone on by the given seconds.
        /// </summary>
        internal static void RunFor(float seconds)
        {
            var end = Time.time + seconds - 0.0001f;
            do
            {
                RunFrame();
            }
            while (Time.time < end);
        }

        internal static string ResourcesRoot
        {
            get { return Path.Combine(BaseDirectory, "Resources"); }
        }
    }

    /// <summary>
    /// The simulated game clock: each frame is 1/30 s; nothing sleeps.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; private set; }

        public static float time { get; private set; }

        public static float realtimeSinceStartup
        {
            // Gives the simulated game time, whereas Unity's realtimeSinceStartup is wall-clock
            // time since the player started.
            get { return time; }
        }

        internal static void Advance(float seconds)
        {
            deltaTime = seconds;
            time += seconds;
        }
    }

    /// <summary>
    /// The mouse, as the host holds it: button edges are per frame.
    /// </summary>
    public static class Input
    {
        internal static bool MouseHeld;
        private static bool wasHeld;
        private static bool down;
        private static bool up;

        internal static void NextFrame()
        {
            down = MouseHeld && !wasHeld;
            up = !MouseHeld && wasHeld;
            wasHeld = MouseHeld;
        }

        public static Vector3 mousePosition
        {
            // Always the origin in this stub; Unity gives the pointer's pixel position on screen.
            get { return Vector3.zero; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Only the left button (0) is tracked; other buttons always read false, where Unity
            // reports them.
            return button == 0 && down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && up;
        }
    }

    /// <summary>
    /// Unity's console, written to standard output.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(Text(message));
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + Text(message));
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + Text(message));
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }

    /// <summary>
    /// Unity's LogType also has Warning, between Assert and Log, so the numeric values of Log and
    /// Exception here differ from Unity's.
    /// </summary>
    public enum LogType
    {
        Error,
        Assert,
        Log,
        Exception
    }
}
