using clojure.lang;

public partial class LocatedFinalRulePoints
{
    /// <summary>
    /// mk-score-final: the final strategy is a vector [type opts]; the result sets :final of a
    /// score from the rule they name.
    /// </summary>
    public IObj invokeTyped(object finalStrategy)
    {
        AssocFinalRulePoints assocFinal = new AssocFinalRulePoints();
        assocFinal.type = ((IFn)NthVar.getRawRoot()).invoke(finalStrategy, 0, null);
        assocFinal.opts = ((IFn)NthVar.getRawRoot()).invoke(finalStrategy, 1, null);
        return assocFinal;
    }
}

public partial class ScoreRoundsBuilder
{
    /// <summary>
    /// mk-score: the strategy {:rounds .. :final ..} gives the score function of a meta-game. Every
    /// move records the round's sub-game score; the move that ends a round also scores the round
    /// and the final points.
    /// </summary>
    public IObj invokeTyped(object strategy)
    {
        object isSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(strategy);
        object options = ((isSeq is bool) ? (bool)isSeq : isSeq != null) ? PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke(strategy)) : strategy;
        ConditionalScoreStep step = new ConditionalScoreStep();
        step.ApplyFn = ((IFn)MkScoreRoundVar.getRawRoot()).invoke(RT.get(options, RoundsKeyword));
        step.MergeFn = ((IFn)MkScoreFinalVar.getRawRoot()).invoke(RT.get(options, FinalKeyword));
        return step;
    }
}

/// <summary>
/// mk-score-round. A round scores the :final points of the sub-game, one per position; the match
/// total is their sum per position. The rounds strategy has this one kind.
/// </summary>
public class RoundScoreBuilder : AFunction
{
    public RoundScoreBuilder() { }

    public override object invoke(object roundsStrategy)
    {
        return new AppendRoundScore();
    }

    public override bool HasArity(int arity)
    {
        return arity == 1;
    }
}

public class AppendRoundScore : AFunction
{
    internal static Keyword FinalKeyword;
    internal static Keyword RecordsKeyword;
    internal static Keyword RoundsKeyword;
    internal static Keyword TotalKeyword;
    internal static Var ApplyVar;
    internal static Var AssocInVar;
    internal static Var ConjVar;
    internal static Var MapvVar;
    internal static Var AddVar;
    internal static Var VecVar;

    static AppendRoundScore()
    {
        FinalKeyword = RT.keyword(null, "final");
        RecordsKeyword = RT.keyword(null, "records");
        RoundsKeyword = RT.keyword(null, "rounds");
        TotalKeyword = RT.keyword(null, "total");
        ApplyVar = RT.var("clojure.core", "apply");
        AssocInVar = RT.var("clojure.core", "assoc-in");
        ConjVar = RT.var("clojure.core", "conj");
        MapvVar = RT.var("clojure.core", "mapv");
        AddVar = RT.var("clojure.core", "+");
        VecVar = RT.var("clojure.core", "vec");
    }

    public AppendRoundScore() { }

    /// <summary>
    /// Appends the ended round's points to [:rounds :records] and sums the records per position
    /// into [:rounds :total]: records [[2 -2] [-1 1]] give the total [1 -1].
    /// </summary>
    public override object invoke(object score, object subGameScore, object summaryRounds)
    {
        object records = ((IFn)ConjVar.getRawRoot()).invoke(((IFn)VecVar.getRawRoot()).invoke(RecordsKeyword.invoke(RoundsKeyword.invoke(score))), FinalKeyword.invoke(subGameScore));
        object withRecords = ((IFn)AssocInVar.getRawRoot()).invoke(score, RT.vector(RoundsKeyword, RecordsKeyword), records);
        return ((IFn)AssocInVar.getRawRoot()).invoke(withRecords, RT.vector(RoundsKeyword, TotalKeyword), ((IFn)ApplyVar.getRawRoot()).invoke(MapvVar.getRawRoot(), AddVar.getRawRoot(), records));
    }

    public override bool HasArity(int arity)
    {
        return arity == 3;
    }
}

/// <summary>
/// Dispatch function of final-rule-points: the :type of the rule.
/// </summary>
public class FinalRuleTypeLookup : AFunction
{
    internal static Keyword TypeKeyword = RT.keyword(null, "type");

    public override object invoke(object rule, object score, object summaryRounds)
    {
        return TypeKeyword.invoke(rule);
    }

    public override bool HasArity(int arity)
    {
        return arity == 3;
    }
}

/// <summary>
/// final-rule-points :default: the final points are the match totals at [:rounds :total].
/// </summary>
public class RoundsTotalPoints : AFunction
{
    internal static Keyword RoundsKeyword = RT.keyword(null, "rounds");
    internal static Keyword TotalKeyword = RT.keyword(null, "total");

    public override object invoke(object rule, object score, object summaryRounds)
    {
        return TotalKeyword.invoke(RoundsKeyword.invoke(score));
    }

    public override bool HasArity(int arity)
    {
        return arity == 3;
    }
}
