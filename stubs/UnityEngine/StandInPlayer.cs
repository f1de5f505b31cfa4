// Stand-in for Unity's player loop: it holds the scene's root objects, calls the lifecycle methods as Unity
// calls them and runs frames for the host. Posted async continuations run on the frame thread.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class StandInPlayer
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<(Object target, float at)> pendingDestroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly FrameSynchronizationContext context = new FrameSynchronizationContext();

        public static IReadOnlyList<GameObject> Roots => roots.ToList();

        /// <summary>The frame thread's context: work posted to it runs in the next frame.</summary>
        internal static SynchronizationContext FrameContext => context;

        /// <summary>Called each frame after the behaviours' Update, and after their LateUpdate (for the tween
        /// and reactive stand-ins that run on the frames).</summary>
        internal static event Action Updated, LateUpdated;

        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }

        internal static void RemoveRoot(GameObject go) => roots.Remove(go);

        /// <summary>Runs one frame: posted continuations, Start, Update, coroutines, LateUpdate, then destroys.</summary>
        public static void RunFrame(float deltaTime = 1f / 30f)
        {
            EnsureContext();
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            context.RunPosted();
            foreach (var b in ActiveBehaviours().Where(b => !b.started).ToList())
            {
                if (!b.isActiveAndEnabled || b.started) continue;
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in ActiveBehaviours()) if (b.isActiveAndEnabled) Call(b, "Update");
            if (Updated != null) Guard(Updated);
            foreach (var b in ActiveBehaviours())
                foreach (var c in b.coroutines.ToList())
                {
                    Guard(c.Step);
                    if (c.done) b.coroutines.Remove(c);
                }
            context.RunPosted();
            foreach (var b in ActiveBehaviours()) if (b.isActiveAndEnabled) Call(b, "LateUpdate");
            if (LateUpdated != null) Guard(LateUpdated);
            // Objects that OnDestroy destroys go in the same frame.
            List<(Object target, float at)> due;
            while ((due = pendingDestroys.Where(p => p.at <= Time.time).ToList()).Count > 0)
                foreach (var (target, at) in due)
                {
                    pendingDestroys.Remove((target, at));
                    DestroyNow(target);
                }
        }

        /// <summary>Destroys every object in the scene.</summary>
        public static void Clear()
        {
            foreach (var go in roots.ToList()) DestroyNow(go);
            pendingDestroys.Clear();
            SceneManagement.SceneManager.Reset();
        }

        static List<MonoBehaviour> ActiveBehaviours() =>
            roots.ToList().Where(r => r.activeInHierarchy)
                .SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>()).ToList();

        static void EnsureContext()
        {
            if (SynchronizationContext.Current != context) SynchronizationContext.SetSynchronizationContext(context);
        }

        internal static void ComponentAdded(Component c)
        {
            EnsureContext();
            Refresh(c);
        }

        internal static void Refresh(GameObject go)
        {
            foreach (var c in go.transform.SelfAndDescendants().SelectMany(t => t.gameObject.components.ToList()).ToList())
                Refresh(c);
        }

        /// <summary>Calls Awake the first time the object is active, and OnEnable or OnDisable when the
        /// behaviour's active-and-enabled state changes.</summary>
        internal static void Refresh(Component c)
        {
            var go = c.gameObject;
            if (go == null) return;
            if (go.activeInHierarchy && !c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (!(c is Behaviour b)) return;
            if (b.isActiveAndEnabled && b.awoken && !b.onEnabled)
            {
                b.onEnabled = true;
                Call(b, "OnEnable");
            }
            else if (!b.isActiveAndEnabled && b.onEnabled)
            {
                b.onEnabled = false;
                if (!go.activeInHierarchy && b is MonoBehaviour m) m.StopAllCoroutines();
                Call(b, "OnDisable");
            }
        }

        internal static void QueueDestroy(Object obj, float at) => pendingDestroys.Add((obj, at));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = go.transform.SelfAndDescendants().ToList();
                foreach (var c in all.SelectMany(t => t.gameObject.components).ToList()) Dispose(c);
                foreach (var t in all) t.gameObject.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.DetachChild(go.transform);
                else roots.Remove(go);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform is silently ignored here; Unity also leaves it in place
                // but logs an error telling the caller to destroy the GameObject instead.
                if (c is Transform) return;
                Dispose(c);
                c.gameObject?.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Dispose(Component c)
        {
            if (c is Behaviour b && b.onEnabled)
            {
                b.onEnabled = false;
                Call(b, "OnDisable");
            }
            if (c is MonoBehaviour m) m.StopAllCoroutines();
            if (c.awoken) Call(c, "OnDestroy");
            c.destroyed = true;
        }

        static void Call(Component c, string name)
        {
            var m = Find(c.GetType(), name);
            if (m == null) return;
            Guard(() =>
            {
                var result = m.Invoke(c, null);
                if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
            });
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            MethodInfo m = null;
            for (var t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(type, name)] = m;
        }

        sealed class FrameSynchronizationContext : SynchronizationContext
        {
            readonly ConcurrentQueue<(SendOrPostCallback, object)> posted = new ConcurrentQueue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state) => posted.Enqueue((d, state));

            /// <summary>
            /// Send runs the callback at once on whatever thread calls it. Unity's own context does
            /// so only on the main thread, and from any other thread it waits until the main thread
            /// has run the callback.
            /// </summary>
            public override void Send(SendOrPostCallback d, object state) => d(state);

            public override SynchronizationContext CreateCopy() => this;

            internal void RunPosted()
            {
                var n = posted.Count;
                while (n-- > 0 && posted.TryDequeue(out var item)) Guard(() => item.Item1(item.Item2));
            }
        }
    }
}
