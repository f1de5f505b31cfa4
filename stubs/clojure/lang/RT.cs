// Replacement for ClojureCLR's clojure.lang: RT's data half (seqs, lookups, constructors, casts, the printer).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;

namespace clojure.lang
{
    public static partial class RT
    {
        public static readonly object[] EMPTY_ARRAY = new object[0];

        // ---- seqs ----

        public static ISeq seq(object coll)
        {
            switch (coll)
            {
                case null: return null;
                case ASeq a: return a;
                case Seqable s: return s.seq();
                case string str: return StringSeq.create(str);
                case object[] arr: return ArraySeq.create(arr);
                case IEnumerable e: return EnumeratorSeq.create(e.GetEnumerator());
            }
            throw new ArgumentException("Don't know how to create ISeq from: " + coll.GetType().FullName);
        }

        public static object first(object x) => (x is ISeq s ? s : seq(x))?.first();
        public static object second(object x) => first(next(x));
        public static ISeq next(object x) => (x is ISeq s ? s : seq(x))?.next();

        public static ISeq more(object x)
        {
            if (x is ISeq s) return s.more();
            ISeq sq = seq(x);
            return sq == null ? PersistentList.EMPTY : sq.more();
        }

        public static ISeq cons(object x, object coll)
        {
            if (coll == null) return new PersistentList(x);
            if (coll is ISeq s) return new Cons(x, s);
            return new Cons(x, seq(coll));
        }

        public static IPersistentCollection conj(IPersistentCollection coll, object x) =>
            coll == null ? new PersistentList(x) : coll.cons(x);

        /// <summary>
        /// For a set this stub returns the set's own elements, while Clojure's keys reads every
        /// element as a map entry and fails with a cast error on a set.
        /// </summary>
        public static ISeq keys(object coll) => coll is APersistentSet s ? s.seq() : KeySeq.create(seq(coll), true);
        public static ISeq vals(object coll) => KeySeq.create(seq(coll), false);

        // The keys or the values of a seq of map entries.
        sealed class KeySeq : ASeq
        {
            readonly ISeq _s;
            readonly bool _keys;

            KeySeq(IPersistentMap meta, ISeq s, bool keys) : base(meta) { _s = s; _keys = keys; }

            public static KeySeq create(ISeq s, bool keys) => s == null ? null : new KeySeq(null, s, keys);

            public override object first()
            {
                IMapEntry e = (IMapEntry)_s.first();
                return _keys ? e.key() : e.val();
            }

            public override ISeq next() => create(_s.next(), _keys);
            public override IObj withMeta(IPersistentMap meta) => new KeySeq(meta, _s, _keys);
        }

        public static int length(ISeq list)
        {
            int i = 0;
            for (ISeq c = list; c != null; c = c.next()) i++;
            return i;
        }

        public static int boundedLength(ISeq list, int limit)
        {
            int i = 0;
            for (ISeq c = list; c != null && i <= limit; c = c.next()) i++;
            return i;
        }

        public static object seqOrElse(object o) => seq(o) == null ? null : o;

        public static IEnumerator iter(object coll)
        {
            switch (coll)
            {
                case null: return EMPTY_ARRAY.GetEnumerator();
                case IEnumerable e: return e.GetEnumerator();
                default: return new SeqEnumerator(seq(coll));
            }
        }

        public static object[] toArray(object coll)
        {
            switch (coll)
            {
                case null: return EMPTY_ARRAY;
                case object[] a: return a;
                case string s:
                    object[] chars = new object[s.Length];
                    for (int i = 0; i < s.Length; i++) chars[i] = s[i];
                    return chars;
                case ICollection c:
                    object[] r = new object[c.Count];
                    c.CopyTo(r, 0);
                    return r;
                case IEnumerable e:
                    var l = new ArrayList();
                    foreach (object o in e) l.Add(o);
                    return l.ToArray();
                default: return seqToArray(seq(coll));
            }
        }

        public static object[] seqToArray(ISeq s)
        {
            object[] r = new object[length(s)];
            for (int i = 0; s != null; s = s.next(), i++) r[i] = s.first();
            return r;
        }

