/// <summary>
/// Copies selected entries of an effect into a request's :body. The :pull-api/args option names the
/// keys, and those found in the effect are merged over the existing body. Without that option, the
/// request is returned unchanged.
/// </summary>
public class PullArgsApplier : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword PullApiArgsKeyword;
    internal static clojure.lang.Keyword BodyKeyword;
    internal static clojure.lang.Var SelectKeysVar;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var UpdateVar;
    internal static clojure.lang.Var IsSeqVar;
    internal static clojure.lang.Var MergeVar;
    static PullArgsApplier()
    {
        PullApiArgsKeyword = clojure.lang.Keyword.intern("pull-api", "args");
        BodyKeyword = clojure.lang.Keyword.intern(null, "body");
        SelectKeysVar = clojure.lang.RT.var("clojure.core", "select-keys");
        SeqVar = clojure.lang.RT.var("clojure.core", "seq");
        UpdateVar = clojure.lang.RT.var("clojure.core", "update");
        IsSeqVar = clojure.lang.RT.var("clojure.core", "seq?");
        MergeVar = clojure.lang.RT.var("clojure.core", "merge");
    }
    public PullArgsApplier()
    {
    }
    public override object invoke(object req, object opts, object effect)
    {
        object options = opts;
        object isSeq = ((clojure.lang.IFn) IsSeqVar.getRawRoot()).invoke(options);
        // Options given as a seq of alternating keys and values are turned into a hash map first,
        // while maps pass through as they are.
        object optionsMap = (isSeq is bool ? (bool) isSeq : isSeq != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq) ((clojure.lang.IFn) SeqVar.getRawRoot()).invoke((clojure.lang.ISeq) options)) : options;
        object argKeys = clojure.lang.RT.get(optionsMap, PullApiArgsKeyword);
        object argKeysTest = argKeys;
        // Example: args [:id :limit], effect {:id 1 :x 2} and body {:op/name :q} give body
        // {:op/name :q :id 1}. select-keys leaves out :limit because the effect lacks it, and
        // merge puts effect values over body values on a clash.
        return (argKeys is bool ? (bool) argKeysTest : argKeysTest != null) ? ((clojure.lang.IFn) UpdateVar.getRawRoot()).invoke(req, BodyKeyword, MergeVar.getRawRoot(), ((clojure.lang.IFn) SelectKeysVar.getRawRoot()).invoke(effect, argKeys)) : req;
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
