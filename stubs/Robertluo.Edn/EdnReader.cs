// Replacement for Robertluo.Edn's parser: reads EDN text into Edn values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;
using System.Text;
using Microsoft.FSharp.Collections;

namespace Robertluo
{
    /// <summary>
    /// Reads nil, booleans, numbers (N, M, exponents, ##Inf/##NaN), strings, keywords, symbols,
    /// vectors, lists (as vectors), sets, maps, #uuid and #inst; commas, ; comments and #_ forms
    /// are skipped.
    /// </summary>
    internal sealed class EdnReader
    {
        private readonly string text;
        private int pos;

        internal EdnReader(string text)
        {
            this.text = text ?? throw new FormatException("EDN text is null");
        }

        internal Edn ReadAll()
        {
            var value = Read();
            SkipBlank();
            if (pos < text.Length) Fail("unexpected text after the value");
            return value;
        }

        private Edn Read()
        {
            SkipBlank();
            if (pos >= text.Length) Fail("unexpected end of input");
            var c = text[pos];
            switch (c)
            {
                case '"': return Edn.NewEString(ReadString());
                case '[': pos++; return Edn.NewEVector(ReadUntil(']').ToArray());
                case '(': pos++; return Edn.NewEVector(ReadUntil(')').ToArray());
                case '{':
                    pos++;
                    var items = ReadUntil('}');
                    if (items.Count % 2 != 0) Fail("map literal needs an even number of forms");
                    var pairs = new List<Tuple<Edn, Edn>>();
                    for (int i = 0; i < items.Count; i += 2) pairs.Add(Tuple.Create(items[i], items[i + 1]));
                    return Edn.NewEMap(new FSharpMap<Edn, Edn>(pairs));
                case ':':
                    pos++;
                    var kw = ReadToken();
                    if (kw.Length == 0) Fail("empty keyword");
                    var slash = kw.IndexOf('/');
                    return slash > 0
                        ? Edn.Kw(kw.Substring(0, slash), kw.Substring(slash + 1))
                        : Edn.Kw(null, kw);
                case '#': return ReadDispatch();
                case ']':
                case ')':
                case '}':
                    Fail("unmatched " + c);
                    return null;
            }
            var token = ReadToken();
            if (token.Length == 0) Fail("unexpected character " + c);
            switch (token)
            {
                case "nil": return Edn.ENull;
                case "true": return Edn.NewEBool(true);
                case "false": return Edn.NewEBool(false);
            }
            if (char.IsDigit(token[0]) || (token.Length > 1 && (token[0] == '-' || token[0] == '+') && char.IsDigit(token[1])))
                return ReadNumber(token);
            return Edn.NewESymbol(token);
        }

        private Edn ReadDispatch()
        {
            pos++;
            if (pos >= text.Length) Fail("unexpected end of input after #");
            switch (text[pos])
            {
                case '{':
                    pos++;
                    return Edn.NewESet(new FSharpSet<Edn>(ReadUntil('}')));
                case '#':
                    pos++;
                    switch (ReadToken())
                    {
                        case "Inf": return Edn.NewEFloat(double.PositiveInfinity);
                        case "-Inf": return Edn.NewEFloat(double.NegativeInfinity);
                        case "NaN": return Edn.NewEFloat(double.NaN);
                    }
                    Fail("unknown symbolic value");
                    return null;
            }
            var tag = ReadToken();
            var value = Read();
            if (tag == "uuid" && value is Edn.EString u && Guid.TryParse(u.Item, out var guid))
                return Edn.NewEUuid(guid);
            if (tag == "inst" && value is Edn.EString t && DateTimeOffset.TryParse(t.Item, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var inst))
                return Edn.NewEInstant(inst.UtcDateTime);
            Fail("unsupported tag #" + tag);
            return null;
        }

        private List<Edn> ReadUntil(char close)
        {
            var items = new List<Edn>();
            while (true)
            {
                SkipBlank();
                if (pos >= text.Length) Fail("missing " + close);
                if (text[pos] == close)
                {
                    pos++;
                    return items;
                }
                items.Add(Read());
            }
        }

        private Edn ReadNumber(string token)
        {
            var inv = CultureInfo.InvariantCulture;
            if (token.EndsWith("N") && BigInteger.TryParse(token.Substring(0, token.Length - 1), NumberStyles.AllowLeadingSign, inv, out var big))
                return Edn.NewEBigInt(big);
            if (token.EndsWith("M") && decimal.TryParse(token.Substring(0, token.Length - 1), NumberStyles.Float, inv, out var dec))
                return Edn.NewEDecimal(dec);
            if (long.TryParse(token, NumberStyles.AllowLeadingSign, inv, out var l))
                return Edn.NewEInteger(l);
            if (BigInteger.TryParse(token, NumberStyles.AllowLeadingSign, inv, out big))
                return Edn.NewEBigInt(big);
            if (token.IndexOfAny(new[] {'.', 'e', 'E'}) > 0 && double.TryParse(token, NumberStyles.Float, inv, out var d))
                return Edn.NewEFloat(d);
            Fail("invalid number " + token);
            return null;
        }

        private string ReadString()
        {
            pos++;
            var sb = new StringBuilder();
            while (pos < text.Length)
            {
                var c = text[pos++];
                if (c == '"') return sb.ToString();
                if (c != '\\')
                {
                    sb.Append(c);
                    continue;
                }
                if (pos >= text.Length) break;
                var e = text[pos++];
                switch (e)
                {
                    case 'n': sb.Append('\n'); break;
                    case 't': sb.Append('\t'); break;
                    case 'r': sb.Append('\r'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case '"': sb.Append('"'); break;
                    case '\\': sb.Append('\\'); break;
                    case 'u':
                        var code = 0;
                        if (pos + 4 > text.Length || !int.TryParse(text.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                            Fail("bad unicode escape");
                        sb.Append((char) code);
                        pos += 4;
                        break;
                    default:
                        Fail("bad escape \\" + e);
                        break;
                }
            }
            Fail("unterminated string");
            return null;
        }

        private string ReadToken()
        {
            var start = pos;
            while (pos < text.Length && !IsDelimiter(text[pos])) pos++;
            return text.Substring(start, pos - start);
        }

        private static bool IsDelimiter(char c) =>
            char.IsWhiteSpace(c) || c == ',' || c == ';' || c == '"' || "[](){}".IndexOf(c) >= 0;

        private void SkipBlank()
        {
            while (pos < text.Length)
            {
                var c = text[pos];
                if (c == ';')
                {
                    while (pos < text.Length && text[pos] != '\n') pos++;
                }
                else if (char.IsWhiteSpace(c) || c == ',') pos++;
                else if (c == '#' && pos + 1 < text.Length && text[pos + 1] == '_')
                {
                    pos += 2;
                    Read();
                }
                else return;
            }
        }

        private void Fail(string message)
        {
            throw new FormatException($"EDN: {message} at {pos}");
        }
    }
}
