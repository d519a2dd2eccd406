// Stand-in for the Unity engine (UnityEngine): the player loop. `Engine` is stand-in-only: the
// start and the tests drive frames, scenes and the world through it. Life-cycle messages
// (Awake, OnEnable, Start, Update, ...) are called by name on public or private methods.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<(Object obj, double due)> s_PendingDestroy = new List<(Object, double)>();
        static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        internal static readonly List<AsyncOperation> s_Loads = new List<AsyncOperation>();
        internal static string s_PendingScene, s_ActiveScene = "";
        internal static int s_Suspend;
        internal static double s_Time, s_Unscaled;
        internal static int s_Frame;
        internal static float s_DeltaTime = FrameTime;
        static bool s_Quit;

        public static void RegisterScene(string name, Action build) => s_Builders[name] = build;
        public static bool QuitRequested => s_Quit;
        public static IReadOnlyList<GameObject> Roots => s_Objects.Where(g => !g.m_Destroyed && g.transform.m_Parent is null).ToList();

        public static GameObject FindByPath(string path)
        {
            var parts = path.Split('/', 2);
            foreach (var r in Roots)
                if (r.name == parts[0])
                {
                    if (parts.Length == 1) return r;
                    var t = r.transform.Find(parts[1]);
                    if (t != null) return t.gameObject;
                }
            return null;
        }
        public static string PathOf(Transform t) => t.m_Parent is null ? t.name : PathOf(t.m_Parent) + "/" + t.name;

        public static void LoadScene(string name)
        {
            foreach (var r in Roots) if (!r.m_DontDestroy) DestroyNow(r);
            s_Objects.RemoveAll(g => g.m_Destroyed);
            Animator.s_Animated.RemoveAll(a => !a);
            s_ActiveScene = name;
            // By the time a missing builder is found, every root not kept by DontDestroyOnLoad has
            // already been destroyed, so the old scene is gone; Unity logs an error for an unknown
            // scene and keeps the current scene loaded.
            if (!s_Builders.TryGetValue(name, out var build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder registered"); return; }
            s_Suspend++;
            try { build(); }
            finally { s_Suspend--; }
            foreach (var go in s_Objects.ToArray())
                if (go.activeInHierarchy) foreach (var c in go.m_Components.ToArray()) Activate(c);
        }

        public static void Run(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < n && !s_Quit; i++) Frame();
        }

        public static void Frame()
        {
            s_Frame++;
            Input.NextFrame();
            s_DeltaTime = FrameTime * Time.timeScale;
            s_Time += s_DeltaTime;
            s_Unscaled += FrameTime;
            foreach (var op in s_Loads) if (s_Frame >= op.m_StartFrame) op.m_Progress = 0.9f;
            var list = s_Behaviours.OrderBy(b => Order(b.GetType())).ToArray();
            foreach (var b in list) if (b.m_On && !b.m_Started) { b.m_Started = true; CallStart(b); }
            // FixedUpdate runs exactly once per frame here, before Update, whereas Unity calls it
            // zero or more times per frame on its own fixed time step.
            foreach (var b in list) if (b.m_On && b.m_Started) Call(b, "FixedUpdate");
            foreach (var b in list) if (b.m_On && b.m_Started) Call(b, "Update");
            foreach (var a in Animator.s_Animated.ToArray()) a.Tick(s_DeltaTime);
            RunCoroutines(false);
            foreach (var b in list) if (b.m_On && b.m_Started) Call(b, "LateUpdate");
            RunCoroutines(true);
            foreach (var d in s_PendingDestroy.ToArray())
                if (d.due <= s_Time + 1e-6) { s_PendingDestroy.Remove(d); if (d.obj) DestroyNow(d.obj); }
            foreach (var op in s_Loads.ToArray())
                if (s_Frame >= op.m_StartFrame && op.allowSceneActivation) { s_Loads.Remove(op); s_PendingScene = op.m_Scene; op.m_Done = true; }
            if (s_PendingScene != null) { var s = s_PendingScene; s_PendingScene = null; LoadScene(s); }
            s_Objects.RemoveAll(g => g.m_Destroyed);
            Animator.s_Animated.RemoveAll(a => !a);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        static readonly Dictionary<Type, int> s_Orders = new Dictionary<Type, int>();
        static int Order(Type type) => s_Orders.TryGetValue(type, out int o) ? o
            : s_Orders[type] = (type.GetCustomAttributes(typeof(DefaultExecutionOrder), true).FirstOrDefault() as DefaultExecutionOrder)?.order ?? 0;

        public static void Reset()
        {
            foreach (var g in s_Objects) { g.m_Destroyed = true; foreach (var c in g.m_Components) c.m_Destroyed = true; }
            s_Objects.Clear(); s_Behaviours.Clear(); Animator.s_Animated.Clear(); s_Coroutines.Clear(); s_PendingDestroy.Clear(); s_Loads.Clear();
            s_PendingScene = null; s_ActiveScene = ""; s_Suspend = 0;
            s_Time = s_Unscaled = 0; s_Frame = 0; s_DeltaTime = FrameTime; Time.timeScale = 1f;
            s_Quit = false;
            Input.Clear();
            Resources.s_Cache.Clear();
            PlayerPrefs.Reload();
        }

        internal static void Quit()
        {
            if (s_Quit) return;
            s_Quit = true;
            foreach (var b in s_Behaviours.ToArray()) if (b && b.m_Awoken) Call(b, "OnApplicationQuit");
        }

        // ---- life cycle ----
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return s_Methods[(type, name)] = m;
        }

        internal static object Call(Object target, string name)
        {
            var m = FindMethod(target.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(target, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }
        static void CallStart(MonoBehaviour b)
        {
            if (Call(b, "Start") is IEnumerator e && b.m_On) StartCoroutine(b, e, null);
        }

        internal static void Activate(Component c)
        {
            if (!(c is MonoBehaviour b) || b.m_Destroyed) return;
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.m_On && !b.m_Destroyed && b.gameObject.activeInHierarchy)
            {
                b.m_On = true;
                Call(b, "OnEnable");
            }
        }
        internal static void Deactivate(MonoBehaviour b)
        {
            if (!b.m_On) return;
            b.m_On = false;
            Call(b, "OnDisable");
        }

        internal static void ActivateTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray()) Activate(c);
            foreach (var ch in go.transform.m_Children.ToArray()) ActivateTree(ch.gameObject);
        }
        static void DeactivateTree(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray()) if (c is MonoBehaviour b) { Deactivate(b); StopAll(b); }
            foreach (var ch in go.transform.m_Children.ToArray()) DeactivateTree(ch.gameObject);
        }
        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (s_Suspend > 0 || go.m_Destroyed) return;
            bool now = go.activeInHierarchy;
            if (now && !was) ActivateTree(go);
            else if (!now && was) DeactivateTree(go);
        }

        // ---- destruction ----
        internal static void ScheduleDestroy(Object obj, float t) => s_PendingDestroy.Add((obj, s_Time + t));

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    var all = new List<GameObject>();
                    void Collect(GameObject g) { all.Add(g); foreach (var ch in g.transform.m_Children) Collect(ch.gameObject); }
                    Collect(go);
                    foreach (var g in all) foreach (var c in g.m_Components.ToArray()) if (c is MonoBehaviour b) Deactivate(b);
                    foreach (var g in all) foreach (var c in g.m_Components.ToArray()) DestroyComponent(c);
                    foreach (var g in all) g.m_Destroyed = true;
                    go.transform.m_Parent?.m_Children.Remove(go.transform);
                    break;
                case Transform _:
                    DestroyNow(((Component)obj).gameObject);
                    break;
                case Component c:
                    DestroyComponent(c);
                    c.gameObject.m_Components.Remove(c);
                    break;
                default:
                    obj.m_Destroyed = true;
                    break;
            }
        }
        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour b)
            {
                Deactivate(b);
                StopAll(b);
                if (b.m_Awoken) Call(b, "OnDestroy");
            }
            c.m_Destroyed = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_Method = method };
            c.m_Stack.Push(routine);
            s_Coroutines.Add(c);
            c.Step();
            return c;
        }
        static void StopAll(MonoBehaviour b) { foreach (var c in s_Coroutines.ToArray()) if (c.m_Owner == b) c.Stop(); }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in s_Coroutines.ToArray())
                if (!c.m_Done && (c.m_Wait is WaitForEndOfFrame) == endOfFrame && c.Ready()) c.Step();
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_Method;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal int m_MinFrame;
        internal double m_Until;
        internal bool m_Done;

        internal void Stop() { m_Done = true; m_Stack.Clear(); }

        internal bool Ready()
        {
            if (Engine.s_Frame < m_MinFrame) return false;
            switch (m_Wait)
            {
                case WaitForSeconds _: return Engine.s_Time + 1e-6 >= m_Until;
                case Coroutine o: return o.m_Done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        internal void Step()
        {
            while (!m_Done)
            {
                if (m_Stack.Count == 0) { m_Done = true; return; }
                var top = m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(); return; }
                if (m_Done) return;
                if (!moved) { m_Stack.Pop(); continue; }
                var cur = top.Current;
                if (cur is IEnumerator e2 && !(cur is Coroutine)) { m_Stack.Push(e2); continue; }
                if (cur is Coroutine co && co.m_Done) continue;
                if (cur is AsyncOperation op && op.isDone) continue;
                m_Wait = cur;
                m_MinFrame = cur is WaitForEndOfFrame ? Engine.s_Frame : Engine.s_Frame + 1;
                if (cur is WaitForSeconds w) m_Until = Engine.s_Time + w.m_Seconds;
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    /// <summary>
    /// Because Ready has no case for it, this behaves like yield return null: the coroutine resumes
    /// in the next frame's pass after Update, not after the physics step as in Unity.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly double m_Until;
        /// <summary>
        /// Counts the simulated unscaled time that Frame advances by one fixed step per frame, not
        /// wall-clock time as in Unity.
        /// </summary>
        public WaitForSecondsRealtime(float time) { m_Until = Engine.s_Unscaled + time; }
        public override bool keepWaiting => Engine.s_Unscaled + 1e-6 < m_Until;
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => m_Predicate();
    }

    /// <summary>
    /// Unlike Unity's AsyncOperation, this one has no completed event and no priority.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string m_Scene;
        internal int m_StartFrame;
        internal float m_Progress;
        internal bool m_Done;
        public bool allowSceneActivation { get; set; } = true;
        public float progress => m_Done ? 1f : m_Progress;
        public bool isDone => m_Done;
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Always the fixed step FrameTime scaled by timeScale, and unscaledDeltaTime below is
        /// always FrameTime; in Unity both follow the real duration of each frame.
        /// </summary>
        public static float deltaTime => Engine.s_DeltaTime;
        public static float unscaledDeltaTime => Engine.FrameTime;
        public static float time => (float)Engine.s_Time;
        public static float unscaledTime => (float)Engine.s_Unscaled;
        /// <summary>
        /// Simulated time, which is the same value as unscaledTime here; in Unity this reads the
        /// real time elapsed since startup.
        /// </summary>
        public static float realtimeSinceStartup => (float)Engine.s_Unscaled;
        public static int frameCount => Engine.s_Frame;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only the name is carried here; Unity's Scene also has members such as buildIndex, path and
    /// isLoaded.
    /// </summary>
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.s_PendingScene = sceneName;
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { m_Scene = sceneName, m_StartFrame = Engine.s_Frame + 1 };
            Engine.s_Loads.Add(op);
            return op;
        }
        public static Scene GetActiveScene() => new Scene { name = Engine.s_ActiveScene };
    }
}
