/*
 * Run at namespace load, it defines state-pos-cg. The generator first draws a state from state-cg
 * and then, through StatePosGenerator and StatePosReturner, draws a position for that state,
 * yielding [state pos].
 */
using clojure.lang;

namespace a.big_two.specs
{
    public static class generators_expr_13
    {
        public static void eval()
        {
Var binding = RT.var("norsavel.big-two.specs.generators",
    "state-pos-cg");
// The root of state-cg is read once, here. Rebinding state-cg afterwards leaves this generator
// unchanged, whereas next-pos-cg is looked up again on every draw inside StatePosGenerator.
binding.bindRoot(((IFn) RT.var("clojure.test.check.generators", "bind").getRawRoot()).invoke(
    RT.var("norsavel.big-two.specs.generators", "state-cg").getRawRoot(),
    (object) new StatePosGenerator()
    ));
binding.setMeta((IPersistentMap) (APersistentMap)
    RT.mapUniqueKeys((object) Keyword.intern((string) null, "doc"),
        (object) "Generates a vector [state pos] where pos in a random position of a player.",
        (object) Keyword.intern((string) null, "source-span"),
        (object) (APersistentMap) RT.mapUniqueKeys(
            (object) Keyword.intern((string) null, "start-line"), (object) 131,
            (object) Keyword.intern((string) null, "start-column"), (object) 2,
            (object) Keyword.intern((string) null, "end-line"), (object) 135,
            (object) Keyword.intern((string) null, "end-column"), (object) 18),
        (object) Keyword.intern((string) null, "column"), (object) 2,
        (object) Keyword.intern((string) null, "line"), (object) 131,
        (object) Keyword.intern((string) null, "file"),
        (object) "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/big-two-master/src/norsavel/big_two/specs/generators.clj"));
        }
    }
}
