// Replacement for ClojureCLR's clojure.edn: read-string.
using clojure.lang;

namespace clojure.core
{
    public static class Edn
    {
        static object ReadString(object opts, object s) => s == null ? null : EdnReader.readString((string)s, (IPersistentMap)opts);

        // Without options the end of input reads as nil.
        public static void Bind() =>
            RT.var("clojure.edn", "read-string", new Fn
            {
                F1 = s => ReadString(RT.mapUniqueKeys(Keyword.intern(null, "eof"), null), s),
                F2 = ReadString,
            });
    }
}
