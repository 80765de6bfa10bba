// Stand-in for the Unity engine: the player loop. The host (the start, or a test) calls
// Engine.Reset, creates the scene's objects and calls Frame or Run; the engine sends the
// lifecycle messages (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable,
// OnDestroy, OnApplicationPause, OnApplicationQuit), runs coroutines and Invoke, and
// destroys objects at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace UnityStandIn
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Root;
            public Stack<IEnumerator> Stack = new Stack<IEnumerator>();
            public object Wait;
            public float ResumeAt;
            public bool Done;
            public Coroutine Handle;
        }

        class Invocation
        {
            public MonoBehaviour Owner;
            public string Method;
            public float At;
            public float Repeat;
        }

        static readonly List<GameObject> sObjects = new List<GameObject>();
        static readonly HashSet<Component> sAwoken = new HashSet<Component>();
        static readonly HashSet<Component> sStarted = new HashSet<Component>();
        static readonly HashSet<Behaviour> sEnabled = new HashSet<Behaviour>();
        static List<Routine> sRoutines = new List<Routine>();
        static List<Invocation> sInvokes = new List<Invocation>();
        static readonly List<(Object obj, float at)> sDestroyQueue = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Action> sFrameTasks = new List<Action>();
        static int sQuiet;

        /// <summary>Seconds each frame advances the clock by.</summary>
        public static float FrameTime = 1f / 30f;
        public static bool QuitRequested { get; internal set; }
        public static float UnscaledTime { get; private set; }
        internal static float ScaledTime { get; private set; }
        internal static float DeltaTime { get; private set; }

        /// <summary>Ends every live object as Destroy does (OnDisable, OnDestroy), clears every object, scene, coroutine and clock, and opens the first scene.</summary>
        public static void Reset(string firstScene = "StartUp")
        {
            foreach (GameObject go in AllGameObjects()) if (go.transform.parent == null) DestroyNow(go);
            foreach (GameObject go in sObjects)
            {
                go.mDestroyed = true;
                foreach (Component c in go.mComponents) c.mDestroyed = true;
            }
            sObjects.Clear();
            sAwoken.Clear();
            sStarted.Clear();
            sEnabled.Clear();
            sRoutines = new List<Routine>();
            sInvokes = new List<Invocation>();
            sDestroyQueue.Clear();
            Exceptions.Clear();
            sFrameTasks.Clear();
            UnscaledTime = ScaledTime = DeltaTime = 0f;
            QuitRequested = false;
            Time.timeScale = 1f;
            PlayerPrefs.Reload();
            SceneManager.Reset(firstScene);
            Resetting?.Invoke();
        }

        /// <summary>Raised by Reset: the outside services' stand-ins drop what they kept for the last run of the game.</summary>
        internal static event Action Resetting;

        /// <summary>A prefab as an inspector field would hold it: in no scene, never awoken, copied by Instantiate.</summary>
        public static GameObject CreatePrefab(string name) { return GameObject.Prefab(name); }

        /// <summary>Fills serialized (inspector) fields from JSON as a scene or prefab file holds them (form in Serialization.cs).</summary>
        public static void SetFields(Object target, string json)
        {
            using (System.Text.Json.JsonDocument doc = System.Text.Json.JsonDocument.Parse(json)) Serialized.Fill(target, doc.RootElement);
        }

        /// <summary>
        /// Creates a scene's objects as a scene load does: every object exists before any of them
        /// wakes, then each gets Awake and OnEnable.
        /// </summary>
        public static void LoadObjects(Action build)
        {
            int before = sObjects.Count;
            using (Quiet()) build();
            foreach (GameObject go in sObjects.Skip(before).ToArray())
                if (go.transform.parent == null) Awaken(go);
        }

        /// <summary>Runs frames until Application.Quit or the frame limit; with realTime each frame waits out its length.</summary>
        public static int Run(int maxFrames, bool realTime = false)
        {
            int ran = 0;
            while (!QuitRequested && (maxFrames <= 0 || ran < maxFrames))
            {
                DateTime start = DateTime.UtcNow;
                Frame();
                ran++;
                if (realTime)
                {
                    TimeSpan left = TimeSpan.FromSeconds(FrameTime) - (DateTime.UtcNow - start);
                    if (left > TimeSpan.Zero) System.Threading.Thread.Sleep(left);
                }
            }
            if (QuitRequested) Broadcast("OnApplicationQuit", null);
            PlayerPrefs.Save();
            return ran;
        }

        /// <summary>Runs frames, each advancing the clock by FrameTime, until the given seconds have passed.</summary>
        public static void Advance(float seconds)
        {
            float end = UnscaledTime + seconds;
            while (UnscaledTime < end - 1e-5f) Frame();
        }

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            DeltaTime = FrameTime;
            UnscaledTime += FrameTime;
            ScaledTime += FrameTime * Time.timeScale;

            foreach (Action task in TakeFrameTasks()) task();
            SceneManager.Tick();
            RunStarts();
            // FixedUpdate runs exactly once per frame here, unlike Unity, which calls it on its
            // own fixed timestep and so may call it several times in one frame or skip it in a
            // frame.
            foreach (MonoBehaviour mb in LiveBehaviours()) Call(mb, "FixedUpdate");
            foreach (MonoBehaviour mb in LiveBehaviours()) Call(mb, "Update");
            RunInvokes();
            RunRoutines(false);
            foreach (MonoBehaviour mb in LiveBehaviours()) Call(mb, "LateUpdate");
            RunRoutines(true);
            RunDestroys();
        }

        /// <summary>Tells every behaviour that the application was paused or resumed.</summary>
        public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }

        static void Broadcast(string message, object arg)
        {
            foreach (MonoBehaviour mb in LiveBehaviours()) CallByName(mb, message, arg);
        }

        /// <summary>Hands an outside service's answer to the game at the start of the next frame; what the game's handler throws is reported as a script's would be.</summary>
        internal static void Answer(Action answer)
        {
            lock (sFrameTasks) sFrameTasks.Add(() => { try { answer(); } catch (Exception e) { Report(e); } });
        }

        static Action[] TakeFrameTasks()
        {
            lock (sFrameTasks)
            {
                Action[] tasks = sFrameTasks.ToArray();
                sFrameTasks.Clear();
                return tasks;
            }
        }

        // ---- registry ----

        internal static IEnumerable<GameObject> AllGameObjects() { return sObjects.Where(g => !g.mDestroyed).ToArray(); }

        internal static void Register(GameObject go) { sObjects.Add(go); }

        internal static void MarkPersistent(GameObject root)
        {
            foreach (GameObject go in root.transform.SelfAndDescendants()) go.mScene = SceneManager.PersistentScene;
        }

        internal static IDisposable Quiet() { sQuiet++; return new QuietScope(); }

        class QuietScope : IDisposable { public void Dispose() { sQuiet--; } }

        internal static void Unregister(GameObject go) { sObjects.Remove(go); }

        static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            return sObjects.ToArray().Where(g => !g.mDestroyed && g.activeInHierarchy)
                .SelectMany(g => g.mComponents.ToArray()).OfType<MonoBehaviour>()
                .Where(mb => mb.mEnabled && !mb.mDestroyed);
        }

        // ---- lifecycle ----

        internal static void Attached(Component c)
        {
            if (sQuiet > 0 || c.gameObject.mIsAsset || !c.gameObject.activeInHierarchy) return;
            Wake(c);
        }

        internal static void Awaken(GameObject root)
        {
            foreach (GameObject go in root.transform.SelfAndDescendants().ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.mComponents.ToArray()) Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.mDestroyed) return;
            if (sAwoken.Add(c)) Call(c, "Awake");
            if (c is Behaviour b && b.mEnabled && !c.mDestroyed && c.gameObject.activeInHierarchy && sEnabled.Add(b)) Call(c, "OnEnable");
        }

        static void Sleep(Component c)
        {
            if (c is Behaviour b && sEnabled.Remove(b)) Call(c, "OnDisable");
            if (c is MonoBehaviour mb) StopAllCoroutines(mb);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (wasActive == go.activeInHierarchy || (sQuiet > 0 && !wasActive)) return;
            foreach (GameObject g in go.transform.SelfAndDescendants().ToArray())
                foreach (Component c in g.mComponents.ToArray())
                {
                    if (go.activeInHierarchy) { if (g.activeInHierarchy) Wake(c); }
                    else Sleep(c);
                }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.gameObject.activeInHierarchy) return;
            if (b.mEnabled) Wake(b);
            else if (sEnabled.Remove(b)) Call(b, "OnDisable");
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in LiveBehaviours().ToArray())
                if (!mb.mDestroyed && mb.isActiveAndEnabled && sStarted.Add(mb)) Call(mb, "Start");
        }

        internal static void ScheduleDestroy(Object obj, float delay) { sDestroyQueue.Add((obj, ScaledTime + delay)); }

        static void RunDestroys()
        {
            var due = sDestroyQueue.Where(d => d.at <= ScaledTime + 1e-6f).ToList();
            foreach (var d in due) sDestroyQueue.Remove(d);
            foreach (var d in due) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.mDestroyed) return;
            if (obj is GameObject go)
            {
                foreach (GameObject g in go.transform.SelfAndDescendants().Reverse().ToArray())
                {
                    foreach (Component c in g.mComponents.ToArray()) Kill(c);
                    g.mDestroyed = true;
                    Unregister(g);
                }
                if (go.transform.mParent != null) go.transform.mParent.mChildren.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                Kill(c);
                c.gameObject.mComponents.Remove(c);
            }
            else obj.mDestroyed = true;
        }

        static void Kill(Component c)
        {
            if (c.mDestroyed) return;
            Sleep(c);
            if (sAwoken.Remove(c)) Call(c, "OnDestroy");
            sStarted.Remove(c);
            c.mDestroyed = true;
            sInvokes.RemoveAll(i => i.Owner == (object)c);
        }

        // ---- messages ----

        static MethodInfo Find(Type type, string name, int argCount)
        {
            var key = (type, name + "/" + argCount);
            lock (sMethods)
            {
                if (sMethods.TryGetValue(key, out MethodInfo m)) return m;
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == argCount);
                sMethods[key] = m;
                return m;
            }
        }

        static void Call(Component c, string message)
        {
            if (c is MonoBehaviour mb) CallByName(mb, message, null);
        }

        internal static void CallByName(MonoBehaviour mb, string method, object arg)
        {
            MethodInfo m = arg != null ? Find(mb.GetType(), method, 1) : null;
            if (m != null) { Invoke(m, mb, new[] { arg }); return; }
            m = Find(mb.GetType(), method, 0);
            if (m == null) return;
            object result = Invoke(m, mb, null);
            if (result is IEnumerator routine) StartCoroutine(mb, routine);
        }

        /// <summary>Exceptions the scripts threw; as in the engine, each is logged and the frame goes on.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        static object Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        // ---- Invoke ----

        internal static void Invoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            sInvokes.Add(new Invocation { Owner = owner, Method = method, At = ScaledTime + delay, Repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            sInvokes.RemoveAll(i => i.Owner == (object)owner && i.Method == method);
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in sInvokes.ToArray())
            {
                if (inv.At > ScaledTime + 1e-6f || inv.Owner.mDestroyed) continue;
                if (inv.Repeat > 0f) inv.At += inv.Repeat;
                else sInvokes.Remove(inv);
                if (inv.Owner.isActiveAndEnabled || inv.Repeat <= 0f) CallByName(inv.Owner, inv.Method, null);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            Routine r = new Routine { Owner = owner, Root = routine, Handle = new Coroutine() };
            r.Stack.Push(routine);
            sRoutines.Add(r);
            Step(r);
            return r.Handle;
        }

        internal static void StopCoroutine(MonoBehaviour owner, object routine)
        {
            foreach (Routine r in sRoutines.Where(r => r.Owner == (object)owner && (r.Root == routine || r.Handle == routine))) Finish(r);
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Routine r in sRoutines.Where(r => r.Owner == (object)owner)) Finish(r);
        }

        static void Finish(Routine r)
        {
            r.Done = true;
            r.Handle.mDone = true;
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Routine r in sRoutines.ToArray())
            {
                if (r.Done) continue;
                if (r.Owner.mDestroyed || !r.Owner.gameObject.activeInHierarchy) { Finish(r); continue; }
                bool atEnd = r.Wait is WaitForEndOfFrame;
                if (atEnd != endOfFrame) continue;
                if (IsWaiting(r)) continue;
                Step(r);
            }
            sRoutines.RemoveAll(r => r.Done);
        }

        static bool IsWaiting(Routine r)
        {
            switch (r.Wait)
            {
                case WaitForSeconds w: return ScaledTime < r.ResumeAt - 1e-6f;
                case Coroutine c: return !c.mDone;
                case IWait w: return w.KeepWaiting;
                default: return false;
            }
        }

        static void Step(Routine r)
        {
            while (!r.Done)
            {
                if (r.Stack.Count == 0) { Finish(r); return; }
                IEnumerator top = r.Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    Finish(r);
                    return;
                }
                if (!more)
                {
                    r.Stack.Pop();
                    continue;
                }
                object y = top.Current;
                r.Wait = y;
                if (y is WaitForSeconds ws) r.ResumeAt = ScaledTime + ws.mSeconds;
                if (y is IEnumerator nested && !(y is IWait))
                {
                    r.Stack.Push(nested);
                    continue;
                }
                return;
            }
        }
    }

    /// <summary>Something a coroutine can wait on (AsyncOperation, WWW).</summary>
    internal interface IWait
    {
        bool KeepWaiting { get; }
    }
}
