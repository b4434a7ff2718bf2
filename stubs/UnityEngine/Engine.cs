// Stand-in for the Unity engine: the player loop. The host drives it frame by frame; it runs the
// life cycle messages, coroutines and Invoke calls as Unity does, on its own clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;

        /// <summary>Objects without a parent, in creation order.</summary>
        public static readonly List<GameObject> Roots = new List<GameObject>();

        /// <summary>Exceptions thrown by project code during the run, as Unity logs them.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;

        static double clock;

        /// <summary>Kept as a double, so that long runs do not drift.</summary>
        public static float Time { get { return (float)clock; } }

        public static int FrameCount { get; private set; }

        static readonly HashSet<Component> awoken = new HashSet<Component>();
        static readonly List<Component> pendingStart = new List<Component>();
        static readonly HashSet<Component> pending = new HashSet<Component>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Forgets every object and restarts the clock (a new run; PlayerPrefs stay, as on a device).</summary>
        public static void Reset()
        {
            foreach (GameObject root in Roots.ToArray()) root.DestroyNow();
            Roots.Clear();
            awoken.Clear();
            pendingStart.Clear();
            pending.Clear();
            started.Clear();
            routines.Clear();
            invocations.Clear();
            doomed.Clear();
            Errors.Clear();
            QuitRequested = false;
            clock = 0;
            FrameCount = 0;
            Input.Clear();
        }

        /// <summary>Runs one frame: Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate.</summary>
        public static void Frame()
        {
            FrameCount++;
            clock += FrameTime;
            RunStarts();
            List<Component> live = Live();
            // FixedUpdate runs exactly once per frame here, in step with the 1/30 s frame clock.
            // In Unity it runs zero or more times per frame on its own fixed timestep.
            Broadcast(live, "FixedUpdate");
            Broadcast(live, "Update");
            RunInvocations();
            RunRoutines();
            Broadcast(Live(), "LateUpdate");
            DestroyDoomed();
            Input.EndFrame();
        }

        /// <summary>Runs frames for the given seconds of game time.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.CeilToInt(seconds / FrameTime - 0.001f);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        /// <summary>Moves the clock on without running frames: time the application spends in the background.</summary>
        public static void Skip(float seconds) { clock += seconds; }

        public static void SendApplicationFocus(bool focus) { BroadcastArg("OnApplicationFocus", focus); }

        public static void SendApplicationPause(bool pause) { BroadcastArg("OnApplicationPause", pause); }

        public static void SendApplicationQuit() { Broadcast("OnApplicationQuit"); }

        static readonly List<Object> doomed = new List<Object>();

        /// <summary>Objects are destroyed after the frame's LateUpdate, as Unity does.</summary>
        internal static void DestroyAtEndOfFrame(Object obj)
        {
            if (!doomed.Contains(obj)) doomed.Add(obj);
        }

        static void DestroyDoomed()
        {
            Object[] now = doomed.ToArray();
            doomed.Clear();
            foreach (Object obj in now)
            {
                if (obj is GameObject go) go.DestroyNow();
                else if (obj is Component c && !c.destroyed) c.gameObject.RemoveComponent(c);
                else obj.destroyed = true;
            }
        }

        internal static void After(float seconds, Action action)
        {
            invocations.Add(new Invocation { due = Time + seconds, action = action, rate = -1f });
        }

        internal static bool Awoken(Component c) { return awoken.Contains(c); }

        internal static void Added(Component c)
        {
            Serialized.FillReferences(c);
            if (c.gameObject.activeInHierarchy) Activate(c);
        }

        /// <summary>The object became active or inactive in the hierarchy: its active subtree wakes or sleeps.</summary>
        internal static void ActiveChanged(GameObject go, bool active)
        {
            Stack<GameObject> stack = new Stack<GameObject>();
            stack.Push(go);
            while (stack.Count > 0)
            {
                GameObject g = stack.Pop();
                if (g.destroyed || (g != go && !g.activeSelf)) continue;
                foreach (Component c in g.components.ToArray())
                {
                    if (c is Transform || c.destroyed) continue;
                    if (active) Activate(c);
                    else
                    {
                        routines.RemoveAll(r => r.owner == c);
                        if (awoken.Contains(c) && (!(c is Behaviour b) || b.enabled)) Call(c, "OnDisable");
                    }
                }
                List<Transform> children = g.transform.children;
                for (int i = children.Count - 1; i >= 0; i--) stack.Push(children[i].gameObject);
            }
        }

        internal static void Activate(Component c)
        {
            if (!awoken.Contains(c))
            {
                awoken.Add(c);
                Call(c, "Awake");
                if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            }
            if (c is Behaviour b && !b.enabled) return;
            Call(c, "OnEnable");
            if (!started.Contains(c) && pending.Add(c)) pendingStart.Add(c);
        }

        static void RunStarts()
        {
            Component[] due = pendingStart.ToArray();
            pendingStart.Clear();
            foreach (Component c in due)
            {
                if (c.destroyed) { pending.Remove(c); continue; }
                if (!c.gameObject.activeInHierarchy || (c is Behaviour b && !b.enabled)) { pendingStart.Add(c); continue; }
                pending.Remove(c);
                started.Add(c);
                object result = Call(c, "Start");
                if (result is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
            }
        }

        /// <summary>The started, enabled components of active objects, in hierarchy order.</summary>
        static List<Component> Live()
        {
            List<Component> live = new List<Component>();
            Stack<Transform> stack = new Stack<Transform>();
            for (int i = Roots.Count - 1; i >= 0; i--) stack.Push(Roots[i].transform);
            while (stack.Count > 0)
            {
                GameObject g = stack.Pop().gameObject;
                if (g.destroyed || !g.activeSelf) continue;
                foreach (Component c in g.components)
                    if (!(c is Transform) && (!(c is Behaviour b) || b.enabled) && started.Contains(c)) live.Add(c);
                List<Transform> children = g.transform.children;
                for (int i = children.Count - 1; i >= 0; i--) stack.Push(children[i]);
            }
            return live;
        }

        static void Broadcast(List<Component> live, string message)
        {
            foreach (Component c in live)
                if (Find(c.GetType(), message, 0) != null && !c.destroyed && c.gameObject.activeInHierarchy) Call(c, message);
        }

        static void Broadcast(string message) { Broadcast(Live(), message); }

        static void BroadcastArg(string message, bool arg)
        {
            foreach (Component c in Live())
                if (!c.destroyed && c.gameObject.activeInHierarchy) Call(c, message, arg);
        }

        static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            methods[(type, name, args)] = m;
            return m;
        }

        /// <summary>Calls a message on a component as Unity does; an exception is logged, not thrown.</summary>
        public static object Call(Component c, string name, params object[] args)
        {
            MethodInfo m = Find(c.GetType(), name, args.Length);
            if (m == null) return null;
            try
            {
                return m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
                return null;
            }
        }

        public static void Log(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine handle = new Coroutine();
            if (routine == null) { handle.done = true; return handle; }
            Routine r = new Routine { owner = owner, stack = new Stack<IEnumerator>(), handle = handle, root = routine };
            r.stack.Push(routine);
            routines.Add(r);
            Step(r);
            return handle;
        }

        internal static void StopCoroutine(MonoBehaviour owner, object routine)
        {
            foreach (Routine r in routines.Where(r => r.owner == owner && (r.root == routine || r.handle == routine
                || (routine is string s && r.root.GetType().Name.Contains("<" + s + ">")))).ToArray())
            {
                r.handle.done = true;
                routines.Remove(r);
            }
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Routine r in routines.Where(r => r.owner == owner).ToArray())
            {
                r.handle.done = true;
                routines.Remove(r);
            }
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
                if (routines.Contains(r) && Ready(r.waiting)) Step(r);
        }

        static bool Ready(object w)
        {
            switch (w)
            {
                case null: return true;
                case WaitForSeconds s: return Time >= s.until;
                case WaitForSecondsRealtime s: return Time >= s.until;
                case Coroutine c: return c.done;
                case CustomYieldInstruction y: return !y.keepWaiting;
                case AsyncOperation a: return a.isDone;
                default: return true;
            }
        }

        static void Step(Routine r)
        {
            while (true)
            {
                if (r.owner.destroyed) { routines.Remove(r); r.handle.done = true; return; }
                IEnumerator top = r.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Log(e);
                    routines.Remove(r);
                    r.handle.done = true;
                    return;
                }
                if (!routines.Contains(r)) return;
                if (!more)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0) { routines.Remove(r); r.handle.done = true; return; }
                    continue;
                }
                object y = top.Current;
                if (y is WaitForSeconds s) s.until = Time + s.seconds;
                if (y is WaitForSecondsRealtime sr) sr.until = Time + sr.seconds;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { r.stack.Push(nested); continue; }
                r.waiting = y;
                return;
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invocations.Add(new Invocation { owner = owner, method = method, due = Time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invocations.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        static void RunInvocations()
        {
            foreach (Invocation i in invocations.OrderBy(x => x.due).ToArray())
            {
                if (!invocations.Contains(i) || i.due > Time + 0.0001f) continue;
                if (i.owner != null && i.owner.destroyed) { invocations.Remove(i); continue; }
                if (i.rate > 0f) i.due += i.rate;
                else invocations.Remove(i);
                if (i.action != null)
                {
                    try { i.action(); } catch (Exception e) { Log(e); }
                }
                else Call(i.owner, i.method);
            }
        }

        class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack;
            public IEnumerator root;
            public Coroutine handle;
            public object waiting;
        }

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public Action action;
            public float due;
            public float rate;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool done;
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal float until;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        internal readonly float seconds;
        internal float until;

        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }

        /// <summary>
        /// This waits on Engine.Time, the same game clock that WaitForSeconds uses, and Skip can
        /// move that clock forward. Unity measures this wait in real time instead.
        /// </summary>
        public override bool keepWaiting { get { return Engine.Time < until; } }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; }

        /// <summary>
        /// Progress is only ever 0 or 1 here, following isDone. In Unity it climbs gradually while
        /// the operation loads.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }

    }
}
