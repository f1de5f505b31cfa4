// Stand-in for UnityEngine: scripts. The stand-in player calls Awake, OnEnable, Start, Update, LateUpdate,
// OnDisable and OnDestroy as Unity does, and runs coroutines after Update.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>
        /// This starts the routine even when the object is inactive; Unity logs an error there
        /// instead of starting it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) return;
            routine.done = true;
            coroutines.Remove(routine);
        }

        public void StopCoroutine(IEnumerator routine) => coroutines.RemoveAll(c => c.Runs(routine) && (c.done = true));

        public void StopAllCoroutines()
        {
            foreach (var c in coroutines) c.done = true;
            coroutines.Clear();
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        float waitUntil = -1f;
        Coroutine waitFor;
        internal bool done;

        internal Coroutine(IEnumerator routine) { stack.Push(routine); }

        internal bool Runs(IEnumerator routine) => stack.Contains(routine);

        /// <summary>Runs the routine to its next yield unless it still waits.</summary>
        internal void Step()
        {
            if (done) return;
            if (waitUntil >= 0 && Time.time < waitUntil) return;
            if (waitFor != null && !waitFor.done) return;
            waitUntil = -1f;
            waitFor = null;
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                switch (top.Current)
                {
                    case WaitForSeconds w: waitUntil = Time.time + w.seconds; return;
                    case Coroutine c: waitFor = c; return;
                    case IEnumerator nested: stack.Push(nested); continue;
                    default: return;
                }
            }
            done = true;
        }
    }
}
