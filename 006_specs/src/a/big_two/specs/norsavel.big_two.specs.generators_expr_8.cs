/*
 * Binds move-cnt-cg to a generator itself, not a function: choose with bounds 1 and 50, both
 * inclusive, so each draw is an integer from 1 to 50. MoveCountBinder passes this value straight
 * to bind.
 */
using clojure.lang;
using Magic;

namespace a.big_two.specs {
	public static class generators_expr_8 {
		public static void eval() {
			var v = RT.var("norsavel.big-two.specs.generators", "move-cnt-cg");
			v.bindRoot(((IFn)RT.var("clojure.spec.gen.alpha", "choose").getRawRoot()).invoke(1L, 50L));
			v.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "doc"), "Generates a move count. ", Keyword.intern(null, "source-span"), RT.mapUniqueKeys(Keyword.intern(null, "start-line"), 82, Keyword.intern(null, "start-column"), 2, Keyword.intern(null, "end-line"), 84, Keyword.intern(null, "end-column"), 21), Keyword.intern(null, "column"), 2, Keyword.intern(null, "line"), 82, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/big-two-master/src/norsavel/big_two/specs/generators.clj"));
		}
	}
}
