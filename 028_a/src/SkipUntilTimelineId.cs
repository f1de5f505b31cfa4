/// <summary>
/// Predicate that is true while a timeline's :timeline-id differs from TimelineId.
/// PerformEventBuilder hands it to drop-while, so the scan stops at the timeline whose id matches.
/// Its logic is the same as ExcludeTimelineById's; only the caller's use differs.
/// </summary>
public class SkipUntilTimelineId : clojure.lang.AFunction, Magic.Function<bool, object>
{
	internal static clojure.lang.Keyword TimelineIdKeyword;

	internal static clojure.lang.Var NotEqualVar;

	internal object TimelineId;

	static SkipUntilTimelineId()
	{
		TimelineIdKeyword = clojure.lang.Keyword.intern((string)null, "timeline-id");
		NotEqualVar = clojure.lang.RT.var("clojure.core", "not=");
	}

	public SkipUntilTimelineId()
	{
	}

	public bool invokeTyped(object timeline)
	{
		object notEqual = ((clojure.lang.IFn)NotEqualVar.getRawRoot()).invoke(TimelineId, ((clojure.lang.IFn)TimelineIdKeyword).invoke(timeline));
		// nil and false count as false; any other result counts as true.
		return notEqual is bool ? (bool)notEqual : notEqual != null;
	}

	public override object invoke(object timeline)
	{
		return invokeTyped(timeline) ? (object)Magic.Constants.True : (object)Magic.Constants.False;
	}

	public override bool HasArity(int arity)
	{
		if (arity != 1)
		{
			return false;
		}
		return true;
	}
}
