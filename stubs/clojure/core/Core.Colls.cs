// Replacement for ClojureCLR's clojure.core: the collection functions.
using System;
using clojure.lang;

namespace clojure.core
{
    public static partial class Core
    {
        /// <summary>
        /// With an empty key path ks is null and ks.first() throws here, whereas clojure.core's
        /// assoc-in and update-in treat an empty path as the key nil.
        /// </summary>
        static object AssocIn(object m, ISeq ks, object v)
        {
            object k = ks.first();
            ISeq more = ks.next();
            return RT.assoc(m, k, more == null ? v : AssocIn(RT.get(m, k), more, v));
        }

        static object UpdateIn(object m, ISeq ks, IFn f, ISeq args)
        {
            object k = ks.first();
            ISeq more = ks.next();
            return RT.assoc(m, k, more == null ? f.applyTo(RT.cons(RT.get(m, k), args)) : UpdateIn(RT.get(m, k), more, f, args));
        }

        static object Conj(object coll, object x) => RT.conj((IPersistentCollection)coll, x);

        // (merge-with f m1 m2): m1 with m2's entries, f combining the values of keys in both.
        static object MergeWith(IFn f, object m1, object m2)
        {
            if (m2 == null) return m1;
            object acc = m1 ?? PersistentArrayMap.EMPTY;
            for (ISeq s = RT.seq(m2); s != null; s = s.next())
            {
                var e = (IMapEntry)s.first();
                object k = e.key();
                acc = RT.assoc(acc, k, T(RT.contains(acc, k)) ? f.invoke(RT.get(acc, k), e.val()) : e.val());
            }
            return acc;
        }

        static bool AnyTruthy(object[] xs)
        {
            foreach (var x in xs) if (T(x)) return true;
            return false;
        }

        // A record's conj: adds a map entry, a [k v] vector or a seq of entries through the map's own assoc.
        static object ImapCons(object self, object o)
        {
            var m = (IPersistentMap)self;
            if (o is IMapEntry e) return m.assoc(e.key(), e.val());
            // Any vector is taken as a pair here and items past the second are ignored;
            // clojure.core's imap-cons throws unless the vector has exactly two items.
            if (o is IPersistentVector v) return m.assoc(v.nth(0), v.nth(1));
            for (ISeq s = RT.seq(o); s != null; s = s.next())
            {
                var pair = (IMapEntry)s.first();
                m = m.assoc(pair.key(), pair.val());
            }
            return m;
        }

