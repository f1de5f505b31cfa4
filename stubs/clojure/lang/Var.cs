// Replacement for ClojureCLR's clojure.lang: Var, a named root value in a namespace, callable as its root.
using System;
using System.Collections.Generic;

namespace clojure.lang
{
    /// <summary>
    /// Keeps a root value that starts as an Unbound function that throws when called. deref first
    /// looks in the top thread-local binding frame and falls back to the root only when that frame
    /// has no entry for this var. Every invoke casts the value deref returns to IFn and forwards
    /// the call to it. pushThreadBindings copies the current top frame and adds the new entries, so
    /// only the top frame is ever consulted. Each push must be matched by popThreadBindings on the
    /// same thread.
    /// </summary>
    public sealed class Var : ARef, IFn
    {
        // The root of a var that was never bound: calling it throws.
        public sealed class Unbound : AFunction
        {
            readonly Var v;

            public Unbound(Var v) { this.v = v; }

            public override string ToString() => "Unbound: " + v;

            IFn Fail() => throw new InvalidOperationException("Attempting to call unbound fn: " + v);

            public override object applyTo(ISeq args) => Fail().applyTo(args);
            public override object invoke() => Fail().invoke();
            public override object invoke(object a1) => Fail().invoke(a1);
            public override object invoke(object a1, object a2) => Fail().invoke(a1, a2);
            public override object invoke(object a1, object a2, object a3) => Fail().invoke(a1, a2, a3);
            public override object invoke(object a1, object a2, object a3, object a4) => Fail().invoke(a1, a2, a3, a4);
            public override object invoke(object a1, object a2, object a3, object a4, object a5) => Fail().invoke(a1, a2, a3, a4, a5);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6) => Fail().invoke(a1, a2, a3, a4, a5, a6);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7) => Fail().invoke(a1, a2, a3, a4, a5, a6, a7);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8) => Fail().invoke(a1, a2, a3, a4, a5, a6, a7, a8);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9) => Fail().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10) => Fail().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11) => Fail().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12) => Fail().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13) => Fail().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14) => Fail().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15) => Fail().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16) => Fail().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17) => Fail().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18) => Fail().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18, object a19) => Fail().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18, a19);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18, object a19, object a20) => Fail().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18, a19, a20);
        }

        // Thread binding frames; each holds every binding in force (Var -> value).
        [ThreadStatic] static Stack<Associative> frames;

        public readonly Namespace ns;
        public readonly Symbol sym;
        volatile object root;

        internal Var(Namespace ns, Symbol sym)
        {
            this.ns = ns;
            this.sym = sym;
            root = new Unbound(this);
        }

        public static Var intern(Namespace ns, Symbol sym) => ns.intern(sym);

        public override string ToString() => "#'" + ns + "/" + sym;

        public object getRawRoot() => root;

        public bool hasRoot() => !(root is Unbound);

        /// <summary>
        /// Unlike Clojure, which also removes the :macro key from the var's metadata when a root is
        /// bound, this stub only validates, swaps the root under the lock and notifies watches.
        /// </summary>
        public void bindRoot(object val)
        {
            validate(val);
            object old;
            lock (this) { old = root; root = val; }
            notifyWatches(old, val);
        }

        // The metadata is kept but has no effect.
        public void setMeta(IPersistentMap m) => resetMeta(m);

        public override object deref()
        {
            if (frames != null && frames.Count > 0)
            {
                var top = frames.Peek();
                if (top.containsKey(this)) return top.valAt(this);
            }
            return root;
        }

        /// <summary>
        /// Clojure throws here for a var that is not dynamic, but this stub binds any var without
        /// that check.
        /// </summary>
        public static void pushThreadBindings(Associative bindings)
        {
            frames ??= new Stack<Associative>();
            Associative top = frames.Count > 0 ? frames.Peek() : PersistentHashMap.EMPTY;
            for (ISeq s = bindings.seq(); s != null; s = s.next())
            {
                var e = (IMapEntry)s.first();
                top = top.assoc(e.key(), e.val());
            }
            frames.Push(top);
        }

        public static void popThreadBindings()
        {
            if (frames == null || frames.Count == 0) throw new InvalidOperationException("Pop without matching push");
            frames.Pop();
        }

        IFn fn() => (IFn)deref();

        public object applyTo(ISeq args) => fn().applyTo(args);
        public object invoke() => fn().invoke();
        public object invoke(object a1) => fn().invoke(a1);
        public object invoke(object a1, object a2) => fn().invoke(a1, a2);
        public object invoke(object a1, object a2, object a3) => fn().invoke(a1, a2, a3);
        public object invoke(object a1, object a2, object a3, object a4) => fn().invoke(a1, a2, a3, a4);
        public object invoke(object a1, object a2, object a3, object a4, object a5) => fn().invoke(a1, a2, a3, a4, a5);
        public object invoke(object a1, object a2, object a3, object a4, object a5, object a6) => fn().invoke(a1, a2, a3, a4, a5, a6);
        public object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7) => fn().invoke(a1, a2, a3, a4, a5, a6, a7);
        public object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8) => fn().invoke(a1, a2, a3, a4, a5, a6, a7, a8);
        public object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9) => fn().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9);
        public object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10) => fn().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10);
        public object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11) => fn().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11);
        public object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12) => fn().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12);
        public object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13) => fn().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13);
        public object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14) => fn().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14);
        public object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15) => fn().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15);
        public object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16) => fn().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16);
        public object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17) => fn().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17);
        public object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18) => fn().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18);
        public object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18, object a19) => fn().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18, a19);
        public object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18, object a19, object a20) => fn().invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18, a19, a20);
    }
}
