/// <summary>
/// One-argument function that returns the given timeline with :perform-id set to the value in
/// TimelineId. StartPerformFunction maps it over the requested timelines, so each one carries the
/// request's perform id.
/// </summary>
public class PerformIdAssoc : clojure.lang.AFunction
{
	internal static clojure.lang.Keyword PerformIdKeyword;

	internal static clojure.lang.Var AssocVar;

	/// <summary>
	/// Holds the perform id to assoc, not a timeline id, and must be set before the function is
	/// invoked.
	/// </summary>
	internal object TimelineId;

	static PerformIdAssoc()
	{
		PerformIdKeyword = clojure.lang.Keyword.intern((string)null, "perform-id");
		AssocVar = clojure.lang.RT.var("clojure.core", "assoc");
	}

	public PerformIdAssoc()
	{
	}

	public override object invoke(object timeline)
	{
		return ((clojure.lang.IFn)AssocVar.getRawRoot()).invoke(timeline, (object)PerformIdKeyword, TimelineId);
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
