/*
 * Defines the private insert-timeline var. It binds the var's root to a TimelineSorter and
 * attaches metadata with its arglist ([timelines {:keys [timeline-id] :as timeline}]) and its
 * source position.
 */
namespace a.perform
{
	public static class core_expr_0
	{
		public static void Run()
		{
			clojure.lang.Var insertTimelineVar = clojure.lang.RT.var("nornerio.perform.core", "insert-timeline");
			// The handlers read this var's root on every call, so binding a new root here changes
			// what they use without rebuilding them.
			insertTimelineVar.bindRoot((object)new TimelineSorter());
			// With :private true, refer and ns-publics leave the var out, while code in this
			// namespace can still call it. The line and column values locate the definition for
			// tools and error messages.
			insertTimelineVar.setMeta((clojure.lang.IPersistentMap)(object)(clojure.lang.APersistentMap)(object)clojure.lang.RT.mapUniqueKeys(new object[12]
			{
				clojure.lang.Keyword.intern((string)null, "private"),
				Magic.Constants.True,
				clojure.lang.Keyword.intern((string)null, "arglists"),
				clojure.lang.PersistentList.create((System.Collections.IList)(object)new object[1]
				{
					(clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[2]
					{
						clojure.lang.Symbol.intern((string)null, "timelines"),
						(clojure.lang.APersistentMap)(object)clojure.lang.RT.mapUniqueKeys(new object[4]
						{
							clojure.lang.Keyword.intern((string)null, "keys"),
							(clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[1] { clojure.lang.Symbol.intern((string)null, "timeline-id") }),
							clojure.lang.Keyword.intern((string)null, "as"),
							clojure.lang.Symbol.intern((string)null, "timeline")
						})
					})
				}),
				clojure.lang.Keyword.intern((string)null, "source-span"),
				(clojure.lang.APersistentMap)(object)clojure.lang.RT.mapUniqueKeys(new object[8]
				{
					clojure.lang.Keyword.intern((string)null, "start-line"),
					4,
					clojure.lang.Keyword.intern((string)null, "start-column"),
					2,
					clojure.lang.Keyword.intern((string)null, "end-line"),
					9,
					clojure.lang.Keyword.intern((string)null, "end-column"),
					31
				}),
				clojure.lang.Keyword.intern((string)null, "column"),
				2,
				clojure.lang.Keyword.intern((string)null, "line"),
				4,
				clojure.lang.Keyword.intern((string)null, "file"),
				"/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/perform-master/src/nornerio/perform/core.clj"
			}));
		}
	}
}
