using System;
using System.Collections.Generic;
using System.Globalization;
using clojure.lang;
using UnityEngine;

namespace Nornerio.ClojureTool
{
    /// <summary>
    /// Reads Clojure values as C# ones. A nil value gives the default; a value of another type
    /// throws, as a cast does.
    /// </summary>
    public static class ClojureObjectConverter
    {
        /// <summary>The value under key in a map, record or vector; nil when the source is nil.</summary>
        public static object Get(this object source, object key) => RT.get(source, key);

        /// <summary>Clojure truthiness: only nil and false are false; nil gives def.</summary>
        public static bool CastBool(this object o, bool def = false) => o == null ? def : RT.booleanCast(o);

        public static int CastInt(this object o, int def = 0) => o == null ? def : RT.intCast(o);

        public static long CastLong(this object o, long def = 0L) => o == null ? def : RT.longCast(o);

        public static float CastFloat(this object o, float def = 0f) => o == null ? def : RT.floatCast(o);

        /// <summary>A string as it is; a keyword or other value as its printed name.</summary>
        public static string CastString(this object o, string def = null) => o switch
        {
            null => def,
            string s => s,
            IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            _ => o.ToString(),
        };

        public static Keyword CastKeyword(this object o, Keyword def = null) => o == null ? def : (Keyword)o;

        public static IPersistentMap CastMap(this object o, IPersistentMap def = null) => o == null ? def : (IPersistentMap)o;

        public static IPersistentVector CastVector(this object o, IPersistentVector def = null) => o == null ? def : (IPersistentVector)o;

        public static IFn CastFn(this object o) => (IFn)o;

        /// <summary>A vector [x y] as a Vector2; nil gives def.</summary>
        public static Vector2 CastVector2(this object o, Vector2 def = default) =>
            o == null ? def : new Vector2(RT.nth(o, 0).CastFloat(), RT.nth(o, 1).CastFloat());

        /// <summary>A vector [x y z] as a Vector3 (z is 0 when left out); nil gives def.</summary>
        public static Vector3 CastVector3(this object o, Vector3 def = default) =>
            o == null ? def : new Vector3(RT.nth(o, 0).CastFloat(), RT.nth(o, 1).CastFloat(), RT.nth(o, 2, null).CastFloat());

        /// <summary>The items of a set or other seqable value, each cast by cast; nil gives null.</summary>
        public static HashSet<T> CastHashSet<T>(this object o, Func<object, T> cast)
        {
            if (o == null) return null;
            var set = new HashSet<T>();
            foreach (var item in o.CastEnumerable()) set.Add(cast(item));
            return set;
        }

        /// <summary>An HTML colour (#RGB, #RRGGBB, #RRGGBBAA or a colour name); nil or text of no colour gives def.</summary>
        public static Color ToColor(this string html, Color def) =>
            html != null && ColorUtility.TryParseHtmlString(html, out var c) ? c : def;

        /// <summary>The items of any seqable value; nil gives none.</summary>
        public static IEnumerable<object> CastEnumerable(this object o)
        {
            for (var s = RT.seq(o); s != null; s = s.next())
                yield return s.first();
        }
    }
}
