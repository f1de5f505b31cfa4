// Replacement for ClojureCLR's clojure.lang: Agent. Actions run on the sending thread, one at a time in send order.
using System;
using System.Collections.Generic;

namespace clojure.lang
{
    public sealed class Agent : ARef
    {
        // Actions sent on this thread and not yet run; a send made inside an action waits here
        // until the running action has finished.
        [ThreadStatic] static Queue<(Agent agent, IFn fn, ISeq args)> pending;
        [ThreadStatic] static bool running;

        volatile object state;
        volatile Exception error;

        public Agent(object state) { this.state = state; }
        public Agent(object state, IPersistentMap meta) : base(meta) { this.state = state; }

        public override object deref() => state;

        public Exception getError() => error;

        public object dispatch(IFn fn, ISeq args)
        {
            if (error != null) throw new InvalidOperationException("Agent is failed, needs restart", error);
            pending ??= new Queue<(Agent, IFn, ISeq)>();
            pending.Enqueue((this, fn, args));
            if (!running)
            {
                running = true;
                try
                {
                    while (pending.Count > 0)
                    {
                        var (agent, f, a) = pending.Dequeue();
                        agent.Run(f, a);
                    }
                }
                finally { running = false; }
            }
            return this;
        }

        // A failing action (or validator or watch) leaves the agent failed, as Clojure's :fail mode does.
        void Run(IFn fn, ISeq args)
        {
            if (error != null) return;
            try
            {
                object oldval = state;
                object newval = fn.applyTo(RT.cons(oldval, args));
                validate(newval);
                state = newval;
                notifyWatches(oldval, newval);
            }
            catch (Exception e) { error = e; }
        }
    }
}
