/*
 * Clojure function objects that update a meta-game score map held as persistent maps and vectors.
 * Each class interns its keywords and looks up its Vars once in a static constructor, and each
 * invoke reads the current root of those Vars before calling through. AssocFinalRulePoints stores
 * a final-rule result under :final. RecordIndependenceRounds keeps the per-round entries under
 * [:independence :rounds :records] in step with [:rounds :records]. ConditionalScoreStep runs
 * score-independence and, when its flag argument is truthy, passes the result through ApplyFn and
 * MergeFn. LocatedFinalRulePoints and ScoreRoundsBuilder forward their single argument to
 * invokeTyped.
 */
using clojure.lang;

/// <summary>
/// Closure over a rule's type and options that produces the :final entry of a score, taking exactly
/// two arguments.
/// </summary>
public class AssocFinalRulePoints : AFunction
{
    internal static Keyword TypeKeyword;
    internal static Keyword FinalKeyword;
    internal static Keyword OptsKeyword;
    internal static Var AssocVar;
    internal static Var FinalRulePointsVar;
    /// <summary>
    /// Read on every call and put into the rule map as they are, so a null here becomes a nil value
    /// under :type or :opts.
    /// </summary>
    internal object type;
    internal object opts;
    /// <summary>
    /// A null namespace gives unqualified keywords such as :type, and the Vars are looked up by
    /// namespace and name, so this lookup happens once per class rather than once per call.
    /// </summary>
    static AssocFinalRulePoints()
    {
        TypeKeyword = RT.keyword((string)null, "type");
        FinalKeyword = RT.keyword((string)null, "final");
        OptsKeyword = RT.keyword((string)null, "opts");
        AssocVar = RT.var("clojure.core", "assoc");
        FinalRulePointsVar = RT.var("norsavel.meta-game.score.core", "final-rule-points");
    }
    public AssocFinalRulePoints()
    {
    }
    /// <summary>
    /// Sets :final of the score to the points of the final rule {:type type :opts opts}, given the
    /// score and the rounds summary.
    /// </summary>
    public override object invoke(object score, object summaryRounds)
    {
        // getRawRoot reads the Var's root binding at call time, so a redefinition of assoc or
        // final-rule-points is seen, while thread-local bindings are not. Arguments go to
        // final-rule-points in the order rule map, score, summaryRounds, and assoc returns a new
        // map with every other key of score unchanged.
        return ((IFn)AssocVar.getRawRoot()).invoke(score, FinalKeyword, ((IFn)FinalRulePointsVar.getRawRoot()).invoke(RT.mapUniqueKeys(TypeKeyword, type, OptsKeyword, opts), score, summaryRounds));
    }
    public override bool HasArity(int param0)
    {
        return param0 == 2;
    }
}
public partial class LocatedFinalRulePoints : AFunction, Magic.Function<IObj, object>
{
    internal static Keyword StartLineKeyword;
    internal static Keyword SourceSpanKeyword;
    internal static Keyword EndColumnKeyword;
    internal static Keyword TypeKeyword;
    internal static Keyword FinalKeyword;
    internal static Keyword ColumnKeyword;
    internal static Keyword LineKeyword;
    internal static Keyword OptsKeyword;
    internal static Keyword EndLineKeyword;
    internal static Keyword StartColumnKeyword;
    internal static Var AssocVar;
    internal static Var NthVar;
    internal static Var FinalRulePointsVar;
    /// <summary>
    /// Besides :type, :opts and :final, this class also interns source-location keywords and the
    /// nth Var, so that invokeTyped can reach them.
    /// </summary>
    static LocatedFinalRulePoints()
    {
        StartLineKeyword = RT.keyword((string)null, "start-line");
        SourceSpanKeyword = RT.keyword((string)null, "source-span");
        EndColumnKeyword = RT.keyword((string)null, "end-column");
        TypeKeyword = RT.keyword((string)null, "type");
        FinalKeyword = RT.keyword((string)null, "final");
        ColumnKeyword = RT.keyword((string)null, "column");
        LineKeyword = RT.keyword((string)null, "line");
        OptsKeyword = RT.keyword((string)null, "opts");
        EndLineKeyword = RT.keyword((string)null, "end-line");
        StartColumnKeyword = RT.keyword((string)null, "start-column");
        AssocVar = RT.var("clojure.core", "assoc");
        NthVar = RT.var("clojure.core", "nth");
        FinalRulePointsVar = RT.var("norsavel.meta-game.score.core", "final-rule-points");
    }
    public LocatedFinalRulePoints()
    {
    }
    /// <summary>
    /// The untyped single-argument entry point; all work is done by invokeTyped.
    /// </summary>
    public override object invoke(object param0)
    {
        return invokeTyped(param0);
    }
    public override bool HasArity(int param0)
    {
        return param0 == 1;
    }
}
/// <summary>
/// Appends or replaces the last entry of the independence round records, choosing by comparing two
/// counts.
/// </summary>
public class RecordIndependenceRounds : AFunction
{
    internal static Keyword IndependenceKeyword;
    internal static Keyword RecordsKeyword;
    internal static Keyword RoundsKeyword;
    internal static Var ConjVar;
    internal static Var SeqVar;
    internal static Var EqualsVar;
    internal static Var CountVar;
    internal static Var AssocInVar;
    internal static Var LastVar;
    internal static Var UpdateInVar;
    internal static Var VecVar;
    static RecordIndependenceRounds()
    {
        IndependenceKeyword = RT.keyword((string)null, "independence");
        RecordsKeyword = RT.keyword((string)null, "records");
        RoundsKeyword = RT.keyword((string)null, "rounds");
        ConjVar = RT.var("clojure.core", "conj");
        SeqVar = RT.var("clojure.core", "seq");
        EqualsVar = RT.var("clojure.core", "=");
        CountVar = RT.var("clojure.core", "count");
        AssocInVar = RT.var("clojure.core", "assoc-in");
        LastVar = RT.var("clojure.core", "last");
        UpdateInVar = RT.var("clojure.core", "update-in");
        VecVar = RT.var("clojure.core", "vec");
    }
    public RecordIndependenceRounds()
    {
    }
    public override object invoke(object score, object subGameScore)
    {
        // Missing keys give nil here, and RT.count of nil is 0, so a score with no independence
        // data counts as having zero entries.
        object records = RecordsKeyword.invoke(RoundsKeyword.invoke(IndependenceKeyword.invoke(score)));
        // An entry is added when the finished rounds under [:rounds :records] have caught up with
        // the entries, that is on the first move of a round; later moves of the round replace it.
        if (RT.count(records) == RT.count(RecordsKeyword.invoke(RoundsKeyword.invoke(score))))
        {
            // vec is needed because conj on a list or seq adds at the front; on a vector it adds
            // at the end. Example: 2 entries against 2 finished rounds gives a vector of 3 with
            // subGameScore last; nil records become [subGameScore].
            return ((IFn)AssocInVar.getRawRoot()).invoke(score, RT.vector(IndependenceKeyword, RoundsKeyword, RecordsKeyword), ((IFn)ConjVar.getRawRoot()).invoke(((IFn)VecVar.getRawRoot()).invoke(records), subGameScore));
        }
        // Example: 3 entries against 2 finished rounds gives index 2, so the entry for the round
        // in progress is overwritten by subGameScore.
        return ((IFn)AssocInVar.getRawRoot()).invoke(score, RT.vector(IndependenceKeyword, RoundsKeyword, RecordsKeyword, RT.count(records) - 1), subGameScore);
    }
    public override bool HasArity(int param0)
    {
        return param0 == 2;
    }
}
/// <summary>
/// Four-argument step that always scores independence from the first two arguments and optionally
/// post-processes the result.
/// </summary>
public class ConditionalScoreStep : AFunction
{
    internal static Var ScoreIndependenceVar;
    /// <summary>
    /// Both are cast to IFn when used, so they must hold functions before invoke runs with a truthy
    /// fourth argument.
    /// </summary>
    internal object MergeFn;
    internal object ApplyFn;
    static ConditionalScoreStep()
    {
        ScoreIndependenceVar = RT.var("norsavel.meta-game.score.core", "score-independence");
    }
    public ConditionalScoreStep()
    {
    }
    public override object invoke(object arg1, object arg2, object arg3, object arg4)
    {
        object obj = arg4;
        // Clojure truthiness: only null and false skip the extra steps; any other value, including
        // 0 or an empty map, runs them. On the truthy path the order is score-independence(arg1,
        // arg2), then ApplyFn(result, arg2, arg3), then MergeFn(that, arg3).
        if (((obj is bool) ? ((bool)obj) : (obj != null)))
            return ((IFn)MergeFn).invoke(((IFn)ApplyFn).invoke(((IFn)ScoreIndependenceVar.getRawRoot()).invoke(arg1, arg2), arg2, arg3), arg3);
        else
            return ((IFn)ScoreIndependenceVar.getRawRoot()).invoke(arg1, arg2);
    }
    public override bool HasArity(int param0)
    {
        return param0 == 4;
    }
}
public partial class ScoreRoundsBuilder : AFunction, Magic.Function<IObj, object>
{
    internal static Keyword StartLineKeyword;
    internal static Keyword SourceSpanKeyword;
    internal static Keyword EndColumnKeyword;
    internal static Keyword FinalKeyword;
    internal static Keyword ColumnKeyword;
    internal static Keyword LineKeyword;
    internal static Keyword EndLineKeyword;
    internal static Keyword StartColumnKeyword;
    internal static Keyword RoundsKeyword;
    internal static Var MkScoreRoundVar;
    internal static Var ScoreIndependenceVar;
    internal static Var SeqVar;
    internal static Var IsSeqVar;
    internal static Var MkScoreFinalVar;
    /// <summary>
    /// Resolves the :rounds and :final keywords, the location keywords and the round, final,
    /// independence and seq Vars once, for use by invokeTyped.
    /// </summary>
    static ScoreRoundsBuilder()
    {
        StartLineKeyword = RT.keyword((string)null, "start-line");
        SourceSpanKeyword = RT.keyword((string)null, "source-span");
        EndColumnKeyword = RT.keyword((string)null, "end-column");
        FinalKeyword = RT.keyword((string)null, "final");
        ColumnKeyword = RT.keyword((string)null, "column");
        LineKeyword = RT.keyword((string)null, "line");
        EndLineKeyword = RT.keyword((string)null, "end-line");
        StartColumnKeyword = RT.keyword((string)null, "start-column");
        RoundsKeyword = RT.keyword((string)null, "rounds");
        MkScoreRoundVar = RT.var("norsavel.meta-game.score.core", "mk-score-round");
        ScoreIndependenceVar = RT.var("norsavel.meta-game.score.core", "score-independence");
        SeqVar = RT.var("clojure.core", "seq");
        IsSeqVar = RT.var("clojure.core", "seq?");
        MkScoreFinalVar = RT.var("norsavel.meta-game.score.core", "mk-score-final");
    }
    public ScoreRoundsBuilder()
    {
    }
    /// <summary>
    /// Forwards the single argument unchanged; HasArity below reports 1 to match.
    /// </summary>
    public override object invoke(object param0)
    {
        return invokeTyped(param0);
    }
    public override bool HasArity(int param0)
    {
        return param0 == 1;
    }
}
