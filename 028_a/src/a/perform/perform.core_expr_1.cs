/*
 * Binds the public register-timeline var to an InsertTimelineFunction and records its metadata.
 * The arglist has two destructured maps, one keyed by perform-id->timelines and one by timeline,
 * followed by the source position.
 */
namespace a.perform
{
	public static class core_expr_1
	{
		public static void Run()
		{
			clojure.lang.Var registerTimelineVar = clojure.lang.RT.var("nornerio.perform.core", "register-timeline");
			// A new function object is created each time this runs. Re-running replaces the var's
			// root, and later calls through the var see the replacement.
			registerTimelineVar.bindRoot((object)new InsertTimelineFunction());
			// The dash and greater-than in the first symbol are written as unicode escapes, so the
			// symbol reads perform-id->timelines. That matches the keyword InsertTimelineFunction
			// looks up. There is no :private key, so refer includes this var.
			registerTimelineVar.setMeta((clojure.lang.IPersistentMap)(object)(clojure.lang.APersistentMap)(object)clojure.lang.RT.mapUniqueKeys(new object[10]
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
							(clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[1] { clojure.lang.Symbol.intern((string)null, "timeline") })
						})
					})
				}),
				clojure.lang.Keyword.intern((string)null, "source-span"),
				(clojure.lang.APersistentMap)(object)clojure.lang.RT.mapUniqueKeys(new object[8]
				{
					clojure.lang.Keyword.intern((string)null, "start-line"),
					11,
					clojure.lang.Keyword.intern((string)null, "start-column"),
					2,
					clojure.lang.Keyword.intern((string)null, "end-line"),
					16,
					clojure.lang.Keyword.intern((string)null, "end-column"),
					68
				}),
				clojure.lang.Keyword.intern((string)null, "column"),
				2,
				clojure.lang.Keyword.intern((string)null, "line"),
				11,
				clojure.lang.Keyword.intern((string)null, "file"),
				"/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/perform-master/src/nornerio/perform/core.clj"
			}));
		}
	}
}
