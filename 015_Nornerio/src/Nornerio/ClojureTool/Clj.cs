using System;
using clojure.lang;

namespace Nornerio.ClojureTool
{
    /// <summary>
    /// Builds and reads Clojure values from C#: keywords, maps, vectors, fns, vars, EDN text.
    /// </summary>
    public static class Clj
    {
        static readonly IFn ReadString = RT.var("clojure.edn", "read-string");
        static readonly IFn PrStr = RT.var("clojure.core", "pr-str");

        public static Keyword Keyword(string name) => clojure.lang.Keyword.intern(null, name);

        public static Keyword Keyword(string ns, string name) => clojure.lang.Keyword.intern(ns, name);

        /// <summary>A map of the alternating keys and values given.</summary>
        public static IPersistentMap Map(params object[] keyValues) => RT.map(keyValues);

        public static IPersistentVector Vector(params object[] items) => RT.vector(items);

        public static IFn Fn(Func<object, object, object> f) => new clojure.core.Fn { F2 = f };

        public static IFn Var(string ns, string name) => RT.var(ns, name);

        /// <summary>Reads one EDN value from the text.</summary>
        public static object Read(string edn) => ReadString.invoke(edn);

        /// <summary>The value printed as Clojure's pr-str prints it, readable by Read.</summary>
        public static string PrnStr(object value) => (string)PrStr.invoke(value);

        /// <summary>Clojure's value equality (=).</summary>
        public static bool Equiv(object a, object b) => Util.equiv(a, b);
    }
}
