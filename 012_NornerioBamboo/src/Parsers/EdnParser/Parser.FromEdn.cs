/*
 * Converts an EDN value into a CLR object of a requested type. It recurses into sets, vectors,
 * maps and dictionary entries through helpers on the same partial Parser. Each call checks custom
 * parsers for the exact type, then null, then whether the value already fits, then unwraps
 * Nullable and matches the EDN case against the target. Enum keywords are resolved against cached
 * bind infos.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;
using Nornerio.Bamboo.Utils;
using Robertluo;
using Type = System.Type;

namespace Nornerio.Bamboo.Parsers.EdnParser
{
    public partial class Parser
    {
        /// <summary>
        /// The mirror of ExtractValueToEdn: custom parsers first, then by EDN case. Keywords give
        /// enums by bind name or "ns/name" strings, integers give DateTime as epoch milliseconds,
        /// vectors give arrays or tuples, maps give dictionaries or bound objects, nil gives null;
        /// a target that the Edn value already is (Edn, object) gets it unchanged.
        /// A value of the wrong case for the type throws ParseErrorException.
        /// </summary>
        private object ExtractValueFromEdn(Edn edn, Type t)
        {
            // Looked up before the null check, so a custom parser also receives ENull and null for
            // its type. Only an exact type match is found, not a base type.
            if (customParsers.TryGetValue(t, out var customParser))
            {
                return customParser(edn);
            }

            // Runs before the Nullable unwrap, so nil gives null for any target, value types
            // included.
            if (edn is null || edn.Equals(Edn.ENull))
            {
                return null;
            }

            if (t.IsInstanceOfType(edn))
            {
                return edn;
            }

            // int? becomes int here, so the type equality tests below also match nullable targets.
            t = Nullable.GetUnderlyingType(t) ?? t;
            switch (edn)
            {
                case Edn.EInteger i:
                    if (t == typeof(DateTime)) return EpochTime.ToUtcDateTime(i.Item);
                    if (t == typeof(BigInteger)) return new BigInteger(i.Item);
                    return ToNumber(i.Item, t, edn);
                case Edn.EFloat f:
                    return ToNumber(f.Item, t, edn);
                case Edn.EDecimal d:
                    return ToNumber(d.Item, t, edn);
                case Edn.EBigInt b:
                    if (t == typeof(BigInteger)) return b.Item;
                    // The explicit BigInteger-to-long conversion throws OverflowException when the
                    // value does not fit in a long.
                    return ToNumber((long) b.Item, t, edn);
                case Edn.EString s when t == typeof(string):
                    return s.Item;
                case Edn.EString s when t == typeof(Guid):
                    // Guid.Parse throws FormatException on text that is not a GUID.
                    return Guid.Parse(s.Item);
                case Edn.EBool b when t == typeof(bool):
                    return b.Item;
                case Edn.EUuid u when t == typeof(Guid):
                    return u.Item;
                case Edn.EUuid u when t == typeof(string):
                    return u.Item.ToString();
                case Edn.EInstant inst when t == typeof(DateTime):
                    return inst.Item;
                case Edn.EKeyword k when t.IsEnum:
                    return KeywordToEnum(k.Item, t);
                case Edn.EKeyword k when t == typeof(string):
                    // :card/suit gives "card/suit" and :suit gives "suit".
                    return k.Item.Ns == null ? k.Item.Name : k.Item.Ns + "/" + k.Item.Name;
                case Edn.ESet set when t.IsGenericType && t.GetGenericTypeDefinition() == typeof(HashSet<>):
                    return MappingSet(t.GetGenericArguments(), set);
                case Edn.ESet set when t.IsArray:
                    return MappingVector(t.GetElementType(), set.Item);
                case Edn.EVector v when t.IsArray:
                    return MappingVector(t.GetElementType(), v.Item);
                case Edn.EVector v when TypeExtension.IsValueTupleType(t, false):
                    return MappingTuple(v, t);
                case Edn.EMap m when t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>):
                    var args = t.GetGenericArguments();
                    // Keys and values are converted recursively. If two EDN keys convert to the
                    // same key, the last value written is the one kept.
                    var dict = (IDictionary) Activator.CreateInstance(t);
                    foreach (var kv in m.Item)
                    {
                        dict[ExtractValueFromEdn(kv.Key, args[0])] = ExtractValueFromEdn(kv.Value, args[1]);
                    }
                    return dict;
                // Any other class or struct is handed to MappingMap; interfaces, arrays, enums,
                // primitives and strings fall through to the error.
                case Edn.EMap m when !t.IsPrimitive && !t.IsEnum && !t.IsArray && !t.IsInterface && t != typeof(string):
                    return MappingMap(m, t);
            }

            throw new ParseErrorException(null, t, edn.ToString(), $"can not parse {edn.GetType().Name} to {t}");
        }

        private static object ToNumber(object value, Type t, Edn edn)
        {
            // bool and char are excluded although they are primitive. Convert.ChangeType with the
            // invariant culture throws OverflowException when a value is out of range. A float
            // sent to an integer type is rounded to nearest with ties to even, so 2.5 gives 2.
            if (t.IsPrimitive && t != typeof(bool) && t != typeof(char) || t == typeof(decimal))
            {
                return Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
            }

            throw new ParseErrorException(null, t, edn.ToString(), $"can not parse number to {t}");
        }

        /// <summary>
        /// A keyword that names no member is logged and gives null, as in the JSON parser.
        /// </summary>
        private object KeywordToEnum(Keyword kw, Type t)
        {
            // Built the same way as the string case, so bind names can carry a namespace.
            var name = kw.Ns == null ? kw.Name : kw.Ns + "/" + kw.Name;
            foreach (var (updater, info) in _bindInfoCache.GetBindInfos(t, true,
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
            {
                if (info.GetBindName() == name)
                {
                    // The constant's raw underlying value is boxed back as the enum type t.
                    return Enum.ToObject(t, updater.GetRawConstantValue());
                }
            }

            Logger?.Warning?.Log($"[Parser][Fail] can not found enum field info: {t} - {name}");
            return null;
        }
    }
}
