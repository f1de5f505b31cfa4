/// <summary>
/// Handler bound to stop-perform. It ignores the context and returns a :db-tx that writes nil under
/// [:perform perform-id], taking the id from the request. For id 7 the result is {:db-tx
/// [[:db/assoc-in [:perform 7] nil]]}. Unlike PerformEventBuilder's stop branch, it emits no
/// :events.
/// </summary>
public class StopPerformFunction : clojure.lang.AFunction
{
	internal static clojure.lang.Keyword PerformIdKeyword;

	internal static clojure.lang.Keyword PerformKeyword;

	internal static clojure.lang.Keyword AssocInKeyword;

	internal static clojure.lang.Keyword DbTxKeyword;

	internal static clojure.lang.Var SeqVar;

	internal static clojure.lang.Var IsSeqVar;

	static StopPerformFunction()
	{
		PerformIdKeyword = clojure.lang.Keyword.intern((string)null, "perform-id");
		PerformKeyword = clojure.lang.Keyword.intern((string)null, "perform");
		AssocInKeyword = clojure.lang.Keyword.intern("db", "assoc-in");
		DbTxKeyword = clojure.lang.Keyword.intern((string)null, "db-tx");
		SeqVar = clojure.lang.RT.var("clojure.core", "seq");
		IsSeqVar = clojure.lang.RT.var("clojure.core", "seq?");
	}

	public StopPerformFunction()
	{
	}

	/// <summary>
	/// The context parameter is never read; it exists only to keep the two-argument shape the
	/// handlers share.
	/// </summary>
	public clojure.lang.APersistentMap invokeTyped(object context, object request)
	{
		object requestIsSeq = ((clojure.lang.IFn)IsSeqVar.getRawRoot()).invoke(request);
		// A seq request, such as keyword arguments, becomes a hash map; any other value is used as
		// it is.
		object requestMap = (requestIsSeq is bool ? (bool)requestIsSeq : requestIsSeq != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)SeqVar.getRawRoot()).invoke((clojure.lang.ISeq)request)) : request;
		// A missing :perform-id gives nil, so the write path becomes [:perform nil].
		object performId = clojure.lang.RT.get(requestMap, (object)PerformIdKeyword);
		return (clojure.lang.APersistentMap)(object)clojure.lang.RT.mapUniqueKeys(new object[2] { DbTxKeyword, (clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[1] { (clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[3]
		{
			AssocInKeyword,
			(clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[2] { PerformKeyword, performId }),
			null
		}) }) });
	}

	public override object invoke(object context, object request)
	{
		return invokeTyped(context, request);
	}

	/// <summary>
	/// Reports support only for two arguments.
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
