// Replacement for ClojureCLR's clojure.core: the seq functions (lazy where Clojure's are).
using System;
using System.Collections.Generic;
using System.Linq;
using clojure.lang;

namespace clojure.core
{
    public static partial class Core
    {
        static ISeq Map(IFn f, object coll) => Lz(() =>
        {
            ISeq s = RT.seq(coll);
            return s == null ? null : RT.cons(f.invoke(s.first()), Map(f, s.more()));
        });

        static ISeq Map(IFn f, object c1, object c2) => Lz(() =>
        {
            ISeq s1 = RT.seq(c1), s2 = RT.seq(c2);
            return s1 == null || s2 == null ? null : RT.cons(f.invoke(s1.first(), s2.first()), Map(f, s1.more(), s2.more()));
        });

        static ISeq Map(IFn f, object[] colls) => Lz(() =>
        {
            var firsts = new object[colls.Length];
            var mores = new object[colls.Length];
            for (int i = 0; i < colls.Length; i++)
            {
                ISeq s = RT.seq(colls[i]);
                if (s == null) return null;
                firsts[i] = s.first();
                mores[i] = s.more();
            }
            return RT.cons(f.applyTo(ArraySeq.create(firsts)), Map(f, mores));
        });

        // (map f c1 ...) for the colls in args[1..].
        static ISeq MapArgs(object[] args) =>
            args.Length == 2 ? Map(F(args[0]), args[1]) : args.Length == 3 ? Map(F(args[0]), args[1], args[2]) : Map(F(args[0]), args.Skip(1).ToArray());

        // The items of coll, then of each coll in colls (itself a lazy seq of colls).
        static ISeq Cat(object coll, object colls) => Lz(() =>
        {
            ISeq s = RT.seq(coll);
            if (s != null) return RT.cons(s.first(), Cat(s.more(), colls));
            ISeq cs = RT.seq(colls);
            return cs == null ? null : Cat(cs.first(), cs.more());
        });

        static ISeq MapIndexed(IFn f, long i, object coll) => Lz(() =>
        {
            ISeq s = RT.seq(coll);
            return s == null ? null : RT.cons(f.invoke(i, s.first()), MapIndexed(f, i + 1, s.more()));
        });

        static ISeq Filter(IFn pred, object coll) => Lz(() =>
        {
            for (ISeq s = RT.seq(coll); s != null; s = s.next())
                if (T(pred.invoke(s.first()))) return RT.cons(s.first(), Filter(pred, s.more()));
            return null;
        });

        static ISeq Keep(IFn f, long i, bool indexed, object coll) => Lz(() =>
        {
            for (ISeq s = RT.seq(coll); s != null; s = s.next(), i++)
            {
                object x = indexed ? f.invoke(i, s.first()) : f.invoke(s.first());
                if (x != null) return RT.cons(x, Keep(f, i + 1, indexed, s.more()));
            }
            return null;
        });

        static ISeq Take(long n, object coll) => Lz(() =>
        {
            ISeq s = n > 0 ? RT.seq(coll) : null;
            return s == null ? null : RT.cons(s.first(), Take(n - 1, s.more()));
        });

        static ISeq TakeWhile(IFn pred, object coll) => Lz(() =>
        {
            ISeq s = RT.seq(coll);
            return s == null || !T(pred.invoke(s.first())) ? null : RT.cons(s.first(), TakeWhile(pred, s.more()));
        });

        static ISeq Drop(long n, object coll) => Lz(() =>
        {
            ISeq s = RT.seq(coll);
            for (; n > 0 && s != null; n--) s = s.next();
            return s;
        });

        static ISeq DropWhile(IFn pred, object coll) => Lz(() =>
        {
            ISeq s = RT.seq(coll);
            while (s != null && T(pred.invoke(s.first()))) s = s.next();
            return s;
        });

        static ISeq Iterate(IFn f, object x) => new Cons(x, Lz(() => Iterate(f, f.invoke(x))));

        static ISeq Repeat(object x) => new Cons(x, Lz(() => Repeat(x)));

        /// <summary>
        /// A zero step falls through to the gt(start, end) test, so (range 0 10 0) gives an empty
        /// seq and (range 10 0 0) an endless run of 10. clojure.core's range gives an endless run
        /// of start for a zero step, so there (range 0 10 0) is endless zeros.
        /// </summary>
        static ISeq Range(object start, object end, object step) => Lz(() =>
            end == null || (Numbers.isPos(step) ? Numbers.lt(start, end) : Numbers.gt(start, end))
                ? RT.cons(start, Range(Numbers.add(start, step), end, step))
                : null);

