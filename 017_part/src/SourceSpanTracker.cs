/// <summary>
/// Builds a request's :query-params from an effect. For each key listed in the options'
/// :url-query-args, it looks up that key in the effect and collects the key/value pairs into a
/// fresh map. Options may be a map or a key/value sequence.
/// </summary>
public class SourceSpanTracker : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword StartLineKeyword;
    internal static clojure.lang.Keyword SourceSpanKeyword;
    internal static clojure.lang.Keyword EndColumnKeyword;
    internal static clojure.lang.Keyword ColumnKeyword;
    internal static clojure.lang.Keyword UrlQueryArgsKeyword;
    internal static clojure.lang.Keyword LineKeyword;
    internal static clojure.lang.Keyword QueryParamsKeyword;
    internal static clojure.lang.Keyword EndLineKeyword;
    internal static clojure.lang.Keyword StartColumnKeyword;
    internal static clojure.lang.Var IntoVar;
    internal static clojure.lang.Var AssocVar;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var MapVar;
    internal static clojure.lang.Var IsSeqVar;
    static SourceSpanTracker()
    {
        StartLineKeyword = clojure.lang.Keyword.intern(null, "start-line");
        SourceSpanKeyword = clojure.lang.Keyword.intern(null, "source-span");
        EndColumnKeyword = clojure.lang.Keyword.intern(null, "end-column");
        ColumnKeyword = clojure.lang.Keyword.intern(null, "column");
        UrlQueryArgsKeyword = clojure.lang.Keyword.intern(null, "url-query-args");
        LineKeyword = clojure.lang.Keyword.intern(null, "line");
        QueryParamsKeyword = clojure.lang.Keyword.intern(null, "query-params");
        EndLineKeyword = clojure.lang.Keyword.intern(null, "end-line");
        StartColumnKeyword = clojure.lang.Keyword.intern(null, "start-column");
        IntoVar = clojure.lang.RT.var("clojure.core", "into");
        AssocVar = clojure.lang.RT.var("clojure.core", "assoc");
        SeqVar = clojure.lang.RT.var("clojure.core", "seq");
        MapVar = clojure.lang.RT.var("clojure.core", "map");
        IsSeqVar = clojure.lang.RT.var("clojure.core", "seq?");
    }
    public SourceSpanTracker()
    {
    }
    /// <summary>
    /// add-url-query-args: the effect's values of the keys named by :url-query-args become the
    /// request's :query-params; without that option the request is returned unchanged.
    /// </summary>
    public override object invoke(object req, object opts, object effect)
    {
        // A seq of alternating keys and values is rebuilt into a hash map so the :url-query-args
        // lookup works on it too.
        object optionsMap = clojure.lang.RT.booleanCast(((clojure.lang.IFn) IsSeqVar.getRawRoot()).invoke(opts)) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq) ((clojure.lang.IFn) SeqVar.getRawRoot()).invoke(opts)) : opts;
        object queryKeys = clojure.lang.RT.get(optionsMap, UrlQueryArgsKeyword);
        // booleanCast treats both nil and false as absent.
        if (!clojure.lang.RT.booleanCast(queryKeys))
            return req;
        // Each key k becomes the pair [k (get effect k)], so a key the effect lacks still yields
        // an entry, with a nil value.
        object pairs = ((clojure.lang.IFn) MapVar.getRawRoot()).invoke(new clojure.core.Fn { F1 = k => clojure.lang.RT.vector(k, clojure.lang.RT.get(effect, k)) }, queryKeys);
        // Example: keys [:page :q] with effect {:page 2} give :query-params {:page 2, :q nil}.
        // assoc replaces any earlier :query-params instead of merging into it, and into keeps the
        // last pair when a key repeats.
        return ((clojure.lang.IFn) AssocVar.getRawRoot()).invoke(req, QueryParamsKeyword, ((clojure.lang.IFn) IntoVar.getRawRoot()).invoke(clojure.lang.PersistentArrayMap.EMPTY, pairs));
    }
    public override bool HasArity(int arity)
    {
        if (arity != 3)
        {
            return false;
        }
        return true;
    }
}
