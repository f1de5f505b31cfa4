/// <summary>
/// Appends path segments taken from an effect to a request's :url. The :url-path-args option lists
/// keys, and the effect is called as a function on each one. Nil results are dropped, and
/// PathJoiner joins the remaining values onto the url with slashes. Options may be a map or a
/// key/value sequence.
/// </summary>
public class UrlPathArgsApplier : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword UrlKeyword;
    internal static clojure.lang.Keyword UrlPathArgsKeyword;
    internal static clojure.lang.Var NotEmptyVar;
    internal static clojure.lang.Var JoinVar;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var UpdateVar;
    internal static clojure.lang.Var FilterVar;
    internal static clojure.lang.Var MapVar;
    internal static clojure.lang.Var SomeVar;
    internal static clojure.lang.Var IsSeqVar;
    internal static clojure.lang.Var ConsVar;
    static UrlPathArgsApplier()
    {
        UrlKeyword = clojure.lang.Keyword.intern(null, "url");
        UrlPathArgsKeyword = clojure.lang.Keyword.intern(null, "url-path-args");
        NotEmptyVar = clojure.lang.RT.var("clojure.core", "not-empty");
        JoinVar = clojure.lang.RT.var("clojure.string", "join");
        SeqVar = clojure.lang.RT.var("clojure.core", "seq");
        UpdateVar = clojure.lang.RT.var("clojure.core", "update");
        FilterVar = clojure.lang.RT.var("clojure.core", "filter");
        MapVar = clojure.lang.RT.var("clojure.core", "map");
        SomeVar = clojure.lang.RT.var("clojure.core", "some?");
        IsSeqVar = clojure.lang.RT.var("clojure.core", "seq?");
        ConsVar = clojure.lang.RT.var("clojure.core", "cons");
    }
    public UrlPathArgsApplier()
    {
    }
    public override object invoke(object req, object opts, object effect)
    {
        object options = opts;
        object isSeq = ((clojure.lang.IFn) IsSeqVar.getRawRoot()).invoke(options);
        object optionsMap = (isSeq is bool ? (bool) isSeq : isSeq != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq) ((clojure.lang.IFn) SeqVar.getRawRoot()).invoke((clojure.lang.ISeq) options)) : options;
        object pathArgKeys = clojure.lang.RT.get(optionsMap, UrlPathArgsKeyword);
        // not-empty turns an empty result into nil, so a missing option or an effect holding none
        // of the keys leaves the request as it is. some? keeps false values, which are then joined
        // as the text "false".
        object pathArgs = ((clojure.lang.IFn) NotEmptyVar.getRawRoot()).invoke(((clojure.lang.IFn) FilterVar.getRawRoot()).invoke(SomeVar.getRawRoot(), ((clojure.lang.IFn) MapVar.getRawRoot()).invoke(effect, pathArgKeys)));
        object pathArgsTest = pathArgs;
        object result;
        if (!(pathArgs is bool ? (bool) pathArgsTest : pathArgsTest != null))
        {
            result = req;
        }
        else
        {
            object segments = pathArgs;
            // Example: url "/api/user", keys [:id :tab] and effect {:id 7} give "/api/user/7".
            // update passes the current url as PathJoiner's head and the segments as its tail.
            result = ((clojure.lang.IFn) UpdateVar.getRawRoot()).invoke(req, UrlKeyword, new PathJoiner(), segments);
        }
        return result;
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
