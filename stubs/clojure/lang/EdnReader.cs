// Replacement for ClojureCLR's clojure.lang: EdnReader, reads one EDN value from a string.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;

namespace clojure.lang
{
    public static class EdnReader
    {
        static readonly Regex IntPat = new Regex(@"^([-+]?)(?:(0)|([1-9][0-9]*)|0[xX]([0-9A-Fa-f]+)|0([0-7]+)|([1-9][0-9]?)[rR]([0-9A-Za-z]+))(N)?$");
        static readonly Regex FloatPat = new Regex(@"^[-+]?[0-9]+(\.[0-9]*)?([eE][-+]?[0-9]+)?M?$");
        static readonly Regex RatioPat = new Regex(@"^([-+]?[0-9]+)/([0-9]+)$");
        static readonly Keyword DefaultKey = Keyword.intern(null, "default");
        static readonly Keyword ReadersKey = Keyword.intern(null, "readers");
        static readonly object Eof = new object();

        // Reads the first value in s; null when s holds no value.
        public static object readString(string s, IPersistentMap opts)
        {
            // A null string gives null here, whereas ClojureCLR wraps s in a StringReader, which
            // throws ArgumentNullException on null.
            if (s == null) return null;
            var r = new Reader(s, opts);
            object o = r.Read(false);
            // End of input gives null whatever opts holds; Clojure's EdnReader throws "EOF while
            // reading" unless opts has an :eof key, and then returns that key's value.
            return ReferenceEquals(o, Eof) ? null : o;
        }

        sealed class Reader
        {
            readonly string _s;
            readonly IPersistentMap _opts;
            int _pos;

            public Reader(string s, IPersistentMap opts) { _s = s; _opts = opts; }

            int Peek() => _pos < _s.Length ? _s[_pos] : -1;
            int Next() => _pos < _s.Length ? _s[_pos++] : -1;

            static bool IsWhite(int c) => c == ',' || (c >= 0 && char.IsWhiteSpace((char)c));
            static bool IsDelim(int c) => c == -1 || IsWhite(c) || "()[]{}\";".IndexOf((char)c) >= 0;

            Exception Error(string msg) => new FormatException(msg + " (at position " + _pos + ")");

            void SkipSpace()
            {
                while (true)
                {
                    int c = Peek();
                    if (IsWhite(c)) _pos++;
                    else if (c == ';') { while (Peek() != -1 && Peek() != '\n') _pos++; }
                    else return;
                }
            }

            sealed class Closer
            {
                public readonly char C;
                public Closer(char c) { C = c; }
            }

            // Returns Eof at the end of input, or a Closer when inCollection and a closing delimiter is met.
            public object Read(bool inCollection)
            {
                while (true)
                {
                    SkipSpace();
                    int c = Next();
                    switch (c)
                    {
                        case -1: return Eof;
                        case '"': return ReadStr();
                        case '\\': return ReadChar();
                        case ':': return ReadKeyword();
                        case '(': return PersistentList.create(ReadItems(')'));
                        case '[': return PersistentVector.create(ReadItems(']').ToArray());
                        case '{':
                            List<object> kvs = ReadItems('}');
                            if ((kvs.Count & 1) == 1) throw Error("Map literal must contain an even number of forms");
                            IPersistentMap m = RT.map(kvs.ToArray());
                            if (m.count() * 2 != kvs.Count) throw Error("Duplicate key in map literal");
                            return m;
                        case ')': case ']': case '}':
                            if (inCollection) return new Closer((char)c);
                            throw Error("Unmatched delimiter: " + (char)c);
                        case '#':
                            object d = ReadDispatch();
                            if (d != null && ReferenceEquals(d, Discarded)) continue;
                            return d;
                    }
                    if (char.IsDigit((char)c) || ((c == '+' || c == '-') && Peek() >= 0 && char.IsDigit((char)Peek())))
                        return ReadNumber(ReadToken((char)c));
                    return ReadSymbol(ReadToken((char)c));
                }
            }

            static readonly object Discarded = new object();

            object ReadDispatch()
            {
                int c = Peek();
                if (c == '{')
                {
                    _pos++;
                    return PersistentHashSet.createWithCheck(ReadItems('}').ToArray());
                }
                if (c == '_')
                {
                    _pos++;
                    ReadOne();
                    return Discarded;
                }
                if (c == '#')
                {
                    _pos++;
                    string t = ReadToken((char)Next());
                    switch (t)
                    {
                        case "Inf": return double.PositiveInfinity;
                        case "-Inf": return double.NegativeInfinity;
                        case "NaN": return double.NaN;
                    }
                    throw Error("Unknown symbolic value: ##" + t);
                }
                object tag = ReadSymbol(ReadToken((char)Next()));
                object val = ReadOne();
                // #uuid and #inst are handled before :readers is looked up, so a user reader for
                // those tags is never called; Clojure's EdnReader tries :readers first.
                switch (tag.ToString())
                {
                    case "uuid": return Guid.Parse((string)val);
                    case "inst": return DateTimeOffset.Parse((string)val, CultureInfo.InvariantCulture).UtcDateTime;
                }
                IFn reader = RT.get(RT.get(_opts, ReadersKey), tag) as IFn;
                if (reader != null) return reader.invoke(val);
                if (RT.get(_opts, DefaultKey) is IFn dflt) return dflt.invoke(tag, val);
                throw Error("No reader function for tag " + tag);
            }

