/*
 * Looks up the :query-state function in an app map and returns what it yields for the given URI;
 * in a map from StreamAppFactory that function is an AgentStateQuery.
 */
using clojure.lang;

public class QueryStateFunction : clojure.lang.AFunction
{
    static QueryStateFunction()
    {
        QueryStateKeyword = clojure.lang.Keyword.intern(null, "query-state");
        SeqVar = ((clojure.lang.Var) (RT.var("clojure.core", "seq")));
        IsSeqVar = ((clojure.lang.Var) (RT.var("clojure.core", "seq?")));
    }
    public QueryStateFunction()
    {
    }

    public override object invoke(object app, object uri)
    {
        object appSeq = app;
        object isAppSeq = ((clojure.lang.IFn)IsSeqVar.getRawRoot()).invoke(appSeq);
        // A seq of alternating keys and values becomes a hash map; anything else, including a map,
        // is used as passed.
        object appMap = (isAppSeq is bool ? (bool)isAppSeq : isAppSeq != null) ? PersistentHashMap.create((ISeq)((clojure.lang.IFn)SeqVar.getRawRoot()).invoke((ISeq)appSeq)) : appSeq;
        var query_state = RT.get(appMap, QueryStateKeyword);
        return ((clojure.lang.IFn)query_state).invoke(uri);
    }

    public override bool HasArity(int @as)
    {
        if (@as != 2)
            return false;
        return true;
    }

    internal static Keyword QueryStateKeyword;
    internal static Var SeqVar;
    internal static Var IsSeqVar;
}
