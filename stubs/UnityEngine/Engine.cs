// Stand-in for the Unity engine's player loop (not a Unity API): the start and the tests drive it.
// It keeps every object, runs the messages in Unity's order each frame (Start, FixedUpdate with the
// trigger contacts, Update, coroutines, LateUpdate, end of frame, destroys) and logs what throws.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<Component> startQueue = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static float fixedAccumulator;

        class Invocation { public MonoBehaviour target; public string method; public float at; public float repeat; }

        /// <summary>While true, new components wait: the scene is being built and wakes all at once.</summary>
        public static bool Loading { get; private set; }
        /// <summary>Exceptions thrown by the game's scripts, logged as the engine logs them.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static IEnumerable<GameObject> AllObjects => objects.Where(g => !g.destroyed);
        public static IEnumerable<GameObject> Roots => objects.Where(g => !g.destroyed && g.transform.parentTransform == null && !g.isAsset);

        /// <summary>Forgets every object: a new, empty world.</summary>
        public static void Reset()
        {
            foreach (var g in objects) g.destroyed = true;
            foreach (var c in components) c.destroyed = true;
            objects.Clear(); components.Clear(); startQueue.Clear(); coroutines.Clear();
            destroyQueue.Clear(); invokes.Clear(); Errors.Clear();
            Physics.Reset();
            Time.Reset();
            fixedAccumulator = 0f;
            Loading = false;
        }

        internal static void Register(GameObject g) => objects.Add(g);
        internal static void Register(Component c) => components.Add(c);

        /// <summary>Builds objects without waking them; EndLoad wakes every active one (Awake, OnEnable) as a scene load does.</summary>
        public static void BeginLoad() => Loading = true;
        public static void EndLoad()
        {
            Loading = false;
            foreach (var root in Roots.ToList())
                if (root.activeInHierarchy) ActivateTree(root);
        }

        /// <summary>Marks an object as an asset (a prefab): it is never in the scene and wakes only in its copies.</summary>
        public static GameObject MakeAsset(GameObject g) { g.transform.SetParent(null, false); g.isAsset = true; return g; }

        public static IEnumerable<GameObject> Walk(GameObject g)
        {
            yield return g;
            foreach (var c in g.transform.children.ToArray())
                foreach (var d in Walk(c.go)) yield return d;
        }

        internal static GameObject Find(string path, bool activeOnly)
        {
            if (path.Contains('/'))
            {
                var parts = path.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var r in Roots)
                    if (r.name == parts[0])
                    {
                        var t = r.transform.Find(parts[1]);
                        if (t != null && (!activeOnly || t.go.activeInHierarchy)) return t.go;
                    }
                return null;
            }
            return objects.FirstOrDefault(g => !g.destroyed && g.name == path && !g.IsInAsset && (!activeOnly || g.activeInHierarchy));
        }

        internal static IEnumerable<Object> FindObjectsOfType(Type t) =>
            t == typeof(GameObject) ? objects.Where(g => g.activeInHierarchy).Cast<Object>()
            : components.Where(c => !c.destroyed && t.IsInstanceOfType(c) && c.go.activeInHierarchy).Cast<Object>();

        // ---------- lifecycle ----------

        internal static void Activate(Component c)
        {
            if (c.destroyed) return;
            c.msgs ??= Messages.For(c);
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, c.msgs.Awake);
                if (c.destroyed || !c.go.activeInHierarchy) return;
            }
            if (c.IsEnabledSelf && !c.enabledCalled)
            {
                c.enabledCalled = true;
                Call(c, c.msgs.OnEnable);
                if (!c.startQueued) { c.startQueued = true; startQueue.Add(c); }
            }
        }

        static void Deactivate(Component c, bool stopCoroutines)
        {
            if (c.enabledCalled)
            {
                c.enabledCalled = false;
                Call(c, c.msgs.OnDisable);
            }
            if (stopCoroutines && c is MonoBehaviour mb) foreach (var co in mb.coroutines.ToArray()) StopCoroutine(co);
        }

        static void ActivateTree(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var c in g.components.ToArray()) { Activate(c); if (!g.activeInHierarchy) return; }
            foreach (var ch in g.transform.children.ToArray()) ActivateTree(ch.go);
        }
        static void DeactivateTree(GameObject g)
        {
            foreach (var c in g.components.ToArray()) Deactivate(c, true);
            foreach (var ch in g.transform.children.ToArray())
                if (ch.go.activeSelfFlag) DeactivateTree(ch.go);
        }

        internal static void HierarchyChanged(GameObject g, bool wasActive)
        {
            if (Loading) return;
            bool now = g.activeInHierarchy;
            if (now == wasActive) return;
            if (now) ActivateTree(g); else DeactivateTree(g);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (Loading || !b.go.activeInHierarchy) return;
            if (b.enabled) Activate(b); else Deactivate(b, false);
        }

        static void Call(Component c, Action<Component> m)
        {
            if (m == null) return;
            try { m(c); }
            catch (Exception e) { LogException(e); }
        }

        internal static void LogException(Exception e)
        {
            while (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Errors.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        // ---------- frame loop ----------

        /// <summary>One frame of dt real seconds (scaled by Time.timeScale for the game's clock).</summary>
        public static void Step(float dt = 1f / 60f)
        {
            Time.Advance(dt);
            RunStarts();

            fixedAccumulator += Time.deltaTime;
            // Fixed steps have no cap like Unity's Time.maximumDeltaTime, so one long frame runs
            // every fixed step it owes; at dt 1 and fixedDeltaTime 0.02 that is 50 FixedUpdate and
            // trigger passes.
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                foreach (var c in Live()) if (!c.destroyed && c.enabledCalled) Call(c, c.msgs.FixedUpdate);
                Physics.Simulate();
            }

            foreach (var c in Live()) if (!c.destroyed && c.enabledCalled) Call(c, c.msgs.Update);
            RunInvokes();
            RunCoroutines(false);
            foreach (var c in Live()) if (!c.destroyed && c.enabledCalled) Call(c, c.msgs.LateUpdate);
            RunCoroutines(true);
            // Destroys run after the end-of-frame coroutines, unlike Unity, where destruction
            // happens before rendering and therefore before WaitForEndOfFrame resumes.
            RunDestroys();
        }

        /// <summary>Runs frames for this many seconds of real time.</summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / dt));
            for (int i = 0; i < frames; i++) Step(dt);
        }

        static List<Component> Live()
        {
            var list = new List<Component>(components.Count);
            foreach (var c in components)
                if (!c.destroyed && c.enabledCalled && c.started) list.Add(c);
            return list;
        }

        static void RunStarts()
        {
            while (startQueue.Count > 0)
            {
                var batch = startQueue.ToArray();
                startQueue.Clear();
                foreach (var c in batch)
                {
                    if (c.destroyed || c.started) continue;
                    if (!c.enabledCalled) { c.startQueued = false; continue; }
                    c.started = true;
                    if (c.msgs.StartRoutine != null && c is MonoBehaviour mb)
                    {
                        try { var e = c.msgs.StartRoutine(c); if (e != null) StartCoroutine(mb, e, "Start"); }
                        catch (Exception e) { LogException(e); }
                    }
                    else Call(c, c.msgs.Start);
                }
            }
        }

        // ---------- coroutines ----------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = owner, root = routine, methodName = name };
            co.stack.Push(routine);
            owner.coroutines.Add(co);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            co.done = true;
            co.owner?.coroutines.Remove(co);
            coroutines.Remove(co);
        }

        static void Advance(Coroutine co)
        {
            co.resumeTime = co.resumeRealtime = -1f; co.endOfFrame = false; co.waitFor = null; co.waitOp = null;
            while (!co.done && co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { LogException(e); StopCoroutine(co); return; }
                if (co.done) return;
                if (!more) { co.stack.Pop(); continue; }
                var y = top.Current;
                switch (y)
                {
                    case null: return;
                    case WaitForSeconds w: co.resumeTime = Time.time + w.seconds; return;
                    case WaitForEndOfFrame _: co.endOfFrame = true; return;
                    // Nothing is marked, so the routine resumes in the normal coroutine pass after
                    // Update, unlike Unity, which resumes it right after the next fixed step's
                    // physics.
                    case WaitForFixedUpdate _: return;
                    case Coroutine c: if (!c.done) { co.waitFor = c; } return;
                    case AsyncOperation op: if (!op.isDone) co.waitOp = op; return;
                    case CustomYieldInstruction cy: if (cy.keepWaiting) co.stack.Push(cy); return;
                    case IEnumerator e: co.stack.Push(e); continue;
                    default: return;
                }
            }
            StopCoroutine(co);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner == null || co.owner.destroyed || !co.owner.go.activeInHierarchy) { StopCoroutine(co); continue; }
                if (co.endOfFrame != endOfFrame) continue;
                if (co.resumeTime >= 0f && Time.time < co.resumeTime) continue;
                if (co.waitFor != null && !co.waitFor.done) continue;
                if (co.waitOp != null && !co.waitOp.isDone) continue;
                Advance(co);
            }
        }

        // ---------- Invoke ----------

        internal static void ScheduleInvoke(MonoBehaviour target, string method, float delay, float repeat) =>
            invokes.Add(new Invocation { target = target, method = method, at = Time.time + delay, repeat = repeat });
        internal static void CancelInvoke(MonoBehaviour target, string method) =>
            invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour target, string method) =>
            invokes.Any(i => i.target == target && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (Object.IsNull(inv.target)) { invokes.Remove(inv); continue; }
                if (Time.time < inv.at) continue;
                if (inv.repeat > 0f) inv.at += inv.repeat; else invokes.Remove(inv);
                var m = Messages.Find(inv.target.GetType(), inv.method, null);
                if (m == null) { Debug.LogError($"Trying to Invoke method: {inv.target.GetType().Name}.{inv.method} couldn't be called."); continue; }
                try { m.Invoke(inv.target, null); } catch (Exception e) { LogException(e); }
            }
        }

        /// <summary>The player quits: every object is disabled and destroyed, as when the engine shuts down.</summary>
        public static void Quit()
        {
            // Only OnDisable and OnDestroy are sent here, unlike Unity, which sends
            // OnApplicationQuit first. Assets are skipped because Roots excludes them.
            foreach (var root in Roots.ToList()) DestroyNow(root);
        }

        // ---------- Destroy ----------

        internal static void ScheduleDestroy(Object obj, float delay) => destroyQueue.Add((obj, Time.time + delay));

        static void RunDestroys()
        {
            foreach (var d in destroyQueue.ToArray())
            {
                if (Time.time < d.at) continue;
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject g)
            {
                if (g.activeInHierarchy) DeactivateTree(g);
                foreach (var x in Walk(g).Reverse().ToList())
                {
                    foreach (var c in x.components.ToArray()) if (c.awoken) Call(c, c.msgs.OnDestroy);
                    foreach (var c in x.components) { c.destroyed = true; if (c is MonoBehaviour mb) foreach (var co in mb.coroutines.ToArray()) StopCoroutine(co); }
                    x.destroyed = true;
                }
                g.transform.parentTransform?.children.Remove(g.transform);
                g.transform.parentTransform = null;
                objects.RemoveAll(o => o.destroyed);
                components.RemoveAll(c => c.destroyed);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform is silently ignored here, unlike Unity, which also logs
                // an error.
                if (c is Transform) return;
                if (c.go.activeInHierarchy) Deactivate(c, true);
                if (c.awoken) Call(c, c.msgs.OnDestroy);
                c.destroyed = true;
                c.go.components.Remove(c);
                components.Remove(c);
            }
            else obj.destroyed = true;
        }
    }
}