            object ReadOne()
            {
                object o = Read(true);
                if (ReferenceEquals(o, Eof)) throw Error("EOF while reading");
                if (o is Closer cl) throw Error("Unmatched delimiter: " + cl.C);
                return o;
            }

            List<object> ReadItems(char close)
            {
                var items = new List<object>();
                while (true)
                {
                    object o = Read(true);
                    if (ReferenceEquals(o, Eof)) throw Error("EOF while reading, expected " + close);
                    if (o is Closer cl)
                    {
                        if (cl.C != close) throw Error("Unmatched delimiter: " + cl.C);
                        return items;
                    }
                    items.Add(o);
                }
            }

            string ReadToken(char first)
            {
                var sb = new StringBuilder().Append(first);
                while (!IsDelim(Peek())) sb.Append((char)Next());
                return sb.ToString();
            }

            object ReadStr()
            {
                var sb = new StringBuilder();
                while (true)
                {
                    int c = Next();
                    if (c == -1) throw Error("EOF while reading string");
                    if (c == '"') return sb.ToString();
                    if (c != '\\') { sb.Append((char)c); continue; }
                    c = Next();
                    switch (c)
                    {
                        case 't': sb.Append('\t'); break;
                        case 'r': sb.Append('\r'); break;
                        case 'n': sb.Append('\n'); break;
                        case 'b': sb.Append('\b'); break;
                        case 'f': sb.Append('\f'); break;
                        case '\\': sb.Append('\\'); break;
                        case '"': sb.Append('"'); break;
                        case 'u':
                            if (_pos + 4 > _s.Length) throw Error("Invalid unicode escape");
                            sb.Append((char)int.Parse(_s.Substring(_pos, 4), NumberStyles.HexNumber));
                            _pos += 4;
                            break;
                        default: throw Error("Unsupported escape character: \\" + (char)c);
                    }
                }
            }

            object ReadChar()
            {
                int c = Next();
                if (c == -1) throw Error("EOF while reading character");
                string t = ReadToken((char)c);
                if (t.Length == 1) return t[0];
                switch (t)
                {
                    case "newline": return '\n';
                    case "space": return ' ';
                    case "tab": return '\t';
                    case "backspace": return '\b';
                    case "formfeed": return '\f';
                    case "return": return '\r';
                }
                if (t[0] == 'u' && t.Length == 5) return (char)int.Parse(t.Substring(1), NumberStyles.HexNumber);
                // No range check here: \o777 reads as char 511, where Clojure's reader throws for
                // octal characters above 377.
                if (t[0] == 'o' && t.Length <= 4) return (char)Convert.ToInt32(t.Substring(1), 8);
                throw Error("Unsupported character: \\" + t);
            }

            object ReadKeyword()
            {
                int c = Next();
                if (IsDelim(c) || c == ':') throw Error("Invalid keyword");
                return Keyword.intern(ReadToken((char)c));
            }

            object ReadSymbol(string t)
            {
                switch (t)
                {
                    case "nil": return null;
                    case "true": return true;
                    case "false": return false;
                }
                // Any token becomes a symbol without a syntax check, so a token such as a: is
                // accepted; Clojure's reader throws "Invalid token" for it.
                return Symbol.intern(t);
            }

            object ReadNumber(string t)
            {
                Match m = IntPat.Match(t);
                if (m.Success)
                {
                    BigInteger n;
                    if (m.Groups[2].Success) n = BigInteger.Zero;
                    else if (m.Groups[3].Success) n = BigInteger.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture);
                    else if (m.Groups[4].Success) n = ParseRadix(m.Groups[4].Value, 16);
                    else if (m.Groups[5].Success) n = ParseRadix(m.Groups[5].Value, 8);
                    else n = ParseRadix(m.Groups[7].Value, int.Parse(m.Groups[6].Value, CultureInfo.InvariantCulture));
                    if (m.Groups[1].Value == "-") n = -n;
                    // The N suffix and integers outside the long range give a
                    // System.Numerics.BigInteger here, where Clojure gives a clojure.lang.BigInt.
                    if (m.Groups[8].Success) return n;
                    return n >= long.MinValue && n <= long.MaxValue ? (object)(long)n : n;
                }
                // Octal-looking tokens with an 8 or 9, such as 09, fail IntPat and match FloatPat,
                // so they read as the double 9.0; Clojure's reader rejects them as invalid
                // numbers.
                if (FloatPat.IsMatch(t))
                {
                    // M literals become System.Decimal rather than a BigDecimal, so a value beyond
                    // decimal's range throws OverflowException.
                    if (t.EndsWith("M")) return decimal.Parse(t.Substring(0, t.Length - 1), NumberStyles.Float, CultureInfo.InvariantCulture);
                    return double.Parse(t, NumberStyles.Float, CultureInfo.InvariantCulture);
                }
                m = RatioPat.Match(t);
                if (m.Success)
                    return Numbers.divide(BigInteger.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture),
                                          BigInteger.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture));
                throw Error("Invalid number: " + t);
            }

            BigInteger ParseRadix(string digits, int radix)
            {
                BigInteger n = BigInteger.Zero;
                foreach (char ch in digits)
                {
                    int d = char.IsDigit(ch) ? ch - '0' : char.ToLowerInvariant(ch) - 'a' + 10;
                    if (d < 0 || d >= radix) throw Error("Invalid digit " + ch + " for radix " + radix);
                    n = n * radix + d;
                }
                return n;
            }
        }
    }
}
