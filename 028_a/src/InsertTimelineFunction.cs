/// <summary>
/// Handler bound to register-timeline. It takes a context whose :perform-id-&gt;timelines is called
/// with a perform id, and a request holding :timeline. It inserts that timeline into its perform's
/// list through the insert-timeline var. It returns a :db-tx with one :db/assoc-in that writes the
/// new list under [:perform perform-id]. Nothing is mutated here; applying the transaction is left
/// to the caller.
/// </summary>
public class InsertTimelineFunction : clojure.lang.AFunction
{
	internal static clojure.lang.Keyword PerformIdKeyword;

	internal static clojure.lang.Keyword PerformKeyword;

	internal static clojure.lang.Keyword AssocInKeyword;

	internal static clojure.lang.Keyword PerformIdToTimelinesKeyword;

	internal static clojure.lang.Keyword DbTxKeyword;

	internal static clojure.lang.Keyword TimelineKeyword;

	internal static clojure.lang.Var InsertTimelineVar;

	internal static clojure.lang.Var SeqVar;

	internal static clojure.lang.Var IsSeqVar;

	static InsertTimelineFunction()
	{
		PerformIdKeyword = clojure.lang.Keyword.intern((string)null, "perform-id");
		PerformKeyword = clojure.lang.Keyword.intern((string)null, "perform");
		AssocInKeyword = clojure.lang.Keyword.intern("db", "assoc-in");
		PerformIdToTimelinesKeyword = clojure.lang.Keyword.intern((string)null, "perform-id->timelines");
		DbTxKeyword = clojure.lang.Keyword.intern((string)null, "db-tx");
		TimelineKeyword = clojure.lang.Keyword.intern((string)null, "timeline");
		InsertTimelineVar = clojure.lang.RT.var("nornerio.perform.core", "insert-timeline");
		SeqVar = clojure.lang.RT.var("clojure.core", "seq");
		IsSeqVar = clojure.lang.RT.var("clojure.core", "seq?");
	}

	public InsertTimelineFunction()
	{
	}

	/// <summary>
	/// Typed entry point; invoke delegates here unchanged.
	/// </summary>
	public clojure.lang.APersistentMap invokeTyped(object context, object request)
	{
		object contextIsSeq = ((clojure.lang.IFn)IsSeqVar.getRawRoot()).invoke(context);
		// Map destructuring: a seq argument, such as keyword arguments, is turned into a hash map,
		// and any other value is used as it is.
		object contextMap = (contextIsSeq is bool ? (bool)contextIsSeq : contextIsSeq != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)SeqVar.getRawRoot()).invoke((clojure.lang.ISeq)context)) : context;
		// This value is invoked as a function further down, so it must be callable on a perform
		// id, such as a map. With nil, the cast gives null and that call throws.
		object performIdToTimelines = clojure.lang.RT.get(contextMap, (object)PerformIdToTimelinesKeyword);
		object requestIsSeq = ((clojure.lang.IFn)IsSeqVar.getRawRoot()).invoke(request);
		object requestMap = (requestIsSeq is bool ? (bool)requestIsSeq : requestIsSeq != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)SeqVar.getRawRoot()).invoke((clojure.lang.ISeq)request)) : request;
		object timeline = clojure.lang.RT.get(requestMap, (object)TimelineKeyword);
		// The perform id is read from the timeline itself, not from the request, so a timeline
		// lacking :perform-id looks up nil.
		object performId = ((clojure.lang.IFn)PerformIdKeyword).invoke(timeline);
		// The perform's current list, possibly nil, and the new timeline are passed to
		// insert-timeline. That var's root is read at call time, so it is the TimelineSorter bound
		// by core_expr_0.
		object timelines = ((clojure.lang.IFn)InsertTimelineVar.getRawRoot()).invoke(((clojure.lang.IFn)performIdToTimelines).invoke(performId), timeline);
		// Example: for perform id 7 the result is {:db-tx [[:db/assoc-in [:perform 7]
		// sorted-list]]}.
		return (clojure.lang.APersistentMap)(object)clojure.lang.RT.mapUniqueKeys(new object[2]
		{
			DbTxKeyword,
			(clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[1] { (clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[3]
			{
				AssocInKeyword,
				(clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[2] { PerformKeyword, performId }),
				timelines
			}) })
		});
	}

	public override object invoke(object context, object request)
	{
		return invokeTyped(context, request);
	}

	/// <summary>
	/// Only the two-argument call shape is reported as supported.
	/// </summary>
	public override bool HasArity(int arity)
	{
		if (arity != 2)
		{
			return false;
		}
		return true;
	}
}
