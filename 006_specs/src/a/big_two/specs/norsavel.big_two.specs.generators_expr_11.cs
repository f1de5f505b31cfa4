/*
 * Binds move-cg to a MoveGenerator, with arglists [] and [state] plus doc and source metadata. The
 * no-argument form reads state-cg only when called, so state-cg must be bound by then, though not
 * when this runs.
 */
using clojure.lang;
using Magic;

namespace a.big_two.specs {
	public static class generators_expr_11 {
		public static void eval() {
			var v = RT.var("norsavel.big-two.specs.generators", "move-cg");
			v.bindRoot(new MoveGenerator());
			v.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(), RT.vector(Symbol.intern(null, "state"))}), Keyword.intern(null, "doc"), "Custom generator for a move given an optional `state`.", Keyword.intern(null, "source-span"), RT.mapUniqueKeys(Keyword.intern(null, "start-line"), 110, Keyword.intern(null, "start-column"), 2, Keyword.intern(null, "end-line"), 117, Keyword.intern(null, "end-column"), 45), Keyword.intern(null, "column"), 2, Keyword.intern(null, "line"), 110, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/big-two-master/src/norsavel/big_two/specs/generators.clj"));
		}
	}
}
