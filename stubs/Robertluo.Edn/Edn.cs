// Replacement for Robertluo.Edn: the EDN value union with its cases, factories, structural equality and order, and EDN text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Text;
using Microsoft.FSharp.Collections;

namespace Robertluo
{
    /// <summary>
    /// Values compare by case first (in declaration order below), then by content; collections
    /// compare element by element. ToString writes EDN text that Parse reads back.
    /// </summary>
    public abstract class Edn : IEquatable<Edn>, IComparable<Edn>, IComparable
    {
        /// <summary>
        /// Models EDN values as subclasses of one abstract Edn, each constructor stamping an
        /// integer tag (nil 0, bool 1, up to map 13) that ranks cases before CompareTo looks at
        /// their content. Vectors of different lengths order by length alone, and maps compare as
        /// their flattened key-value sequences. Equals is CompareTo returning zero, and GetHashCode
        /// mixes the same tag and content, so FSharpSet and FSharpMap, which order their items by
        /// this comparison, treat equal values as one item. ToString walks the value recursively
        /// through Write.
        /// </summary>
        private protected Edn(int tag)
        {
            this.tag = tag;
        }

        private readonly int tag;

        public sealed class EBool : Edn
        {
            internal EBool(bool item) : base(1) { Item = item; }
            public bool Item { get; }
        }

        public sealed class EString : Edn
        {
            internal EString(string item) : base(2) { Item = item; }
            public string Item { get; }
        }

        public sealed class EInteger : Edn
        {
            internal EInteger(long item) : base(3) { Item = item; }
            public long Item { get; }
        }

        public sealed class EFloat : Edn
        {
            internal EFloat(double item) : base(4) { Item = item; }
            public double Item { get; }
        }

        public sealed class EDecimal : Edn
        {
            internal EDecimal(decimal item) : base(5) { Item = item; }
            public decimal Item { get; }
        }

        public sealed class EBigInt : Edn
        {
            internal EBigInt(BigInteger item) : base(6) { Item = item; }
            public BigInteger Item { get; }
        }

        public sealed class EKeyword : Edn
        {
            internal EKeyword(Keyword item) : base(7) { Item = item; }
            public Keyword Item { get; }
        }

        public sealed class ESymbol : Edn
        {
            internal ESymbol(string item) : base(8) { Item = item; }
            public string Item { get; }
        }

        public sealed class EUuid : Edn
        {
            internal EUuid(Guid item) : base(9) { Item = item; }
            public Guid Item { get; }
        }

        public sealed class EInstant : Edn
        {
            internal EInstant(DateTime item) : base(10) { Item = item; }
            public DateTime Item { get; }
        }

        public sealed class EVector : Edn
        {
            internal EVector(Edn[] item) : base(11) { Item = item; }
            public Edn[] Item { get; }
        }

        public sealed class ESet : Edn
        {
            internal ESet(FSharpSet<Edn> item) : base(12) { Item = item; }
            public FSharpSet<Edn> Item { get; }
        }

        public sealed class EMap : Edn
        {
            internal EMap(FSharpMap<Edn, Edn> item) : base(13) { Item = item; }
            public FSharpMap<Edn, Edn> Item { get; }
        }

        private sealed class Nil : Edn
        {
            internal Nil() : base(0) { }
        }

        public static Edn ENull { get; } = new Nil();
        public static Edn NewEBool(bool item) => new EBool(item);
        public static Edn NewEString(string item) => new EString(item);
        public static Edn NewEInteger(long item) => new EInteger(item);
        public static Edn NewEFloat(double item) => new EFloat(item);
        public static Edn NewEDecimal(decimal item) => new EDecimal(item);
        public static Edn NewEBigInt(BigInteger item) => new EBigInt(item);
        public static Edn NewEKeyword(Keyword item) => new EKeyword(item);
        public static Edn NewESymbol(string item) => new ESymbol(item);
        public static Edn NewEUuid(Guid item) => new EUuid(item);
        public static Edn NewEInstant(DateTime item) => new EInstant(item);
        public static Edn NewEVector(Edn[] item) => new EVector(item);
        public static Edn NewESet(FSharpSet<Edn> item) => new ESet(item);
        public static Edn NewEMap(FSharpMap<Edn, Edn> item) => new EMap(item);

        /// <summary>
        /// A null namespace gives a plain keyword.
        /// </summary>
        public static Edn Kw(string ns, string name) => new EKeyword(new Keyword(ns, name));

        /// <summary>
        /// When a key repeats, the later pair wins.
        /// </summary>
        public static Edn MapOf(params Tuple<Edn, Edn>[] pairs) => new EMap(new FSharpMap<Edn, Edn>(pairs));

        public static Edn VecOf(params Edn[] items) => new EVector(items);

        /// <summary>
        /// Reads exactly one EDN value; malformed text throws FormatException.
        /// </summary>
        public static Edn Parse(string text) => new EdnReader(text).ReadAll();

