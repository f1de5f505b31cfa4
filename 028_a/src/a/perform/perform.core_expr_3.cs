/*
 * Binds the stop-perform var to a StopPerformFunction and records its metadata. The arglist names
 * the first argument _ because the context is unused, and destructures perform-id from the
 * request. The metadata ends with the definition's source position.
 */
namespace a.perform
{
	public static class core_expr_3
	{
		public static void Run()
		{
			clojure.lang.Var stopPerformVar = clojure.lang.RT.var("nornerio.perform.core", "stop-perform");
			// Each run installs a new instance as the var's root, replacing any earlier binding.
			stopPerformVar.bindRoot((object)new StopPerformFunction());
			// The metadata lists no :private key, so the var is public to refer.
			stopPerformVar.setMeta((clojure.lang.IPersistentMap)(object)(clojure.lang.APersistentMap)(object)clojure.lang.RT.mapUniqueKeys(new object[10]
			{
				clojure.lang.Keyword.intern((string)null, "arglists"),
				clojure.lang.PersistentList.create((System.Collections.IList)(object)new object[1]
				{
					(clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[2]
					{
						clojure.lang.Symbol.intern((string)null, "_"),
						(clojure.lang.APersistentMap)(object)clojure.lang.RT.mapUniqueKeys(new object[2]
						{
							clojure.lang.Keyword.intern((string)null, "keys"),
							(clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[1] { clojure.lang.Symbol.intern((string)null, "perform-id") })
						})
					})
				}),
				clojure.lang.Keyword.intern((string)null, "source-span"),
				(clojure.lang.APersistentMap)(object)clojure.lang.RT.mapUniqueKeys(new object[8]
				{
					clojure.lang.Keyword.intern((string)null, "start-line"),
					33,
					clojure.lang.Keyword.intern((string)null, "start-column"),
					2,
					clojure.lang.Keyword.intern((string)null, "end-line"),
					35,
					clojure.lang.Keyword.intern((string)null, "end-column"),
					55
				}),
				clojure.lang.Keyword.intern((string)null, "column"),
				2,
				clojure.lang.Keyword.intern((string)null, "line"),
				33,
				clojure.lang.Keyword.intern((string)null, "file"),
				"/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/perform-master/src/nornerio/perform/core.clj"
			}));
		}
	}
}