        static void BindColls()
        {
            D("assoc", new Fn
            {
                F3 = (m, k, v) => RT.assoc(m, k, v),
                V = args =>
                {
                    if (args.Length < 3 || args.Length % 2 == 0)
                        throw new ArgumentException("assoc expects even number of arguments after map/vector, found odd number");
                    object m = args[0];
                    for (int i = 1; i < args.Length; i += 2) m = RT.assoc(m, args[i], args[i + 1]);
                    return m;
                },
            });
            D("assoc-in", new Fn { F3 = (m, ks, v) => AssocIn(m, RT.seq(ks), v) });
            D("dissoc", new Fn
            {
                F1 = m => m,
                V = args =>
                {
                    object m = args[0];
                    for (int i = 1; i < args.Length && m != null; i++) m = RT.dissoc(m, args[i]);
                    return m;
                },
            });
            D("update", new Fn
            {
                F3 = (m, k, f) => RT.assoc(m, k, F(f).invoke(RT.get(m, k))),
                F4 = (m, k, f, x) => RT.assoc(m, k, F(f).invoke(RT.get(m, k), x)),
                V = args => RT.assoc(args[0], args[1], F(args[2]).applyTo(RT.cons(RT.get(args[0], args[1]), Rest(args, 3)))),
            });
            D("update-in", new Fn { V = args => UpdateIn(args[0], RT.seq(args[1]), F(args[2]), Rest(args, 3)) });
            D("get", new Fn { F2 = (m, k) => RT.get(m, k), F3 = (m, k, nf) => RT.get(m, k, nf) });
            D("get-in", new Fn
            {
                F2 = (m, ks) => Reduce(new Fn { F2 = (acc, k) => RT.get(acc, k) }, m, ks),
                F3 = (m, ks, nf) =>
                {
                    var missing = new object();
                    for (ISeq s = RT.seq(ks); s != null; s = s.next())
                    {
                        m = RT.get(m, s.first(), missing);
                        if (m == missing) return nf;
                    }
                    return m;
                },
            });
            D("contains?", new Fn { F2 = (c, k) => RT.contains(c, k) });
            D("nth", new Fn { F2 = (c, i) => RT.nth(c, I(i)), F3 = (c, i, nf) => RT.nth(c, I(i), nf) });
            D("conj", new Fn
            {
                F0 = () => PersistentVector.EMPTY,
                F1 = c => c,
                F2 = Conj,
                V = args =>
                {
                    object c = args[0];
                    for (int i = 1; i < args.Length; i++) c = Conj(c, args[i]);
                    return c;
                },
            });
            D("disj", new Fn
            {
                F1 = s => s,
                V = args =>
                {
                    object s = args[0];
                    for (int i = 1; i < args.Length && s != null; i++) s = ((IPersistentSet)s).disjoin(args[i]);
                    return s;
                },
            });
            // Only the zero-, one- and two-argument forms exist here; clojure.core's into also
            // takes a transducer, as (into to xform from).
            D("into", new Fn
            {
                F0 = () => PersistentVector.EMPTY,
                F1 = to => to,
                F2 = (to, from) => Reduce(new Fn { F2 = Conj }, to, from),
            });
            D("merge", new Fn
            {
                V = maps =>
                {
                    if (!AnyTruthy(maps)) return null;
                    object acc = maps[0];
                    for (int i = 1; i < maps.Length; i++)
                        if (maps[i] != null) acc = Conj(acc ?? PersistentArrayMap.EMPTY, maps[i]);
                    return acc;
                },
            });
            D("merge-with", new Fn
            {
                V = args =>
                {
                    if (!AnyTruthy(args.AsSpan(1).ToArray())) return null;
                    object acc = args[1];
                    for (int i = 2; i < args.Length; i++) acc = MergeWith(F(args[0]), acc, args[i]);
                    return acc;
                },
            });
            D("select-keys", new Fn
            {
                F2 = (m, ks) =>
                {
                    // The result starts with no metadata; clojure.core's select-keys gives it the
                    // metadata of the source map.
                    object ret = PersistentArrayMap.EMPTY;
                    for (ISeq s = RT.seq(ks); s != null; s = s.next())
                        if (RT.find(m, s.first()) is IMapEntry e) ret = RT.assoc(ret, e.key(), e.val());
                    return ret;
                },
            });
            D("keys", new Fn { F1 = m => RT.keys(m) });
            D("vals", new Fn { F1 = m => RT.vals(m) });
            D("set", new Fn { F1 = c => c is IPersistentSet ? c : PersistentHashSet.create(RT.seq(c)) });
            D("vec", new Fn { F1 = c => c is PersistentVector ? c : PersistentVector.create(RT.seq(c)) });
            D("vector", new Fn { F0 = () => PersistentVector.EMPTY, V = args => PersistentVector.create(args) });
            D("list", new Fn { F0 = () => PersistentList.EMPTY, V = args => PersistentList.create(args) });
            D("hash-map", new Fn { F0 = () => PersistentHashMap.EMPTY, V = kvs => PersistentHashMap.create(kvs) });
            D("sorted-map", new Fn { V = kvs => PersistentTreeMap.create(ArraySeq.create(kvs)) });
            D("sorted-set-by", new Fn { V = args => PersistentTreeSet.create(Cmp(args[0]), Rest(args, 1)) });
            D("imap-cons", new Fn { F2 = ImapCons });
            D("with-meta", new Fn { F2 = (o, m) => ((IObj)o).withMeta((IPersistentMap)m) });
            D("meta", new Fn { F1 = o => (o as IMeta)?.meta() });
            D("count", new Fn { F1 = c => RT.count(c) });
            D("zipmap", new Fn
            {
                F2 = (ks, vs) =>
                {
                    object m = PersistentArrayMap.EMPTY;
                    for (ISeq k = RT.seq(ks), v = RT.seq(vs); k != null && v != null; k = k.next(), v = v.next())
                        m = RT.assoc(m, k.first(), v.first());
                    return m;
                },
            });
            D("group-by", new Fn
            {
                F2 = (f, c) =>
                {
                    object m = PersistentArrayMap.EMPTY;
                    for (ISeq s = RT.seq(c); s != null; s = s.next())
                    {
                        object k = F(f).invoke(s.first());
                        m = RT.assoc(m, k, Conj(RT.get(m, k, PersistentVector.EMPTY), s.first()));
                    }
                    return m;
                },
            });
        }
    }
}
