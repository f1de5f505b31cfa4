using clojure.lang;

/// <summary>
/// A score function of mk-score: called with the previous score, a hand's summary and its end?
/// flag. The :level strategy (also the default) keeps one number per seat; when the hand ends
/// each winner gains the hand's :win-point and each loser loses it.
/// </summary>
public class LevelScore : AFunction
{
    static readonly Keyword PlayersKey = Keyword.intern(null, "players");
    static readonly Keyword WinPointKey = Keyword.intern(null, "win-point");
    static readonly Keyword RoundRoleKey = Keyword.intern(null, "round-role");
    static readonly Keyword WinnerKey = Keyword.intern(null, "winner");

    public override object invoke(object prevScore, object summary, object end)
    {
        object players = PlayersKey.invoke(summary);
        if (!RT.booleanCast(end) || players == null) return prevScore;
        long winPoint = RT.longCast(WinPointKey.invoke(summary) ?? 0L);
        IPersistentVector score = PersistentVector.EMPTY;
        int i = 0;
        for (ISeq s = RT.seq(players); s != null; s = s.next(), i++)
        {
            long prev = prevScore == null ? 0L : RT.longCast(RT.nth(prevScore, i, 0L));
            score = score.cons(prev + (RoundRoleKey.invoke(s.first()) == (object)WinnerKey ? winPoint : -winPoint));
        }
        return score;
    }

    public override bool HasArity(int arity) => arity == 3;
}

public class MkScore : AFunction
{
    public override object invoke(object scoreStrategy) => new LevelScore();

    public override bool HasArity(int arity) => arity == 1;
}

/// <summary>
/// Runs nornerio.gd.score's forms in order.
/// </summary>
public static class GdScoreBootstrap
{
    public static void Initialize()
    {
        a.gd_expr_3.eval();
        a.gd.score_expr_0.eval();
    }
}

namespace a
{
    public static class gd_expr_3
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.gd.score"));
            ((IFn)new GdNamespaceLoader()).invoke();
            if (!Symbol.intern(null, "nornerio.gd.score").Equals(Symbol.intern(null, "clojure.core")))
            {
                LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = Symbol.intern(null, "nornerio.gd.score") });
            }
        }
    }
}

namespace a.gd
{
    public static class score_expr_0
    {
        public static void eval()
        {
            Var v = RT.var("nornerio.gd.score", "mk-score");
            v.bindRoot(new MkScore());
            v.setMeta(RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "score-strategy")) }), Keyword.intern(null, "doc"), "按计分策略生成计分函数，计分函数参数为 [prev-score summary end?]"));
        }
    }
}
