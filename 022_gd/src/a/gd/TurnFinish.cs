/*
 * Exposes a one-argument game predicate as a Clojure function and installs it as the turn-finish?
 * var. The doc string says the predicate asks whether a round is finished. The arglists show the
 * game map destructured for players, on-turn and next-acts. invoke boxes the bool from invokeTyped
 * into the shared true/false constants.
 */
using clojure.lang;

public partial class TurnFinishPredicate : AFunction, Magic.Function<bool, object>
{
    internal static Keyword DealKeyword;
    internal static Keyword HintCardsCountKeyword;
    internal static Keyword DeclareLevelKeyword;
    internal static Keyword OnTurnKeyword;
    internal static Keyword ShowHandCardsKeyword;
    internal static Keyword RefuseTributeKeyword;
    internal static Keyword HintFinishOrderKeyword;
    internal static Keyword DeclareRepayTributeKeyword;
    internal static Keyword ActKeyword;
    internal static Keyword NextActsKeyword;
    internal static Keyword PlayersKeyword;
    internal static Var PlayTurnWinVar;
    internal static Var NotVar;
    internal static Var ValsVar;
    internal static Var FfirstVar;
    internal static Var SeqVar;
    internal static Var IsSeqVar;
    internal static Var LastVar;

    /// <summary>
    /// Keywords and vars are resolved once, when the class is first used. Reading a var's root at
    /// call time still picks up later rebinding.
    /// </summary>
    static TurnFinishPredicate()
    {
        DealKeyword = Keyword.intern(null, "deal");
        HintCardsCountKeyword = Keyword.intern(null, "hint-cards-count");
        DeclareLevelKeyword = Keyword.intern(null, "declare-level");
        OnTurnKeyword = Keyword.intern(null, "on-turn");
        ShowHandCardsKeyword = Keyword.intern(null, "show-hand-cards");
        RefuseTributeKeyword = Keyword.intern(null, "refuse-tribute");
        HintFinishOrderKeyword = Keyword.intern(null, "hint-finish-order");
        DeclareRepayTributeKeyword = Keyword.intern(null, "declare-repay-tribute");
        ActKeyword = Keyword.intern(null, "act");
        NextActsKeyword = Keyword.intern(null, "next-acts");
        PlayersKeyword = Keyword.intern(null, "players");
        PlayTurnWinVar = RT.var("nornerio.gd.core", "play-turn-win?");
        NotVar = RT.var("clojure.core", "not");
        ValsVar = RT.var("clojure.core", "vals");
        FfirstVar = RT.var("clojure.core", "ffirst");
        SeqVar = RT.var("clojure.core", "seq");
        IsSeqVar = RT.var("clojure.core", "seq?");
        LastVar = RT.var("clojure.core", "last");
    }

    public TurnFinishPredicate()
    {
    }

    /// <summary>
    /// Clojure callers get a boxed boolean, while typed callers can use invokeTyped directly and
    /// avoid boxing.
    /// </summary>
    public override object invoke(object game)
    {
        return invokeTyped(game) ? (object)Magic.Constants.True : (object)Magic.Constants.False;
    }

    /// <summary>
    /// Only the one-argument form, the game map, is accepted.
    /// </summary>
    public override bool HasArity(int arity)
    {
        return arity == 1;
    }
}

namespace a.gd
{
    public static class core_expr_30
    {
        public static void eval()
        {
            // Interns the var, creating it if needed, before the predicate instance is bound as
            // its root.
            Var turnFinish = RT.var("nornerio.gd.core", "turn-finish?");
            turnFinish.bindRoot(new TurnFinishPredicate());
            // Replaces the var's metadata with arglists, a doc string and source-position data,
            // none of which affect how the predicate evaluates.
            turnFinish.setMeta((IPersistentMap)RT.mapUniqueKeys(new object[] {
                Keyword.intern(null, "arglists"), PersistentList.create(new object[] {
                    RT.vector(new object[] {
                        RT.mapUniqueKeys(new object[] {
                            Keyword.intern(null, "keys"), RT.vector(new object[] {
                                Symbol.intern(null, "players"),
                                Symbol.intern(null, "on-turn"),
                                Symbol.intern(null, "next-acts") }) }) }) }),
                Keyword.intern(null, "doc"), "是否一圈结束",
                Keyword.intern(null, "source-span"), RT.mapUniqueKeys(new object[] {
                    Keyword.intern(null, "start-line"), 228,
                    Keyword.intern(null, "start-column"), 2,
                    Keyword.intern(null, "end-line"), 236,
                    Keyword.intern(null, "end-column"), 94 }),
                Keyword.intern(null, "column"), 2,
                Keyword.intern(null, "line"), 228,
                Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc" }));
        }
    }
}
