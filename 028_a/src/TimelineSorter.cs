/// <summary>
/// Inserts or replaces one timeline in a list. Every entry with the same :timeline-id is filtered
/// out, the new timeline is consed on, and the whole is sorted by :sort-index. A nil list yields a
/// one-element sequence. The register-timeline and start-perform handlers both reach it through the
/// insert-timeline var.
/// </summary>
public class TimelineSorter : clojure.lang.AFunction
{
	internal static clojure.lang.Keyword TimelineIdKeyword;

	internal static clojure.lang.Keyword SortIndexKeyword;

	internal static clojure.lang.Var SortByVar;

	internal static clojure.lang.Var SeqVar;

	internal static clojure.lang.Var NotEqualVar;

	internal static clojure.lang.Var FilterVar;

	internal static clojure.lang.Var IsSeqVar;

	internal static clojure.lang.Var ConsVar;

	static TimelineSorter()
	{
		TimelineIdKeyword = clojure.lang.Keyword.intern((string)null, "timeline-id");
		SortIndexKeyword = clojure.lang.Keyword.intern((string)null, "sort-index");
		SortByVar = clojure.lang.RT.var("clojure.core", "sort-by");
		SeqVar = clojure.lang.RT.var("clojure.core", "seq");
		NotEqualVar = clojure.lang.RT.var("clojure.core", "not=");
		FilterVar = clojure.lang.RT.var("clojure.core", "filter");
		IsSeqVar = clojure.lang.RT.var("clojure.core", "seq?");
		ConsVar = clojure.lang.RT.var("clojure.core", "cons");
	}

	public TimelineSorter()
	{
	}

	public override object invoke(object timelines, object timelineArg)
	{
		object isSeq = ((clojure.lang.IFn)IsSeqVar.getRawRoot()).invoke(timelineArg);
		// The map form is what gets stored, so a seq argument ends up in the list as a hash map.
		object timeline = (isSeq is bool ? (bool)isSeq : isSeq != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)SeqVar.getRawRoot()).invoke((clojure.lang.ISeq)timelineArg)) : timelineArg;
		object timelineId = clojure.lang.RT.get(timeline, (object)TimelineIdKeyword);
		ExcludeTimelineById excludeTimeline = new ExcludeTimelineById();
		excludeTimeline.TimelineId = timelineId;
		// Example: [{:timeline-id :a :sort-index 1} {:timeline-id :b :sort-index 3}] plus
		// {:timeline-id :a :sort-index 5} drops the old :a, giving (:b at 3, :a at 5). sort-by is
		// stable and uses compare, so an entry without :sort-index sorts by nil, which comes
		// first.
		return ((clojure.lang.IFn)SortByVar.getRawRoot()).invoke((object)SortIndexKeyword, ((clojure.lang.IFn)ConsVar.getRawRoot()).invoke(timeline, ((clojure.lang.IFn)FilterVar.getRawRoot()).invoke((object)excludeTimeline, timelines)));
	}

	public override bool HasArity(int arity)
	{
		if (arity != 2)
		{
			return false;
		}
		return true;
	}
}
