/*
 * Run at namespace load, it interns robot-move-cg and makes one MoveBinder instance its root
 * value. Every caller that does not hold a thread-local binding sees that same instance.
 */
using clojure.lang;

namespace a.big_two.specs
{
    /// <summary>
    /// Defines the var robot-move-cg in the norsavel.big-two.specs.generators namespace, with its
    /// doc and arglists metadata.
    /// </summary>
    public static class generators_expr_12
    {
        public static void eval()
        {
// RT.var finds or creates both the namespace and the var, so no earlier definition is needed.
Var binding = RT.var("norsavel.big-two.specs.generators",
    "robot-move-cg");
binding.bindRoot((object)new MoveBinder());
// The two arglists, no argument and one state, match the optional state in the doc string.
// source-span, line, column and file record where the definition sits in its Clojure source.
binding.setMeta((IPersistentMap) (APersistentMap)
    RT.mapUniqueKeys((object) Keyword.intern((string) null, "arglists"), (object) PersistentList.create((System.Collections.IList) new object[2]
    {
        (object) (APersistentVector) RT.vector(),
        (object) (APersistentVector) RT.vector((object) Symbol.intern((string) null, "state"))
    }), (object) Keyword.intern((string) null, "doc"),
    (object) "Custom generator for a robot-move given an optional `state`.",
    (object) Keyword.intern((string) null, "source-span"),
    (object) (APersistentMap) RT.mapUniqueKeys(
        (object) Keyword.intern((string) null, "start-line"), (object) 121,
        (object) Keyword.intern((string) null, "start-column"), (object) 2,
        (object) Keyword.intern((string) null, "end-line"), (object) 127,
        (object) Keyword.intern((string) null, "end-column"), (object) 32),
    (object) Keyword.intern((string) null, "column"), (object) 2,
    (object) Keyword.intern((string) null, "line"), (object) 121,
    (object) Keyword.intern((string) null, "file"),
    (object) "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/big-two-master/src/norsavel/big_two/specs/generators.clj"));
        }
    }
}
