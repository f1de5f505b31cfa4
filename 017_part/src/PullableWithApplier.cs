/// <summary>
/// Writes a pullable query into the request body, keyed by the query form itself. Nothing happens
/// unless the options carry :pullable/op-name. The key is either that op name alone or the list
/// (op-name :with [clause]), where the clause is the effect's own :pullable/with or, failing that,
/// the effect's entries selected by the options' :pullable/with keys. The value stored under the
/// key is the effect's :pullable/pull, or the options' :pullable/full-pull when the effect has
/// none.
/// </summary>
public class PullableWithApplier : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword PullableOpNameKeyword;
    internal static clojure.lang.Keyword PullableFullPullKeyword;
    internal static clojure.lang.Keyword PullableWithKeyword;
    internal static clojure.lang.Keyword WithKeyword;
    internal static clojure.lang.Keyword PullableKeyword;
    internal static clojure.lang.Keyword BodyKeyword;
    internal static clojure.lang.Var SelectKeysVar;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var IsSeqVar;
    internal static clojure.lang.Var ListVar;
    internal static clojure.lang.Var AssocInVar;
    static PullableWithApplier()
    {
        PullableOpNameKeyword = clojure.lang.Keyword.intern("pullable", "op-name");
        PullableFullPullKeyword = clojure.lang.Keyword.intern("pullable", "full-pull");
        PullableWithKeyword = clojure.lang.Keyword.intern("pullable", "with");
        WithKeyword = clojure.lang.Keyword.intern(null, "with");
        PullableKeyword = clojure.lang.Keyword.intern("pullable", "pull");
        BodyKeyword = clojure.lang.Keyword.intern(null, "body");
        SelectKeysVar = clojure.lang.RT.var("clojure.core", "select-keys");
        SeqVar = clojure.lang.RT.var("clojure.core", "seq");
        IsSeqVar = clojure.lang.RT.var("clojure.core", "seq?");
        ListVar = clojure.lang.RT.var("clojure.core", "list");
        AssocInVar = clojure.lang.RT.var("clojure.core", "assoc-in");
    }
    public PullableWithApplier()
    {
    }
    public override object invoke(object req, object opts, object effectArg)
    {
        object options = opts;
        object optionsIsSeq = ((clojure.lang.IFn) IsSeqVar.getRawRoot()).invoke(options);
        object optionsMap = (optionsIsSeq is bool ? (bool) optionsIsSeq : optionsIsSeq != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq) ((clojure.lang.IFn) SeqVar.getRawRoot()).invoke((clojure.lang.ISeq) options)) : options;
        object opName = clojure.lang.RT.get(optionsMap, PullableOpNameKeyword);
        object withKeys = clojure.lang.RT.get(optionsMap, PullableWithKeyword);
        object fullPull = clojure.lang.RT.get(optionsMap, PullableFullPullKeyword);
        object effect = effectArg;
        object effectIsSeq = ((clojure.lang.IFn) IsSeqVar.getRawRoot()).invoke(effect);
        // Effects given as key/value sequences become hash maps, as the options did, so both
        // keyword lookups on them work.
        object effectMap = (effectIsSeq is bool ? (bool) effectIsSeq : effectIsSeq != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq) ((clojure.lang.IFn) SeqVar.getRawRoot()).invoke((clojure.lang.ISeq) effect)) : effect;
        object effectValue = effectMap;
        object pull = clojure.lang.RT.get(effectMap, PullableKeyword);
        object opNameTest = opName;
        object result;
        // Without an op name there is no query key to write, so the request comes back unchanged.
        if (!(opName is bool ? (bool) opNameTest : opNameTest != null))
        {
            result = req;
        }
        else
        {
            object with = ((clojure.lang.IFn) PullableWithKeyword).invoke(effectValue);
            object withTest = with;
            object withValue;
            if (!(with is bool ? (bool) withTest : withTest != null))
            {
                object withKeysTest = withKeys;
                // select-keys returns a map even when none of the keys are present. An effect
                // lacking them therefore still yields {} here, which is truthy and produces
                // (op-name :with [{}]).
                withValue = (withKeys is bool ? (bool) withKeysTest : withKeysTest != null) ? ((clojure.lang.IFn) SelectKeysVar.getRawRoot()).invoke(effectValue, withKeys) : null;
            }
            else
            {
                withValue = with;
            }

            object withClause = withValue;
            object withClauseTest = withClause;
            object clause, query;
            if (!(withClause is bool ? (bool) withClauseTest : withClauseTest != null))
            {
                query = opName;
            }
            else
            {
                clause = withClause;
                // The clause is wrapped in a one-element vector after the :with keyword, giving a
                // list such as (:user/get :with [{:id 3}]).
                query = ((clojure.lang.IFn) ListVar.getRawRoot()).invoke(opName, WithKeyword, clojure.lang.RT.vector(clause));
            }

            object queryForm = query;
            clojure.lang.IFn assocIn = (clojure.lang.IFn) AssocInVar.getRawRoot();
            object request = req;
            clojure.lang.APersistentVector path = (clojure.lang.APersistentVector) clojure.lang.RT.vector(BodyKeyword, queryForm);
            object pullValue = pull;
            object pullTest = pullValue;
            // Example: op name :user/get, with keys [:id] and effect {:id 3, :pullable/pull
            // [:name]} give body {(:user/get :with [{:id 3}]) [:name]}. If neither side has a pull
            // pattern, nil is stored under the key.
            result = assocIn.invoke(request, path, (pullValue is bool ? (bool) pullTest : pullTest != null) ? pullValue : fullPull);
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