        // Partitions of n items every step items; the last one is short only when pad is given
        // (padded from it) or all is set (partition-all).
        static ISeq Partition(long n, long step, object pad, bool hasPad, bool all, object coll) => Lz(() =>
        {
            ISeq s = RT.seq(coll);
            if (s == null) return null;
            var p = new List<object>();
            for (ISeq t = s; t != null && p.Count < n; t = t.next()) p.Add(t.first());
            if (p.Count == n) return RT.cons(ArraySeq.create(p.ToArray()), Partition(n, step, pad, hasPad, all, Drop(step, s)));
            if (hasPad)
                for (ISeq t = RT.seq(pad); t != null && p.Count < n; t = t.next()) p.Add(t.first());
            return hasPad || all ? RT.list(ArraySeq.create(p.ToArray())) : null;
        });

        static ISeq Distinct(object coll, IPersistentSet seen) => Lz(() =>
        {
            for (ISeq s = RT.seq(coll); s != null; s = s.next())
            {
                object x = s.first();
                if (!seen.contains(x)) return RT.cons(x, Distinct(s.more(), (IPersistentSet)seen.cons(x)));
            }
            return null;
        });

        // The leaves of nested sequential things, in order.
        static ISeq Leaves(object x) => Lz(() => x is Sequential ? Cat(null, Map(new Fn { F1 = Leaves }, x)) : RT.list(x));

        static object Sort(IComparer<object> cmp, Func<object, object> key, object coll)
        {
            // OrderBy is a stable sort: equal items keep their order.
            var sorted = ToList(coll).OrderBy(key, cmp).ToArray();
            // The result carries no metadata, whereas clojure.core's sort puts the coll's metadata
            // on the sorted seq.
            return sorted.Length == 0 ? PersistentList.EMPTY : (object)ArraySeq.create(sorted);
        }

        static IComparer<object> GenericCmp(object c)
        {
            var cmp = Cmp(c);
            return Comparer<object>.Create(cmp.Compare);
        }

