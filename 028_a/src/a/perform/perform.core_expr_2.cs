/*
 * Binds the start-perform var to a StartPerformFunction and attaches its metadata. The arglist is
 * a context map keyed by perform-id->timelines and a request map keyed by perform-id, timelines
 * and append?, followed by the source position.
 */
namespace a.perform
{
	public static class core_expr_2
	{
		public static void Run()
		{
			clojure.lang.Var startPerformVar = clojure.lang.RT.var("nornerio.perform.core", "start-perform");
			// The handler reads the insert-timeline root on every call. If this runs first, the
			// handler works as long as core_expr_0 has bound that root before start-perform is
			// first called.
			startPerformVar.bindRoot((object)new StartPerformFunction());
			// There is no :private entry, unlike insert-timeline's metadata, so this var is public
			// and refer brings it into other namespaces. The arglist here only documents the
			// handler's two-map shape; it does not check calls.
			startPerformVar.setMeta((clojure.lang.IPersistentMap)(object)(clojure.lang.APersistentMap)(object)clojure.lang.RT.mapUniqueKeys(new object[10]
			{
				clojure.lang.Keyword.intern((string)null, "arglists"),
				clojure.lang.PersistentList.create((System.Collections.IList)(object)new object[1]
				{
					(clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[2]
					{
						(clojure.lang.APersistentMap)(object)clojure.lang.RT.mapUniqueKeys(new object[2]
						{
							clojure.lang.Keyword.intern((string)null, "keys"),
							(clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[1] { clojure.lang.Symbol.intern((string)null, "perform-id\u002D\u003Etimelines") })
						}),
						(clojure.lang.APersistentMap)(object)clojure.lang.RT.mapUniqueKeys(new object[2]
						{
							clojure.lang.Keyword.intern((string)null, "keys"),
							(clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[3]
							{
								clojure.lang.Symbol.intern((string)null, "perform-id"),
								clojure.lang.Symbol.intern((string)null, "timelines"),
								clojure.lang.Symbol.intern((string)null, "append?")
							})
						})
					})
				}),
				clojure.lang.Keyword.intern((string)null, "source-span"),
				(clojure.lang.APersistentMap)(object)clojure.lang.RT.mapUniqueKeys(new object[8]
				{
					clojure.lang.Keyword.intern((string)null, "start-line"),
					18,
					clojure.lang.Keyword.intern((string)null, "start-column"),
					2,
					clojure.lang.Keyword.intern((string)null, "end-line"),
					31,
					clojure.lang.Keyword.intern((string)null, "end-column"),
					77
				}),
				clojure.lang.Keyword.intern((string)null, "column"),
				2,
				clojure.lang.Keyword.intern((string)null, "line"),
				18,
				clojure.lang.Keyword.intern((string)null, "file"),
				"/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/perform-master/src/nornerio/perform/core.clj"
			}));
		}
	}
}
