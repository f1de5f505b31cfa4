/// <summary>
/// Given a context with :perform-id-&gt;timelines and a request with :timeline, finds the timeline
/// that follows the given one in its perform's list. If such a timeline exists, the result is an
/// :events vector holding one :event-id/start-timeline event for it. If none follows, the result
/// clears the perform through :db/assoc-in [:perform id] nil and emits :event-id/perform-stop. A
/// timeline without a truthy :perform-id yields nil.
/// </summary>
public class PerformEventBuilder : clojure.lang.AFunction
{
	internal static clojure.lang.Keyword EventIdKeyword;

	internal static clojure.lang.Keyword PerformIdKeyword;

	internal static clojure.lang.Keyword EventsKeyword;

	internal static clojure.lang.Keyword StartTimelineEventKeyword;

	internal static clojure.lang.Keyword PerformKeyword;

	internal static clojure.lang.Keyword AssocInKeyword;

	internal static clojure.lang.Keyword TimelineIdKeyword;

	internal static clojure.lang.Keyword PerformStopEventKeyword;

	internal static clojure.lang.Keyword PerformIdToTimelinesKeyword;

	internal static clojure.lang.Keyword DbTxKeyword;

	internal static clojure.lang.Keyword TimelineKeyword;

	internal static clojure.lang.Var FnextVar;

	internal static clojure.lang.Var SeqVar;

	internal static clojure.lang.Var NotEqualVar;

	internal static clojure.lang.Var IsSeqVar;

	internal static clojure.lang.Var DropWhileVar;

	static PerformEventBuilder()
	{
		EventIdKeyword = clojure.lang.Keyword.intern((string)null, "event-id");
		PerformIdKeyword = clojure.lang.Keyword.intern((string)null, "perform-id");
		EventsKeyword = clojure.lang.Keyword.intern((string)null, "events");
		StartTimelineEventKeyword = clojure.lang.Keyword.intern("event-id", "start-timeline");
		PerformKeyword = clojure.lang.Keyword.intern((string)null, "perform");
		AssocInKeyword = clojure.lang.Keyword.intern("db", "assoc-in");
		TimelineIdKeyword = clojure.lang.Keyword.intern((string)null, "timeline-id");
		PerformStopEventKeyword = clojure.lang.Keyword.intern("event-id", "perform-stop");
		PerformIdToTimelinesKeyword = clojure.lang.Keyword.intern((string)null, "perform-id->timelines");
		DbTxKeyword = clojure.lang.Keyword.intern((string)null, "db-tx");
		TimelineKeyword = clojure.lang.Keyword.intern((string)null, "timeline");
		FnextVar = clojure.lang.RT.var("clojure.core", "fnext");
		SeqVar = clojure.lang.RT.var("clojure.core", "seq");
		NotEqualVar = clojure.lang.RT.var("clojure.core", "not=");
		IsSeqVar = clojure.lang.RT.var("clojure.core", "seq?");
		DropWhileVar = clojure.lang.RT.var("clojure.core", "drop-while");
	}

	public PerformEventBuilder()
	{
	}

	public override object invoke(object context, object request)
	{
		object contextIsSeq = ((clojure.lang.IFn)IsSeqVar.getRawRoot()).invoke(context);
		// A seq argument is turned into a hash map; a map is used unchanged.
		object contextMap = (contextIsSeq is bool ? (bool)contextIsSeq : contextIsSeq != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)SeqVar.getRawRoot()).invoke((clojure.lang.ISeq)context)) : context;
		object performIdToTimelines = clojure.lang.RT.get(contextMap, (object)PerformIdToTimelinesKeyword);
		object requestIsSeq = ((clojure.lang.IFn)IsSeqVar.getRawRoot()).invoke(request);
		object requestMap = (requestIsSeq is bool ? (bool)requestIsSeq : requestIsSeq != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)SeqVar.getRawRoot()).invoke((clojure.lang.ISeq)request)) : request;
		object timeline = clojure.lang.RT.get(requestMap, (object)TimelineKeyword);
		// Calling the keyword returns nil when the timeline is nil or lacks the key.
		object performIdValue = ((clojure.lang.IFn)PerformIdKeyword).invoke(timeline);
		clojure.lang.APersistentMap result;
		// A nil or false perform id makes the whole result nil: no events and no transaction.
		if (!(performIdValue is bool ? (bool)performIdValue : performIdValue != null))
		{
			result = null;
		}
		else
		{
			object performId = performIdValue;
			object timelineId = ((clojure.lang.IFn)TimelineIdKeyword).invoke(timeline);
			// A fresh predicate is created per call and given the id before use, because the id
			// lives in an instance field rather than being passed to the predicate.
			SkipUntilTimelineId skipUntilTimeline = new SkipUntilTimelineId();
			skipUntilTimeline.TimelineId = timelineId;
			// drop-while skips entries until the first whose :timeline-id equals the current one,
			// and fnext then takes the element after it. Example: list [A B C] with current B
			// leaves (B C), so fnext gives C. For current C it gives nil. If the id is absent from
			// the list, drop-while leaves nothing, so the result is also nil.
			object nextTimeline = ((clojure.lang.IFn)FnextVar.getRawRoot()).invoke(((clojure.lang.IFn)DropWhileVar.getRawRoot()).invoke((object)skipUntilTimeline, ((clojure.lang.IFn)performIdToTimelines).invoke(performId)));
			// A nil next timeline selects the stop branch. That branch puts both :db-tx and
			// :events in one map, so the caller must act on both to clear the perform and announce
			// the stop.
			result = (nextTimeline is bool ? (bool)nextTimeline : nextTimeline != null) ? (clojure.lang.APersistentMap)(object)clojure.lang.RT.mapUniqueKeys(new object[2]
			{
				EventsKeyword,
				(clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[1] { (clojure.lang.APersistentMap)(object)clojure.lang.RT.mapUniqueKeys(new object[4]
				{
					EventIdKeyword,
					StartTimelineEventKeyword,
					TimelineKeyword,
					nextTimeline
				}) })
			}) : (clojure.lang.APersistentMap)(object)clojure.lang.RT.mapUniqueKeys(new object[4]
			{
				DbTxKeyword,
				(clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[1] { (clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[3]
				{
					AssocInKeyword,
					(clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[2] { PerformKeyword, performId }),
					null
				}) }),
				EventsKeyword,
				(clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[1] { (clojure.lang.APersistentMap)(object)clojure.lang.RT.mapUniqueKeys(new object[4]
				{
					EventIdKeyword,
					PerformStopEventKeyword,
					PerformIdKeyword,
					performId
				}) })
			});
		}
		return result;
	}

	/// <summary>
	/// Accepts only the two-argument call shape.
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
