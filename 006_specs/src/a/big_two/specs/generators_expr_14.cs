/*
 * Run at namespace load, it defines start-card as the card returned by calling card with "d3". The
 * card is computed once and kept as the var's root.
 */
using clojure.lang;

namespace a.big_two.specs
{
    public static class generators_expr_14
    {
        public static void eval()
        {
Var binding = RT.var("norsavel.big-two.specs.generators",
    "start-card");
// SetupMapBuilder reads this root on every call, so this must run before any setup is generated.
// Rebinding start-card later changes the start card of later setups.
binding.bindRoot(((IFn) RT.var("norsavel.poker-utils.card", "card").getRawRoot()).invoke((object) "d3"
    ));
binding.setMeta((IPersistentMap) (APersistentMap)
    RT.mapUniqueKeys((object) Keyword.intern((string) null, "source-span"),
        (object) (APersistentMap) RT.mapUniqueKeys(
            (object) Keyword.intern((string) null, "start-line"), (object) 139,
            (object) Keyword.intern((string) null, "start-column"), (object) 2,
            (object) Keyword.intern((string) null, "end-line"), (object) 139,
            (object) Keyword.intern((string) null, "end-column"), (object) 34),
        (object) Keyword.intern((string) null, "column"), (object) 2,
        (object) Keyword.intern((string) null, "line"), (object) 139,
        (object) Keyword.intern((string) null, "file"),
        (object) "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/big-two-master/src/norsavel/big_two/specs/generators.clj"));
        }
    }
}
