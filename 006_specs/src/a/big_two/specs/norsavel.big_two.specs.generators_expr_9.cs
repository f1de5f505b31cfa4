/*
 * Binds state-cg to bind of combis-cg and CombisBinder, which builds the whole state chain as one
 * generator. combis-cg's root is read once, right here, so it must already be bound; later
 * rebinding of combis-cg does not reach state-cg.
 */
using clojure.lang;
using Magic;

namespace a.big_two.specs {
	public static class generators_expr_9 {
		public static void eval() {
			var v = RT.var("norsavel.big-two.specs.generators", "state-cg");
			v.bindRoot(((IFn)RT.var("clojure.test.check.generators", "bind").getRawRoot()).invoke(RT.var("norsavel.big-two.specs.generators", "combis-cg").getRawRoot(), new CombisBinder()));
			v.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "doc"), "Custom generator for a state.", Keyword.intern(null, "source-span"), RT.mapUniqueKeys(Keyword.intern(null, "start-line"), 86, Keyword.intern(null, "start-column"), 2, Keyword.intern(null, "end-line"), 96, Keyword.intern(null, "end-column"), 88), Keyword.intern(null, "column"), 2, Keyword.intern(null, "line"), 86, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/big-two-master/src/norsavel/big_two/specs/generators.clj"));
		}
	}
}
