/*
 * Binds cards-played-cg to a CardsPlayedGenerator and attaches metadata: arglist [state pos], a
 * doc string and source position. CardsPlayedBinder reads this var's root each time it runs, so
 * rebinding the var changes later moves.
 */
using clojure.lang;
using Magic;

namespace a.big_two.specs {
	public static class generators_expr_10 {
		public static void eval() {
			var v = RT.var("norsavel.big-two.specs.generators", "cards-played-cg");
			v.bindRoot(new CardsPlayedGenerator());
			// Metadata is set after the binding and replaces any earlier metadata on the var.
			v.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "state"), Symbol.intern(null, "pos"))}), Keyword.intern(null, "doc"), "Generates cards to be played by the player at `pos` given a `state`.", Keyword.intern(null, "source-span"), RT.mapUniqueKeys(Keyword.intern(null, "start-line"), 100, Keyword.intern(null, "start-column"), 2, Keyword.intern(null, "end-line"), 108, Keyword.intern(null, "end-column"), 25), Keyword.intern(null, "column"), 2, Keyword.intern(null, "line"), 100, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/big-two-master/src/norsavel/big_two/specs/generators.clj"));
		}
	}
}