        // ---- lookups ----

        public static object get(object coll, object key)
        {
            if (coll is ILookup l) return l.valAt(key);
            return get(coll, key, null);
        }

        public static object get(object coll, object key, object notFound)
        {
            switch (coll)
            {
                case null: return notFound;
                case ILookup l: return l.valAt(key, notFound);
                case IPersistentSet s: return s.contains(key) ? s.get(key) : notFound;
                case IDictionary d: return key != null && d.Contains(key) ? d[key] : notFound;
            }
            if (Util.isInteger(key))
            {
                long n = Numbers.ToLong(key);
                switch (coll)
                {
                    case string str: return n >= 0 && n < str.Length ? str[(int)n] : notFound;
                    case Array a: return n >= 0 && n < a.Length ? a.GetValue((int)n) : notFound;
                    case IList li: return n >= 0 && n < li.Count ? li[(int)n] : notFound;
                }
            }
            return notFound;
        }

        public static object nth(object coll, int n)
        {
            switch (coll)
            {
                case null: return null;
                case Indexed ix: return ix.nth(n);
                case string s: return s[n];
                case Array a: return a.GetValue(n);
                case IList l: return l[n];
                case IMapEntry e: return n == 0 ? e.key() : n == 1 ? e.val() : throw new ArgumentOutOfRangeException(nameof(n));
                case DictionaryEntry de: return n == 0 ? de.Key : n == 1 ? de.Value : throw new ArgumentOutOfRangeException(nameof(n));
            }
            if (coll is Sequential || coll is ISeq)
            {
                ISeq s = seq(coll);
                for (int i = 0; i <= n && s != null; i++, s = s.next())
                    if (i == n) return s.first();
                throw new ArgumentOutOfRangeException(nameof(n));
            }
            throw new InvalidOperationException("nth not supported on this type: " + coll.GetType().Name);
        }

        public static object nth(object coll, int n, object notFound)
        {
            if (coll == null) return notFound;
            if (n < 0) return notFound;
            if (coll is Indexed ix) return ix.nth(n, notFound);
            if (coll is Sequential || coll is ISeq)
            {
                ISeq s = seq(coll);
                for (int i = 0; i <= n && s != null; i++, s = s.next())
                    if (i == n) return s.first();
                return notFound;
            }
            if (count(coll) <= n) return notFound;
            return nth(coll, n);
        }

        public static int count(object o)
        {
            switch (o)
            {
                case null: return 0;
                case Counted c: return c.count();
                case IPersistentCollection pc: return pc.count();
                case string s: return s.Length;
                case ICollection col: return col.Count;
                case DictionaryEntry _: return 2;
                case IEnumerable e:
                    int i = 0;
                    foreach (object _ in e) i++;
                    return i;
            }
            throw new InvalidOperationException("count not supported on this type: " + o.GetType().Name);
        }

        public static object contains(object coll, object key)
        {
            switch (coll)
            {
                case null: return false;
                case Associative a: return a.containsKey(key);
                case IPersistentSet s: return s.contains(key);
                case IDictionary d: return key != null && d.Contains(key);
            }
            if (Util.isInteger(key) && (coll is string || coll is Array || coll is IList))
            {
                long n = Numbers.ToLong(key);
                return n >= 0 && n < count(coll);
            }
            throw new ArgumentException("contains? not supported on type: " + coll.GetType().Name);
        }

        public static object find(object coll, object key)
        {
            switch (coll)
            {
                case null: return null;
                case Associative a: return a.entryAt(key);
                case IDictionary d: return key != null && d.Contains(key) ? MapEntry.create(key, d[key]) : null;
            }
            throw new ArgumentException("find not supported on type: " + coll.GetType().Name);
        }

        public static Associative assoc(object coll, object key, object val) =>
            coll == null ? new PersistentArrayMap(new[] { key, val }) : ((Associative)coll).assoc(key, val);

