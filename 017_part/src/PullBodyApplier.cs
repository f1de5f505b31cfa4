/// <summary>
/// Puts a pull pattern into the request under [:body :op/pull]. The pattern comes from the effect's
/// :pull-api/pull when that is truthy, otherwise from the options' :pull-api/full-pull, so a
/// per-effect pattern overrides the configured default. Both the options and the effect may be maps
/// or key/value sequences.
/// </summary>
public class PullBodyApplier : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword PullApiPullKeyword;
    internal static clojure.lang.Keyword OpPullKeyword;
    internal static clojure.lang.Keyword BodyKeyword;
    internal static clojure.lang.Keyword PullApiFullPullKeyword;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var IsSeqVar;
    internal static clojure.lang.Var AssocInVar;
    static PullBodyApplier()
    {
        PullApiPullKeyword = clojure.lang.Keyword.intern("pull-api", "pull");
        OpPullKeyword = clojure.lang.Keyword.intern("op", "pull");
        BodyKeyword = clojure.lang.Keyword.intern(null, "body");
        PullApiFullPullKeyword = clojure.lang.Keyword.intern("pull-api", "full-pull");
        SeqVar = clojure.lang.RT.var("clojure.core", "seq");
        IsSeqVar = clojure.lang.RT.var("clojure.core", "seq?");
        AssocInVar = clojure.lang.RT.var("clojure.core", "assoc-in");
    }
    public PullBodyApplier()
    {
    }
    public override object invoke(object req, object opts, object effectArg)
    {
        object options = opts;
        object optionsIsSeq = ((clojure.lang.IFn) IsSeqVar.getRawRoot()).invoke(options);
        object optionsMap = (optionsIsSeq is bool ? (bool) optionsIsSeq : optionsIsSeq != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq) ((clojure.lang.IFn) SeqVar.getRawRoot()).invoke((clojure.lang.ISeq) options)) : options;
        object fullPull = clojure.lang.RT.get(optionsMap, PullApiFullPullKeyword);
        object effect = effectArg;
        object effectIsSeq = ((clojure.lang.IFn) IsSeqVar.getRawRoot()).invoke(effect);
        // The effect is normalised the same way as the options, so that a key/value seq can still
        // be looked up by keyword.
        object effectMap = (effectIsSeq is bool ? (bool) effectIsSeq : effectIsSeq != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq) ((clojure.lang.IFn) SeqVar.getRawRoot()).invoke((clojure.lang.ISeq) effect)) : effect;
        object pull = clojure.lang.RT.get(effectMap, PullApiPullKeyword);
        object pullValue = pull;
        object pullTest = pullValue;
        // A false :pull-api/pull counts as absent here and also falls back to the full pull.
        object pattern = (pullValue is bool ? (bool) pullTest : pullTest != null) ? pullValue : fullPull;
        object patternTest = pattern;
        object result;
        // With neither source set, the request is returned untouched rather than given a nil
        // :op/pull entry.
        if (!(pattern is bool ? (bool) patternTest : patternTest != null))
        {
            result = req;
        }
        else
        {
            object selected = pattern;
            // assoc-in creates :body as a map when it is missing; for example, {:url "/q"} with
            // pattern [:name] becomes {:url "/q", :body {:op/pull [:name]}}.
            result = ((clojure.lang.IFn) AssocInVar.getRawRoot()).invoke(req, clojure.lang.RT.vector(BodyKeyword, OpPullKeyword), selected);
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
