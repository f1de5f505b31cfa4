/// <summary>
/// Copies the :pull-api/op-name option into the request at [:body :op/name] and keeps any other
/// body entries. When the option is nil or false, the request is returned unchanged. Options may be
/// a map or a sequence of alternating keys and values.
/// </summary>
public class PullOpNameApplier : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword PullApiOpNameKeyword;
    internal static clojure.lang.Keyword OpNameKeyword;
    internal static clojure.lang.Keyword BodyKeyword;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var IsSeqVar;
    internal static clojure.lang.Var AssocInVar;
    static PullOpNameApplier()
    {
        PullApiOpNameKeyword = clojure.lang.Keyword.intern("pull-api", "op-name");
        OpNameKeyword = clojure.lang.Keyword.intern("op", "name");
        BodyKeyword = clojure.lang.Keyword.intern(null, "body");
        SeqVar = clojure.lang.RT.var("clojure.core", "seq");
        IsSeqVar = clojure.lang.RT.var("clojure.core", "seq?");
        AssocInVar = clojure.lang.RT.var("clojure.core", "assoc-in");
    }
    public PullOpNameApplier()
    {
    }
    public override object invoke(object req, object opts)
    {
        object options = opts;
        object isSeq = ((clojure.lang.IFn) IsSeqVar.getRawRoot()).invoke(options);
        // The key/value sequence form is rebuilt into a hash map, so the keyword lookup below
        // finds its entries.
        object optionsMap = (isSeq is bool ? (bool) isSeq : isSeq != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq) ((clojure.lang.IFn) SeqVar.getRawRoot()).invoke((clojure.lang.ISeq) options)) : options;
        object opName = clojure.lang.RT.get(optionsMap, PullApiOpNameKeyword);
        object opNameTest = opName;
        // Example: option :user/get with request {:body {:op/pull [:id]}} gives {:body {:op/pull
        // [:id], :op/name :user/get}}.
        return (opName is bool ? (bool) opNameTest : opNameTest != null) ? ((clojure.lang.IFn) AssocInVar.getRawRoot()).invoke(req, clojure.lang.RT.vector(BodyKeyword, OpNameKeyword), opName) : req;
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