        public static object dissoc(object coll, object key) => coll == null ? null : ((IPersistentMap)coll).without(key);

        public static object peek(object x) => x == null ? null : ((IPersistentStack)x).peek();
        public static object pop(object x) => x == null ? null : ((IPersistentStack)x).pop();

        // ---- constructors ----

        public static IPersistentVector vector(params object[] init) =>
            init == null || init.Length == 0 ? PersistentVector.EMPTY : PersistentVector.create(init);

        public static ISeq list() => null;
        public static ISeq list(object a1) => new PersistentList(a1);
        public static ISeq list(object a1, object a2) => (ISeq)PersistentList.create(new[] { a1, a2 });
        public static ISeq list(object a1, object a2, object a3) => (ISeq)PersistentList.create(new[] { a1, a2, a3 });
        public static ISeq list(object a1, object a2, object a3, object a4) => (ISeq)PersistentList.create(new[] { a1, a2, a3, a4 });
        public static ISeq list(object a1, object a2, object a3, object a4, object a5) => (ISeq)PersistentList.create(new[] { a1, a2, a3, a4, a5 });

        public static IPersistentMap map(params object[] init)
        {
            if (init == null || init.Length == 0) return PersistentArrayMap.EMPTY;
            if (init.Length <= PersistentArrayMap.HashtableThreshold) return PersistentArrayMap.createAsIfByAssoc(init);
            return PersistentHashMap.create(init);
        }

        public static IPersistentMap mapUniqueKeys(params object[] init)
        {
            if (init == null || init.Length == 0) return PersistentArrayMap.EMPTY;
            if (init.Length <= PersistentArrayMap.HashtableThreshold) return new PersistentArrayMap(init);
            return PersistentHashMap.create(init);
        }

        public static IPersistentSet set(params object[] init) => PersistentHashSet.createWithCheck(init ?? EMPTY_ARRAY);

        public static Keyword keyword(string ns, string name) => Keyword.intern(ns, name);

        // ---- truth and casts ----

        public static bool booleanCast(object x) => x is bool b ? b : x != null;
        public static bool booleanCast(bool x) => x;
        public static bool isTrue(object x) => booleanCast(x);

        public static int intCast(object x) => x switch
        {
            int i => i,
            char c => c,
            double d => checked((int)d),
            float f => checked((int)f),
            Ratio r => (int)r.BigIntegerValue(),
            _ => Convert.ToInt32(x, CultureInfo.InvariantCulture),
        };

        public static long longCast(object x) => x switch
        {
            long l => l,
            char c => c,
            double d => checked((long)d),
            float f => checked((long)f),
            Ratio r => (long)r.BigIntegerValue(),
            _ => Convert.ToInt64(x, CultureInfo.InvariantCulture),
        };

        public static uint uintCast(object x) => x switch
        {
            double d => checked((uint)d),
            float f => checked((uint)f),
            Ratio r => (uint)r.BigIntegerValue(),
            _ => Convert.ToUInt32(x, CultureInfo.InvariantCulture),
        };

        public static ulong ulongCast(object x) => x switch
        {
            double d => checked((ulong)d),
            float f => checked((ulong)f),
            Ratio r => (ulong)r.BigIntegerValue(),
            _ => Convert.ToUInt64(x, CultureInfo.InvariantCulture),
        };

        public static float floatCast(object x) => x is Ratio r ? (float)r.ToDouble() : Convert.ToSingle(x, CultureInfo.InvariantCulture);
        public static double doubleCast(object x) => x is Ratio r ? r.ToDouble() : Convert.ToDouble(x, CultureInfo.InvariantCulture);

        public static int uncheckedIntCast(object x) => x switch
        {
            int i => i,
            long l => unchecked((int)l),
            char c => c,
            double d => unchecked((int)d),
            float f => unchecked((int)f),
            Ratio r => unchecked((int)(long)(r.BigIntegerValue() & ulong.MaxValue)),
            BigInteger b => unchecked((int)(long)(b & ulong.MaxValue)),
            _ => unchecked((int)Numbers.ToLong(x)),
        };