        static void BindSeqs()
        {
            D("seq", new Fn { F1 = x => RT.seq(x) });
            D("seq?", new Fn { F1 = x => B(x is ISeq) });
            D("first", new Fn { F1 = x => RT.first(x) });
            D("second", new Fn { F1 = x => RT.second(x) });
            D("ffirst", new Fn { F1 = x => RT.first(RT.first(x)) });
            D("fnext", new Fn { F1 = x => RT.first(RT.next(x)) });
            D("next", new Fn { F1 = x => RT.next(x) });
            D("rest", new Fn { F1 = x => RT.more(x) });
            D("last", new Fn
            {
                F1 = x =>
                {
                    ISeq s = RT.seq(x);
                    if (s == null) return null;
                    for (ISeq n = s.next(); n != null; n = n.next()) s = n;
                    return s.first();
                }
            });
            D("butlast", new Fn
            {
                F1 = x =>
                {
                    var l = ToList(x);
                    return l.Count > 1 ? ArraySeq.create(l.GetRange(0, l.Count - 1).ToArray()) : null;
                }
            });
            D("drop-last", new Fn
            {
                F1 = coll => Map(new Fn { F2 = (x, _) => x }, coll, Drop(1, coll)),
                F2 = (n, coll) => Map(new Fn { F2 = (x, _) => x }, coll, Drop(L(n), coll)),
            });
            D("cons", new Fn { F2 = (x, s) => RT.cons(x, s) });
            D("concat", new Fn { V = args => Cat(null, ArraySeq.create(args)) });
            // map, filter, keep, take, drop and distinct as bound here have no transducer arity
            // (the form without a collection), which clojure.core's versions have.
            D("map", new Fn { F2 = (f, c) => Map(F(f), c), F3 = (f, c1, c2) => Map(F(f), c1, c2), V = MapArgs });
            D("mapv", new Fn { V = args => PersistentVector.create(MapArgs(args)) });
            D("map-indexed", new Fn { F2 = (f, c) => MapIndexed(F(f), 0, c) });
            D("mapcat", new Fn { V = args => Cat(null, MapArgs(args)) });
            D("filter", new Fn { F2 = (p, c) => Filter(F(p), c) });
            D("filterv", new Fn { F2 = (p, c) => PersistentVector.create(Filter(F(p), c)) });
            D("keep", new Fn { F2 = (f, c) => Keep(F(f), 0, false, c) });
            D("keep-indexed", new Fn { F2 = (f, c) => Keep(F(f), 0, true, c) });
            D("take", new Fn { F2 = (n, c) => Take(L(n), c) });
            D("take-while", new Fn { F2 = (p, c) => TakeWhile(F(p), c) });
            D("drop", new Fn { F2 = (n, c) => Drop(L(n), c) });
            D("drop-while", new Fn { F2 = (p, c) => DropWhile(F(p), c) });
            D("iterate", new Fn { F2 = (f, x) => Iterate(F(f), x) });
            D("range", new Fn
            {
                F0 = () => Range(0L, null, 1L),
                F1 = end => Range(0L, end, 1L),
                F2 = (start, end) => Range(start, end, 1L),
                F3 = (start, end, step) => Range(start, end, step),
            });
            D("repeat", new Fn { F1 = x => Repeat(x), F2 = (n, x) => Take(L(n), Repeat(x)) });
            D("partition", new Fn
            {
                F2 = (n, c) => Partition(L(n), L(n), null, false, false, c),
                F3 = (n, step, c) => Partition(L(n), L(step), null, false, false, c),
                F4 = (n, step, pad, c) => Partition(L(n), L(step), pad, true, false, c),
            });
            D("partition-all", new Fn
            {
                F2 = (n, c) => Partition(L(n), L(n), null, false, true, c),
                F3 = (n, step, c) => Partition(L(n), L(step), null, false, true, c),
            });
            D("distinct", new Fn { F1 = c => Distinct(c, PersistentHashSet.EMPTY) });
            D("flatten", new Fn { F1 = x => x is Sequential ? Leaves(x) : PersistentList.EMPTY });
            D("reverse", new Fn { F1 = c => Reduce(new Fn { F2 = (acc, x) => RT.conj((IPersistentCollection)acc, x) }, PersistentList.EMPTY, c) });
            D("doall", new Fn
            {
                F1 = c => { for (ISeq s = RT.seq(c); s != null; s = s.next()) { } return c; },
                F2 = (n, c) => { long k = L(n); for (ISeq s = RT.seq(c); s != null && k-- > 0; s = s.next()) { } return c; },
            });
            D("some", new Fn
            {
                F2 = (p, c) =>
                {
                    for (ISeq s = RT.seq(c); s != null; s = s.next())
                    {
                        object r = F(p).invoke(s.first());
                        if (T(r)) return r;
                    }
                    return null;
                }
            });
            D("every?", new Fn
            {
                F2 = (p, c) =>
                {
                    for (ISeq s = RT.seq(c); s != null; s = s.next())
                        if (!T(F(p).invoke(s.first()))) return False;
                    return True;
                }
            });
            D("empty?", new Fn { F1 = c => B(RT.seq(c) == null) });
            D("not-empty", new Fn { F1 = c => RT.seq(c) == null ? null : c });
            D("sort", new Fn
            {
                F1 = c => Sort(GenericCmp(null), x => x, c),
                F2 = (cmp, c) => Sort(GenericCmp(cmp), x => x, c),
            });
            D("sort-by", new Fn
            {
                F2 = (k, c) => Sort(GenericCmp(null), F(k).invoke, c),
                F3 = (k, cmp, c) => Sort(GenericCmp(cmp), F(k).invoke, c),
            });
            D("shuffle", new Fn
            {
                F1 = c =>
                {
                    var l = ToList(c);
                    lock (random)
                        for (int i = l.Count - 1; i > 0; i--)
                        {
                            int j = random.Next(i + 1);
                            (l[i], l[j]) = (l[j], l[i]);
                        }
                    return PersistentVector.create(l);
                }
            });
            D("rand", new Fn
            {
                F0 = () => { lock (random) return random.NextDouble(); },
                F1 = n => { lock (random) return random.NextDouble() * RT.doubleCast(n); },
            });
            D("rand-nth", new Fn { F1 = c => { lock (random) return RT.nth(c, random.Next(RT.count(c))); } });

            // No seq here is chunked, so compiled code takes its one-at-a-time path.
            D("chunked-seq?", new Fn { F1 = s => False });
            D("chunk-first", new Fn { F1 = s => ((IChunkedSeq)s).chunkedFirst() });
            D("chunk-rest", new Fn { F1 = s => ((IChunkedSeq)s).chunkedMore() });
            D("chunk-buffer", new Fn { F1 = n => new ChunkBuffer(I(n)) });
            D("chunk-append", new Fn { F2 = (b, x) => { ((ChunkBuffer)b).add(x); return null; } });
            D("chunk", new Fn { F1 = b => ((ChunkBuffer)b).chunk() });
            D("chunk-cons", new Fn
            {
                F2 = (chunk, rest) => ((IChunk)chunk).count() == 0 ? rest : new ChunkedCons((IChunk)chunk, rest as ISeq ?? RT.seq(rest)),
            });
        }
    }
}
