/*
 * Handles a show-hand-cards move. After verify-act runs and the shown cards are checked against
 * the mover's hand, the mover's seat is marked finished with the next finish order. Next acts come
 * from next-acts-after-show-hand-cards, and the move is appended to the on-turn history. State and
 * move may be maps or key/value seqs. gd_expr_77 registers this class as the advance method for
 * :show-hand-cards.
 */
using clojure.lang;
using RT = clojure.lang.RT;

public class ShowHandCardsAdvance : AFunction
{
    static ShowHandCardsAdvance()
    {
        OnTurnKey = Keyword.intern((string)null, "on-turn");
        PosKey = Keyword.intern((string)null, "pos");
        FinishOrderKey = Keyword.intern((string)null, "finish-order");
        ReasonKey = Keyword.intern((string)null, "reason");
        NextActsKey = Keyword.intern((string)null, "next-acts");
        CardsKey = Keyword.intern((string)null, "cards");
        NotHaveCardsKey = Keyword.intern((string)null, "not-have-cards");
        FinishKey = Keyword.intern((string)null, "finish?");
        PlayersKey = Keyword.intern((string)null, "players");
        ConjVar = RT.var("clojure.core", "conj");
        VerifyActVar = RT.var("nornerio.gd", "verify-act");
        NextActsAfterShowVar = RT.var("nornerio.gd", "next-acts-after-show-hand-cards");
        SeqVar = RT.var("clojure.core", "seq");
        UpdateVar = RT.var("clojure.core", "update");
        NthVar = RT.var("clojure.core", "nth");
        OnHandVar = RT.var("nornerio.gd.core", "on-hand?");
        IsSeqVar = RT.var("clojure.core", "seq?");
        AssertExVar = RT.var("nornerio.gd", "assert-ex");
        NextFinishOrderVar = RT.var("nornerio.gd.core", "next-finish-order");
        VecVar = RT.var("clojure.core", "vec");
        MergeVar = RT.var("clojure.core", "merge");
        IsEmptyVar = RT.var("clojure.core", "empty?");
    }

    public ShowHandCardsAdvance()
    {
    }

    public override object invoke(object stateArg, object moveArg)
    {
        object isSeqState = ((IFn)IsSeqVar.getRawRoot()).invoke(stateArg);
        // A seq argument becomes a hash map of alternating keys and values; any other value passes
        // through unchanged.
        object state = (isSeqState is bool ? (bool)isSeqState : isSeqState != null) ? PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke(stateArg)) : stateArg;
        object players = RT.get(state, PlayersKey);
        object onTurn = RT.get(state, OnTurnKey);
        object isSeqMove = ((IFn)IsSeqVar.getRawRoot()).invoke(moveArg);
        object move = (isSeqMove is bool ? (bool)isSeqMove : isSeqMove != null) ? PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke(moveArg)) : moveArg;
        object pos = RT.get(move, PosKey);
        object cards = RT.get(move, CardsKey);
        ((IFn)VerifyActVar.getRawRoot()).invoke(state, move);
        // nth with a nil default means a pos outside the players gives a nil player, so the hand
        // cards are nil.
        object handCards = ((IFn)CardsKey).invoke(((IFn)NthVar.getRawRoot()).invoke(players, pos, null));
        object isEmpty = ((IFn)IsEmptyVar.getRawRoot()).invoke(handCards);
        ((IFn)AssertExVar.getRawRoot()).invoke((isEmpty is bool ? (bool)isEmpty : isEmpty != null) ? isEmpty : ((IFn)OnHandVar.getRawRoot()).invoke(cards, handCards), RT.mapUniqueKeys(ReasonKey, NotHaveCardsKey));
        // The finish order and the next acts are both computed from the values before this update,
        // players and state respectively. The seat is merged with :finish? true, so its other keys
        // stay, and on-turn grows by conj.
        return ((IFn)MergeVar.getRawRoot()).invoke(state, RT.mapUniqueKeys(PlayersKey, ((IFn)UpdateVar.getRawRoot()).invoke(((IFn)VecVar.getRawRoot()).invoke(players), pos, MergeVar.getRawRoot(), RT.mapUniqueKeys(FinishKey, Magic.Constants.True, FinishOrderKey, ((IFn)NextFinishOrderVar.getRawRoot()).invoke(players))), NextActsKey, ((IFn)NextActsAfterShowVar.getRawRoot()).invoke(state, move), OnTurnKey, ((IFn)ConjVar.getRawRoot()).invoke(onTurn, move)));
    }

    /// <summary>
    /// Only the (state move) arity is reported.
    /// </summary>
    public override bool HasArity(int i)
    {
        if (i != 2)
        {
            return false;
        }
        return true;
    }

    internal static Keyword OnTurnKey;
    internal static Keyword PosKey;
    internal static Keyword FinishOrderKey;
    internal static Keyword ReasonKey;
    internal static Keyword NextActsKey;
    internal static Keyword CardsKey;
    internal static Keyword NotHaveCardsKey;
    internal static Keyword FinishKey;
    internal static Keyword PlayersKey;
    internal static Var ConjVar;
    internal static Var VerifyActVar;
    internal static Var NextActsAfterShowVar;
    internal static Var SeqVar;
    internal static Var UpdateVar;
    internal static Var NthVar;
    internal static Var OnHandVar;
    internal static Var IsSeqVar;
    internal static Var AssertExVar;
    internal static Var NextFinishOrderVar;
    internal static Var VecVar;
    internal static Var MergeVar;
    internal static Var IsEmptyVar;
}