        // ---- printing (pr semantics, readable by EdnReader) ----

        public static string printString(object x)
        {
            var sw = new StringWriter(CultureInfo.InvariantCulture);
            print(x, sw);
            return sw.ToString();
        }

        /// <summary>
        /// This stub always prints readably and never prints metadata, while Clojure's RT.print
        /// reads *print-readably* and *print-meta* and hands printing to pr-on once the core
        /// printer is loaded.
        /// </summary>
        public static void print(object x, TextWriter w)
        {
            switch (x)
            {
                case null: w.Write("nil"); return;
                case bool b: w.Write(b ? "true" : "false"); return;
                case string s: PrintString(s, w); return;
                case char c: PrintChar(c, w); return;
                case Keyword _: case Symbol _: w.Write(x.ToString()); return;
                case double d: w.Write(FormatDouble(d, d.ToString("R", CultureInfo.InvariantCulture))); return;
                case float f: w.Write(FormatDouble(f, f.ToString("R", CultureInfo.InvariantCulture))); return;
                case decimal m: w.Write(m.ToString(CultureInfo.InvariantCulture)); w.Write('M'); return;
                case BigInteger bi: w.Write(bi.ToString(CultureInfo.InvariantCulture)); w.Write('N'); return;
                case Guid g: w.Write("#uuid \""); w.Write(g.ToString()); w.Write('"'); return;
                case DateTime dt:
                    w.Write("#inst \"");
                    w.Write(dt.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss.fff'-00:00'", CultureInfo.InvariantCulture));
                    w.Write('"');
                    return;
                case Type t: w.Write(t.FullName); return;
                case IPersistentMap m: PrintMap(m, w); return;
                case IPersistentVector v: PrintSeq("[", seq(v), "]", w); return;
                case IPersistentSet st: PrintSeq("#{", seq(st), "}", w); return;
                case ISeq _: case IPersistentList _: PrintSeq("(", seq(x), ")", w); return;
            }
            if (Numbers.IsNumber(x)) w.Write(Convert.ToString(x, CultureInfo.InvariantCulture));
            else w.Write(x.ToString());
        }

        static string FormatDouble(double d, string s)
        {
            if (double.IsNaN(d)) return "##NaN";
            if (double.IsPositiveInfinity(d)) return "##Inf";
            if (double.IsNegativeInfinity(d)) return "##-Inf";
            return s.IndexOfAny(new[] { '.', 'E' }) >= 0 ? s : s + ".0";
        }

        static void PrintSeq(string open, ISeq s, string close, TextWriter w)
        {
            w.Write(open);
            for (bool firstItem = true; s != null; s = s.next(), firstItem = false)
            {
                if (!firstItem) w.Write(' ');
                print(s.first(), w);
            }
            w.Write(close);
        }

        static void PrintMap(IPersistentMap m, TextWriter w)
        {
            w.Write('{');
            for (ISeq s = m.seq(); s != null; s = s.next())
            {
                IMapEntry e = (IMapEntry)s.first();
                print(e.key(), w);
                w.Write(' ');
                print(e.val(), w);
                if (s.next() != null) w.Write(", ");
            }
            w.Write('}');
        }

        static void PrintString(string s, TextWriter w)
        {
            var sb = new StringBuilder(s.Length + 2).Append('"');
            foreach (char c in s)
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (char.IsControl(c)) sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            w.Write(sb.Append('"').ToString());
        }

        static void PrintChar(char c, TextWriter w)
        {
            w.Write('\\');
            switch (c)
            {
                case '\n': w.Write("newline"); break;
                case '\t': w.Write("tab"); break;
                case ' ': w.Write("space"); break;
                case '\r': w.Write("return"); break;
                case '\b': w.Write("backspace"); break;
                case '\f': w.Write("formfeed"); break;
                default:
                    if (char.IsControl(c) || char.IsWhiteSpace(c) || char.IsSurrogate(c)) w.Write("u" + ((int)c).ToString("x4"));
                    else w.Write(c);
                    break;
            }
        }
    }
}
