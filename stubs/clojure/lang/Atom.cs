// Replacement for ClojureCLR's clojure.lang: Atom, an independent reference changed by compare-and-set.
using System.Threading;

namespace clojure.lang
{
    public sealed class Atom : ARef
    {
        object state;

        public Atom(object state) { this.state = state; }
        public Atom(object state, IPersistentMap meta) : base(meta) { this.state = state; }

        public override object deref() => Volatile.Read(ref state);

        object Swap(System.Func<object, object> f)
        {
            while (true)
            {
                object v = deref();
                object newv = f(v);
                validate(newv);
                if (Interlocked.CompareExchange(ref state, newv, v) == v)
                {
                    notifyWatches(v, newv);
                    return newv;
                }
            }
        }

        public object swap(IFn f) => Swap(v => f.invoke(v));
        public object swap(IFn f, object arg) => Swap(v => f.invoke(v, arg));
        public object swap(IFn f, object arg1, object arg2) => Swap(v => f.invoke(v, arg1, arg2));
        public object swap(IFn f, object x, object y, ISeq args) => Swap(v => f.applyTo(RT.cons(v, RT.cons(x, RT.cons(y, args)))));

        public bool compareAndSet(object oldv, object newv)
        {
            validate(newv);
            bool ret = Interlocked.CompareExchange(ref state, newv, oldv) == oldv;
            if (ret) notifyWatches(oldv, newv);
            return ret;
        }

        public object reset(object newval)
        {
            validate(newval);
            object oldval = Interlocked.Exchange(ref state, newval);
            notifyWatches(oldval, newval);
            return newval;
        }
    }
}
