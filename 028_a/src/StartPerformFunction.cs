/// <summary>
/// Handler bound to start-perform. It reads the perform's current timelines from the context only
/// when the request's :append? is truthy. It stamps each requested timeline with the request's
/// :perform-id and folds them one by one into that list with insert-timeline. The result always
/// holds exactly one event: start-timeline for the new list's first entry, or perform-stop when
/// that list is empty. A :db-tx writing the new list under [:perform perform-id] is added only when
/// the new list differs from the old one.
/// </summary>
public class StartPerformFunction : clojure.lang.AFunction
{
	internal static clojure.lang.Keyword EventIdKeyword;

	internal static clojure.lang.Keyword PerformIdKeyword;

	internal static clojure.lang.Keyword EventsKeyword;

	internal static clojure.lang.Keyword StartTimelineEventKeyword;

	internal static clojure.lang.Keyword AppendKeyword;

	internal static clojure.lang.Keyword PerformKeyword;

	internal static clojure.lang.Keyword AssocInKeyword;

	internal static clojure.lang.Keyword PerformStopEventKeyword;

	internal static clojure.lang.Keyword PerformIdToTimelinesKeyword;

	internal static clojure.lang.Keyword DbTxKeyword;

	internal static clojure.lang.Keyword TimelineKeyword;

	internal static clojure.lang.Keyword TimelinesKeyword;

	internal static clojure.lang.Var AssocVar;

	internal static clojure.lang.Var ReduceVar;

	internal static clojure.lang.Var InsertTimelineVar;

	internal static clojure.lang.Var SeqVar;

	internal static clojure.lang.Var NotEqualVar;

	internal static clojure.lang.Var MapVar;

	internal static clojure.lang.Var IsSeqVar;

	internal static clojure.lang.Var FirstVar;

	static StartPerformFunction()
	{
		EventIdKeyword = clojure.lang.Keyword.intern((string)null, "event-id");
		PerformIdKeyword = clojure.lang.Keyword.intern((string)null, "perform-id");
		EventsKeyword = clojure.lang.Keyword.intern((string)null, "events");
		StartTimelineEventKeyword = clojure.lang.Keyword.intern("event-id", "start-timeline");
		AppendKeyword = clojure.lang.Keyword.intern((string)null, "append?");
		PerformKeyword = clojure.lang.Keyword.intern((string)null, "perform");
		AssocInKeyword = clojure.lang.Keyword.intern("db", "assoc-in");
		PerformStopEventKeyword = clojure.lang.Keyword.intern("event-id", "perform-stop");
		PerformIdToTimelinesKeyword = clojure.lang.Keyword.intern((string)null, "perform-id->timelines");
		DbTxKeyword = clojure.lang.Keyword.intern((string)null, "db-tx");
		TimelineKeyword = clojure.lang.Keyword.intern((string)null, "timeline");
		TimelinesKeyword = clojure.lang.Keyword.intern((string)null, "timelines");
		AssocVar = clojure.lang.RT.var("clojure.core", "assoc");
		ReduceVar = clojure.lang.RT.var("clojure.core", "reduce");
		InsertTimelineVar = clojure.lang.RT.var("nornerio.perform.core", "insert-timeline");
		SeqVar = clojure.lang.RT.var("clojure.core", "seq");
		NotEqualVar = clojure.lang.RT.var("clojure.core", "not=");
		MapVar = clojure.lang.RT.var("clojure.core", "map");
		IsSeqVar = clojure.lang.RT.var("clojure.core", "seq?");
		FirstVar = clojure.lang.RT.var("clojure.core", "first");
	}

	public StartPerformFunction()
	{
	}

