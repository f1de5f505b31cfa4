/*
 * Run at namespace load, it defines setup-cg, the entry point of the setup chain. bind draws a
 * constant and passes it to SetupGenerator, which goes on through DeckSetupGenerator and
 * SetupMapBuilder to a setup map.
 */
using clojure.lang;

namespace a.big_two.specs
{
    public static class generators_expr_15
    {
        public static void eval()
        {
Var binding = RT.var("norsavel.big-two.specs.generators",
    "setup-cg");
// This return comes from clojure.spec.gen.alpha, and its generator always yields true. Every setup
// draw therefore starts from the same value, and setups differ only in the cards and player count
// drawn later.
binding.bindRoot(((IFn) RT.var("clojure.test.check.generators", "bind").getRawRoot())
      .invoke(((IFn) RT.var("clojure.spec.gen.alpha", "return").getRawRoot()).invoke(
          (object) Magic.Constants.True), (object) new SetupGenerator()));
binding.setMeta((IPersistentMap) (APersistentMap)
    RT.mapUniqueKeys((object) Keyword.intern((string) null, "doc"),
        (object) "Generates the setup map. ",
        (object) Keyword.intern((string) null, "source-span"),
        (object) (APersistentMap) RT.mapUniqueKeys(
            (object) Keyword.intern((string) null, "start-line"), (object) 141,
            (object) Keyword.intern((string) null, "start-column"), (object) 2,
            (object) Keyword.intern((string) null, "end-line"), (object) 160,
            (object) Keyword.intern((string) null, "end-column"), (object) 53),
        (object) Keyword.intern((string) null, "column"), (object) 2,
        (object) Keyword.intern((string) null, "line"), (object) 141,
        (object) Keyword.intern((string) null, "file"),
        (object) "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/big-two-master/src/norsavel/big_two/specs/generators.clj"));
        }
    }
}