        public int CompareTo(Edn other)
        {
            if (other is null) return 1;
            if (tag != other.tag) return tag.CompareTo(other.tag);
            switch (this)
            {
                case EBool b: return b.Item.CompareTo(((EBool) other).Item);
                case EString s: return string.CompareOrdinal(s.Item, ((EString) other).Item);
                case EInteger i: return i.Item.CompareTo(((EInteger) other).Item);
                case EFloat f: return f.Item.CompareTo(((EFloat) other).Item);
                case EDecimal d: return d.Item.CompareTo(((EDecimal) other).Item);
                case EBigInt n: return n.Item.CompareTo(((EBigInt) other).Item);
                case EKeyword k: return k.Item.CompareTo(((EKeyword) other).Item);
                case ESymbol y: return string.CompareOrdinal(y.Item, ((ESymbol) other).Item);
                case EUuid u: return u.Item.CompareTo(((EUuid) other).Item);
                case EInstant t: return t.Item.ToUniversalTime().CompareTo(((EInstant) other).Item.ToUniversalTime());
                case EVector v:
                    var ov = ((EVector) other).Item;
                    return v.Item.Length != ov.Length ? v.Item.Length.CompareTo(ov.Length) : CompareSeq(v.Item, ov);
                case ESet set: return CompareSeq(set.Item, ((ESet) other).Item);
                case EMap m: return CompareSeq(m.Item.SelectMany(Entry), ((EMap) other).Item.SelectMany(Entry));
                default: return 0;
            }
        }

        private static IEnumerable<Edn> Entry(KeyValuePair<Edn, Edn> kv) => new[] {kv.Key, kv.Value};

        private static int CompareSeq(IEnumerable<Edn> a, IEnumerable<Edn> b)
        {
            using var ea = a.GetEnumerator();
            using var eb = b.GetEnumerator();
            while (true)
            {
                bool hasA = ea.MoveNext(), hasB = eb.MoveNext();
                if (!hasA || !hasB) return hasA.CompareTo(hasB);
                var c = ea.Current is null ? (eb.Current is null ? 0 : -1) : ea.Current.CompareTo(eb.Current);
                if (c != 0) return c;
            }
        }

        public int CompareTo(object obj) => CompareTo(obj as Edn);
        public bool Equals(Edn other) => other is not null && CompareTo(other) == 0;
        public override bool Equals(object obj) => Equals(obj as Edn);

        public override int GetHashCode()
        {
            switch (this)
            {
                case EBool b: return HashCode.Combine(tag, b.Item);
                case EString s: return HashCode.Combine(tag, s.Item);
                case EInteger i: return HashCode.Combine(tag, i.Item);
                case EFloat f: return HashCode.Combine(tag, f.Item);
                case EDecimal d: return HashCode.Combine(tag, d.Item);
                case EBigInt n: return HashCode.Combine(tag, n.Item);
                case EKeyword k: return HashCode.Combine(tag, k.Item);
                case ESymbol y: return HashCode.Combine(tag, y.Item);
                case EUuid u: return HashCode.Combine(tag, u.Item);
                case EInstant t: return HashCode.Combine(tag, t.Item.ToUniversalTime());
                case EVector v: return v.Item.Aggregate(tag, (h, e) => HashCode.Combine(h, e));
                case ESet set: return set.Item.Aggregate(tag, (h, e) => HashCode.Combine(h, e));
                case EMap m: return m.Item.Aggregate(tag, (h, kv) => HashCode.Combine(h, kv.Key, kv.Value));
                default: return tag;
            }
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            Write(sb, this);
            return sb.ToString();
        }

        private static void Write(StringBuilder sb, Edn edn)
        {
            switch (edn)
            {
                case null:
                case Nil _: sb.Append("nil"); break;
                case EBool b: sb.Append(b.Item ? "true" : "false"); break;
                case EString s: WriteString(sb, s.Item); break;
                case EInteger i: sb.Append(i.Item.ToString(CultureInfo.InvariantCulture)); break;
                case EFloat f: sb.Append(FloatText(f.Item)); break;
                case EDecimal d: sb.Append(d.Item.ToString(CultureInfo.InvariantCulture)).Append('M'); break;
                case EBigInt n: sb.Append(n.Item.ToString(CultureInfo.InvariantCulture)).Append('N'); break;
                case EKeyword k: sb.Append(k.Item); break;
                case ESymbol y: sb.Append(y.Item); break;
                case EUuid u: sb.Append("#uuid \"").Append(u.Item.ToString("D")).Append('"'); break;
                case EInstant t:
                    sb.Append("#inst \"").Append(t.Item.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture)).Append("-00:00\"");
                    break;
                case EVector v: WriteAll(sb, "[", v.Item, " ", "]"); break;
                case ESet set: WriteAll(sb, "#{", set.Item, " ", "}"); break;
                case EMap m:
                    sb.Append('{');
                    var first = true;
                    foreach (var kv in m.Item)
                    {
                        if (!first) sb.Append(", ");
                        first = false;
                        Write(sb, kv.Key);
                        sb.Append(' ');
                        Write(sb, kv.Value);
                    }
                    sb.Append('}');
                    break;
            }
        }

        private static void WriteAll(StringBuilder sb, string open, IEnumerable<Edn> items, string separator, string close)
        {
            sb.Append(open);
            var first = true;
            foreach (var item in items)
            {
                if (!first) sb.Append(separator);
                first = false;
                Write(sb, item);
            }
            sb.Append(close);
        }

        /// <summary>
        /// Always has a point or an exponent, so the text reads back as a float.
        /// </summary>
        private static string FloatText(double d)
        {
            if (double.IsNaN(d)) return "##NaN";
            if (double.IsInfinity(d)) return d > 0 ? "##Inf" : "##-Inf";
            var text = d.ToString("R", CultureInfo.InvariantCulture);
            return text.IndexOfAny(new[] {'.', 'E'}) < 0 ? text + ".0" : text;
        }

        private static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (var c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int) c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }
    }
}
