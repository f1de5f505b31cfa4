// Replacement for ClojureCLR's clojure.datafy: datafy.
using clojure.lang;

namespace clojure.core
{
    public static class Datafy
    {
        static readonly Keyword ObjKey = Keyword.intern("clojure.datafy", "obj"), ClassKey = Keyword.intern("clojure.datafy", "class");

        // The data of x by clojure.core.protocols/datafy (a Datafiable's datafy, anything else is its
        // own data). Data that differs from x and takes metadata gets ::obj, x itself, and ::class,
        // the name of x's class as a symbol.
        static object DatafyOf(object x)
        {
            object v = x is clojure.core.protocols.Datafiable d ? d.datafy() : x;
            if (ReferenceEquals(v, x) || !(v is IObj o)) return v;
            IPersistentMap meta = o.meta() ?? PersistentArrayMap.EMPTY;
            return o.withMeta((IPersistentMap)meta.assoc(ObjKey, x).assoc(ClassKey, Symbol.intern(null, x.GetType().FullName)));
        }

        public static void Bind() => RT.var("clojure.datafy", "datafy", new Fn { F1 = DatafyOf });
    }
}