	public override object invoke(object context, object request)
	{
		object contextIsSeq = ((clojure.lang.IFn)IsSeqVar.getRawRoot()).invoke(context);
		// A seq context, such as keyword arguments, is turned into a hash map before the lookup.
		object contextMap = (contextIsSeq is bool ? (bool)contextIsSeq : contextIsSeq != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)SeqVar.getRawRoot()).invoke((clojure.lang.ISeq)context)) : context;
		object performIdToTimelines = clojure.lang.RT.get(contextMap, (object)PerformIdToTimelinesKeyword);
		object requestIsSeq = ((clojure.lang.IFn)IsSeqVar.getRawRoot()).invoke(request);
		object requestMap = (requestIsSeq is bool ? (bool)requestIsSeq : requestIsSeq != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)SeqVar.getRawRoot()).invoke((clojure.lang.ISeq)request)) : request;
		object performId = clojure.lang.RT.get(requestMap, (object)PerformIdKeyword);
		object timelines = clojure.lang.RT.get(requestMap, (object)TimelinesKeyword);
		object append = clojure.lang.RT.get(requestMap, (object)AppendKeyword);
		// Without :append? the old list is nil, so the requested timelines replace whatever the
		// perform had rather than merging with it. The context map is then not invoked at all.
		object oldTimelines = (append is bool ? (bool)append : append != null) ? ((clojure.lang.IFn)performIdToTimelines).invoke(performId) : null;
		PerformIdAssoc assocPerformId = new PerformIdAssoc();
		// The stamping function reads its value from TimelineId, which is given the perform id
		// here.
		assocPerformId.TimelineId = performId;
		// reduce starts from the old list and calls insert-timeline(list, timeline) for each
		// stamped timeline. Each call drops entries with the same :timeline-id and re-sorts by
		// :sort-index. Example: old nil, with timelines at sort-index 2 and then 1, gives a list
		// ordered (1 2). An empty :timelines returns the old list unchanged.
		object newTimelines = ((clojure.lang.IFn)ReduceVar.getRawRoot()).invoke(InsertTimelineVar.getRawRoot(), oldTimelines, ((clojure.lang.IFn)MapVar.getRawRoot()).invoke((object)assocPerformId, timelines));
		// Because the list is sorted, this is the timeline with the lowest :sort-index, or nil
		// when the list is empty or nil.
		object firstTimeline = ((clojure.lang.IFn)FirstVar.getRawRoot()).invoke(newTimelines);
		// The single event is chosen by whether a first timeline exists, so an empty result
		// announces perform-stop for the request's perform id.
		clojure.lang.APersistentMap result = (clojure.lang.APersistentMap)(object)clojure.lang.RT.mapUniqueKeys(new object[2]
		{
			EventsKeyword,
			(clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[1]
			{
				(firstTimeline is bool ? (bool)firstTimeline : firstTimeline != null) ? (clojure.lang.APersistentMap)(object)clojure.lang.RT.mapUniqueKeys(new object[4]
				{
					EventIdKeyword,
					StartTimelineEventKeyword,
					TimelineKeyword,
					firstTimeline
				}) : (clojure.lang.APersistentMap)(object)clojure.lang.RT.mapUniqueKeys(new object[4]
				{
					EventIdKeyword,
					PerformStopEventKeyword,
					PerformIdKeyword,
					performId
				})
			})
		});
		// not= compares by value. Re-adding identical timelines with append? true therefore writes
		// nothing. With append? off and an empty :timelines both sides are nil, so only the
		// perform-stop event is returned.
		object changed = ((clojure.lang.IFn)NotEqualVar.getRawRoot()).invoke(newTimelines, oldTimelines);
		// assoc adds :db-tx beside :events, so a changed list yields both keys in one map.
		return (changed is bool ? (bool)changed : changed != null) ? ((clojure.lang.IFn)AssocVar.getRawRoot()).invoke((object)result, (object)DbTxKeyword, (object)(clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[1] { (clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[3]
		{
			AssocInKeyword,
			(clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[2] { PerformKeyword, performId }),
			newTimelines
		}) })) : (object)result;
	}

	/// <summary>
	/// Only two arguments are accepted.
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
