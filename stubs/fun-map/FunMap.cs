// Stand-in for the robertluo fun-map library: maps whose wrapped values are computed from the map when read.
using clojure.core;
using clojure.lang;

namespace robertluo.fun_map
{
    // A value of a fun-map that is computed from the map and its key each time it is read.
    public interface IFunWrapper
    {
        object unwrap(IPersistentMap m, object k);
    }

    // Calls f with the map and the key.
    public sealed class FunWrapper : IFunWrapper
    {
        readonly IFn f;

        public FunWrapper(IFn f) { this.f = f; }

        public object unwrap(IPersistentMap m, object k) => f.invoke(m, k);
    }

    // Passes every computed value, with its key, to the trace fn (when there is one).
    public sealed class TraceWrapper : IFunWrapper
    {
        readonly IFunWrapper wrapped;
        readonly IFn trace;

        public TraceWrapper(IFunWrapper wrapped, IFn trace) { this.wrapped = wrapped; this.trace = trace; }

        public object unwrap(IPersistentMap m, object k)
        {
            object v = wrapped.unwrap(m, k);
            trace?.invoke(k, v);
            return v;
        }
    }

    // Computes again only when the focus fn's result on the map differs from the last one.
    public sealed class CacheWrapper : IFunWrapper
    {
        readonly IFunWrapper wrapped;
        readonly IFn focus;
        bool cached;
        object lastFocus, value;

        public CacheWrapper(IFunWrapper wrapped, IFn focus) { this.wrapped = wrapped; this.focus = focus; }

        public object unwrap(IPersistentMap m, object k)
        {
            object f = focus.invoke(m);
            lock (this)
                if (cached && Util.equiv(f, lastFocus)) return value;
            object v = wrapped.unwrap(m, k);
            lock (this) { lastFocus = f; value = v; cached = true; }
            return v;
        }
    }

    // A map whose IFunWrapper values are computed from the map itself when read. assoc, dissoc
    // and conj of another fun-map keep the wrappers; lookups and seqs give computed values.
    public sealed class FunMap : APersistentMap, IPersistentMap, IPersistentCollection
    {
        readonly IPersistentMap raw;
        readonly IPersistentMap _meta;

        public FunMap(IPersistentMap raw, IPersistentMap meta = null) { this.raw = raw; _meta = meta; }

        object Unwrap(object k, object v) => v is IFunWrapper w ? w.unwrap(this, k) : v;

        IMapEntry Computed(IMapEntry e) => (IMapEntry)MapEntry.create(e.key(), Unwrap(e.key(), e.val()));

        ISeq Seq(ISeq s) => s == null ? null : new Cons(Computed((IMapEntry)s.first()), new LazySeq(new Fn { F0 = () => Seq(s.next()) }));

        public override int count() => raw.count();
        public override object valAt(object key, object notFound) => raw.entryAt(key) is IMapEntry e ? Unwrap(key, e.val()) : notFound;
        public override IMapEntry entryAt(object key) => raw.entryAt(key) is IMapEntry e ? Computed(e) : null;
        public override IPersistentMap assoc(object key, object val) => new FunMap(raw.assoc(key, val), _meta);
        public override IPersistentMap without(object key) => new FunMap(raw.without(key), _meta);
        public override ISeq seq() => Seq(raw.seq());
        public override IPersistentMap meta() => _meta;
        public override IObj withMeta(IPersistentMap meta) => new FunMap(raw, meta);
        public override IPersistentCollection empty() => new FunMap(PersistentArrayMap.EMPTY, _meta);

        public new IPersistentMap cons(object o)
        {
            if (!(o is FunMap other)) return base.cons(o);
            IPersistentMap m = raw;
            for (ISeq s = other.raw.seq(); s != null; s = s.next())
            {
                var e = (IMapEntry)s.first();
                m = m.assoc(e.key(), e.val());
            }
            return new FunMap(m, _meta);
        }

        IPersistentMap IPersistentMap.cons(object o) => cons(o);
        IPersistentCollection IPersistentCollection.cons(object o) => cons(o);
    }

    public static class FunMapLib
    {
        public static void Bind()
        {
            RT.var("robertluo.fun-map", "fun-map", new Fn { F1 = m => m as FunMap ?? new FunMap((IPersistentMap)m ?? PersistentArrayMap.EMPTY) });
            RT.var("robertluo.fun-map.wrapper", "fun-wrapper", new Fn { F1 = f => new FunWrapper((IFn)f) });
            RT.var("robertluo.fun-map.wrapper", "trace-wrapper", new Fn { F2 = (w, trace) => new TraceWrapper((IFunWrapper)w, (IFn)trace) });
            RT.var("robertluo.fun-map.wrapper", "cache-wrapper", new Fn { F2 = (w, focus) => new CacheWrapper((IFunWrapper)w, (IFn)focus) });
        }
    }
}
