/*
 * Binds next-pos-cg to a new n and records arglist [players], a doc string and source position as
 * var metadata. NextPosBinder invokes this var's root with the drawn players each time it runs, so
 * the var must be bound before state-cg is sampled.
 */
using clojure.lang;
using Magic;

namespace a.big_two.specs {
	public static class generators_expr_7 {
		public static void eval() {
			var v = RT.var("norsavel.big-two.specs.generators", "next-pos-cg");
			v.bindRoot(new n());
			v.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "players"))}), Keyword.intern(null, "doc"), "Generates the next pos to act.\n  Takes the `players` and returns a position.", Keyword.intern(null, "source-span"), RT.mapUniqueKeys(Keyword.intern(null, "start-line"), 76, Keyword.intern(null, "start-column"), 2, Keyword.intern(null, "end-line"), 80, Keyword.intern(null, "end-column"), 42), Keyword.intern(null, "column"), 2, Keyword.intern(null, "line"), 76, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/big-two-master/src/norsavel/big_two/specs/generators.clj"));
		}
	}
}
