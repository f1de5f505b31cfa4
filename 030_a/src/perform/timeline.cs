/// <summary>
/// Pulls the :timelines entry out of a dependency map and returns it wrapped in a one-element
/// vector. It is passed alongside GetTimelinesFn to the cache wrapper for the
/// :timeline-id-&gt;timeline entry of the system map built by timeline_expr_2.eval, which must run
/// before that map is used. Deps may arrive as a map or as a seq of alternating keys and values.
/// </summary>
public class TimelinesSelector : clojure.lang.AFunction
{
	internal static clojure.lang.Keyword TimelinesKey;

	internal static clojure.lang.Var SeqFn;

	internal static clojure.lang.Var SeqPredicate;

	/// <summary>
	/// Interns the keyword and resolves the seq and seq? vars once, so each call only dereferences
	/// their roots.
	/// </summary>
	static TimelinesSelector()
	{
		TimelinesSelector.TimelinesKey = clojure.lang.Keyword.intern(null, "timelines");
		TimelinesSelector.SeqFn = clojure.lang.RT.var("clojure.core", "seq");
		TimelinesSelector.SeqPredicate = clojure.lang.RT.var("clojure.core", "seq?");
	}

	public TimelinesSelector()
	{
	}

	public clojure.lang.APersistentVector invokeTyped(object deps)
	{
		// Checks whether deps is a seq, for example a keyword-argument list, rather than a map.
		object isSeq = ((clojure.lang.IFn)TimelinesSelector.SeqPredicate.getRawRoot()).invoke(deps);
		// Follows Clojure truthiness, where only nil and false are falsey, and turns a seq into a
		// hash map. Example: the seq (:timelines t) becomes {:timelines t}.
		object depsMap = ((isSeq is bool) ? (bool)isSeq : isSeq != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)TimelinesSelector.SeqFn.getRawRoot()).invoke((clojure.lang.ISeq)deps)) : deps;
		object timelines = clojure.lang.RT.get(depsMap, TimelinesSelector.TimelinesKey);
		// A missing key yields [nil]. {:timelines t} yields [t].
		return (clojure.lang.APersistentVector)clojure.lang.RT.vector(new object[] { timelines });
	}

	public override object invoke(object deps)
	{
		return this.invokeTyped(deps);
	}

	/// <summary>
	/// Only the one-argument call is supported.
	/// </summary>
	public override bool HasArity(int arity)
	{
		if (arity != 1)
		{
			return false;
		}
		return true;
	}
}
namespace a.perform
{
	public static class timeline_expr_2
	{
		public static void eval()
		{
			clojure.lang.Var var = clojure.lang.RT.var("nornerio.perform.timeline", "system-map");
			// Binds the system map with two lazily computed, cached entries, each wrapped in the
			// fun, trace (nil tracer) and cache wrappers.
			var.bindRoot(((clojure.lang.IFn)clojure.lang.RT.var("robertluo.fun-map", "fun-map").getRawRoot()).invoke((clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(new object[] { clojure.lang.Keyword.intern(null, "timelines"), ((clojure.lang.IFn)clojure.lang.RT.var("robertluo.fun-map.wrapper", "cache-wrapper").getRawRoot()).invoke(((clojure.lang.IFn)clojure.lang.RT.var("robertluo.fun-map.wrapper", "trace-wrapper").getRawRoot()).invoke(((clojure.lang.IFn)clojure.lang.RT.var("robertluo.fun-map.wrapper", "fun-wrapper").getRawRoot()).invoke(new TimelineFromDbFn()), null), new DbKvVectorFn()), clojure.lang.Keyword.intern(null, "timeline-id->timeline"), ((clojure.lang.IFn)clojure.lang.RT.var("robertluo.fun-map.wrapper", "cache-wrapper").getRawRoot()).invoke(((clojure.lang.IFn)clojure.lang.RT.var("robertluo.fun-map.wrapper", "trace-wrapper").getRawRoot()).invoke(((clojure.lang.IFn)clojure.lang.RT.var("robertluo.fun-map.wrapper", "fun-wrapper").getRawRoot()).invoke(new GetTimelinesFn()), null), new TimelinesSelector()) })));
			// Attaches source-position metadata to the var.
			var.setMeta((clojure.lang.IPersistentMap)clojure.lang.RT.mapUniqueKeys(new object[] { clojure.lang.Keyword.intern(null, "source-span"), clojure.lang.RT.mapUniqueKeys(new object[] { clojure.lang.Keyword.intern(null, "start-line"), 40, clojure.lang.Keyword.intern(null, "start-column"), 2, clojure.lang.Keyword.intern(null, "end-line"), 43, clojure.lang.Keyword.intern(null, "end-column"), 73 }), clojure.lang.Keyword.intern(null, "column"), 2, clojure.lang.Keyword.intern(null, "line"), 40, clojure.lang.Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/perform-master/src/nornerio/perform/timeline.clj" }));
		}
	}
}
