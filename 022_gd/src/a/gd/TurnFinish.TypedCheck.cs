using clojure.lang;

public partial class TurnFinishPredicate
{
    static readonly Keyword DeclareTakeOverKeyword = Keyword.intern(null, "declare-take-over");

    /// <summary>
    /// A trick is over when play-turn-win? holds for on-turn and the next act is not one of the
    /// acts that sit outside the trick (dealing, declaring, hints, showing hands, tribute): a pass
    /// that ends a trick can first be followed by the passer's hint of cards left. Once a hand has
    /// been shown, or the take-over declared, the trick has already been reported.
    /// </summary>
    public bool invokeTyped(object game)
    {
        object isSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(game);
        object gameMap = (isSeq is bool ? (bool)isSeq : isSeq != null) ? PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)game)) : game;
        object players = RT.get(gameMap, PlayersKeyword);
        object onTurn = RT.get(gameMap, OnTurnKeyword);
        object nextActs = RT.get(gameMap, NextActsKeyword);
        object lastAct = ((IFn)ActKeyword).invoke(((IFn)LastVar.getRawRoot()).invoke(onTurn));
        object nextAct = ((IFn)FfirstVar.getRawRoot()).invoke(((IFn)ValsVar.getRawRoot()).invoke(nextActs));
        IPersistentSet outsideActs = PersistentHashSet.create(DealKeyword, DeclareLevelKeyword, HintCardsCountKeyword, HintFinishOrderKeyword, ShowHandCardsKeyword, RefuseTributeKeyword, DeclareRepayTributeKeyword);
        if (outsideActs.contains(nextAct) || lastAct == (object)ShowHandCardsKeyword || lastAct == (object)DeclareTakeOverKeyword) return false;
        return RT.booleanCast(((IFn)PlayTurnWinVar.getRawRoot()).invoke(players, onTurn));
    }
}
