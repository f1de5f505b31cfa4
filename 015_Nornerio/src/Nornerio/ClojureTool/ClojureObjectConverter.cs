using System;
using System.Collections.Generic;
using System.Globalization;
using clojure.lang;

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

        /// <summary>The items of any seqable value; nil gives none.</summary>
        public static IEnumerable<object> CastEnumerable(this object o)
        {
            for (var s = RT.seq(o); s != null; s = s.next())
                yield return s.first();
        }
    }
}
