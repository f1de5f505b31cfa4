/*
 * Applies a move that the local rules know only through a compatibility payload. The act is
 * checked against the state's rules, :compatible-effects is read from the move, and the result is
 * the state merged with the new next acts, the on-turn history, an optional :end? flag and
 * optional per-seat player updates. State, move and effects may each arrive as a map or as a
 * key/value seq. Player updates are folded in by PlayerEntryMerger through reduce.
 */
using clojure.lang;
using RT = clojure.lang.RT;

public class AdvanceNewVersionMoveFn : AFunction
{
    /// <summary>
    /// Interns the keywords and resolves the vars once for the type. invoke reads each var's
    /// current root on every call, so a rebound merge or assert-ex is picked up on the next call.
    /// </summary>
    static AdvanceNewVersionMoveFn()
    {
        StartLineKey = Keyword.intern((string)null, "start-line");
        SourceSpanKey = Keyword.intern((string)null, "source-span");
        OnTurnKey = Keyword.intern((string)null, "on-turn");
        EndKey = Keyword.intern((string)null, "end?");
        InvalidActKey = Keyword.intern((string)null, "invalid-act");
        NewTurnKey = Keyword.intern((string)null, "new-turn?");
        EndColumnKey = Keyword.intern((string)null, "end-column");
        PosKey = Keyword.intern((string)null, "pos");
        ActKey = Keyword.intern((string)null, "act");
        RulesKey = Keyword.intern((string)null, "rules");
        AllowActsKey = Keyword.intern((string)null, "allow-acts");
        CompatibleEffectsKey = Keyword.intern((string)null, "compatible-effects");
        ColumnKey = Keyword.intern((string)null, "column");
        ReasonKey = Keyword.intern((string)null, "reason");
        NextActsKey = Keyword.intern((string)null, "next-acts");
        LineKey = Keyword.intern((string)null, "line");
        EndLineKey = Keyword.intern((string)null, "end-line");
        StartColumnKey = Keyword.intern((string)null, "start-column");
        PlayersKey = Keyword.intern((string)null, "players");
        MergePlayersKey = Keyword.intern((string)null, "merge-players");
        ConjVar = RT.var("clojure.core", "conj");
        ContainsVar = RT.var("clojure.core", "contains?");
        ReduceVar = RT.var("clojure.core", "reduce");
        SeqVar = RT.var("clojure.core", "seq");
        UpdateVar = RT.var("clojure.core", "update");
        NthVar = RT.var("clojure.core", "nth");
        IsSeqVar = RT.var("clojure.core", "seq?");
        AssertExVar = RT.var("nornerio.gd", "assert-ex");
        VecVar = RT.var("clojure.core", "vec");
        MergeVar = RT.var("clojure.core", "merge");
    }

    public AdvanceNewVersionMoveFn()
    {
    }

    public override object invoke(object stateArg, object moveArg)
    {
        // A seq argument is read as alternating keys and values and turned into a hash map, as
        // Clojure map destructuring does; any other value, nil included, is used as given. The `is
        // bool ? … : != null` test is Clojure truthiness, where only nil and false are false.
        object isSeqState = ((IFn)IsSeqVar.getRawRoot()).invoke(stateArg);
        object state = (isSeqState is bool ? (bool)isSeqState : isSeqState != null) ? PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke(stateArg)) : stateArg;
        object rules = RT.get(state, RulesKey);
        object onTurn = RT.get(state, OnTurnKey);
        object players = RT.get(state, PlayersKey);
        object isSeqMove = ((IFn)IsSeqVar.getRawRoot()).invoke(moveArg);
        object move = (isSeqMove is bool ? (bool)isSeqMove : isSeqMove != null) ? PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke(moveArg)) : moveArg;
        object act = RT.get(move, ActKey);
        object pos = RT.get(move, PosKey);
        object compatibleEffects = RT.get(move, CompatibleEffectsKey);
        ((IFn)AssertExVar.getRawRoot()).invoke(RT.get(((IFn)AllowActsKey).invoke(rules), act), RT.mapUniqueKeys(ReasonKey, InvalidActKey, PosKey, pos, ActKey, act));
        ((IFn)AssertExVar.getRawRoot()).invoke(((IFn)SeqVar.getRawRoot()).invoke(((IFn)NextActsKey).invoke(compatibleEffects)), RT.mapUniqueKeys(ReasonKey, InvalidActKey, PosKey, pos, ActKey, act));
        object isSeqEffects = ((IFn)IsSeqVar.getRawRoot()).invoke(compatibleEffects);
        object effects = (isSeqEffects is bool ? (bool)isSeqEffects : isSeqEffects != null) ? PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke(compatibleEffects)) : compatibleEffects;
        object next_acts = RT.get(effects, NextActsKey);
        object new_turn_ = RT.get(effects, NewTurnKey);
        object end_ = RT.get(effects, EndKey);
        object merge_players = RT.get(effects, MergePlayersKey);
        // With :new-turn? truthy the history restarts as [move]; otherwise conj appends it, so
        // on-turn [m1] becomes [m1 move].
        IPersistentMap baseChanges = RT.mapUniqueKeys(NextActsKey, next_acts, OnTurnKey, (new_turn_ is bool ? (bool)new_turn_ : new_turn_ != null) ? RT.vector(move) : ((IFn)ConjVar.getRawRoot()).invoke(onTurn, move));
        // :end? is copied only when the key is present, so an explicit false overwrites the
        // state's value while absence leaves it alone; merge skips the nil maps.
        object hasEnd = ((IFn)ContainsVar.getRawRoot()).invoke(compatibleEffects, EndKey);
        // In merge, later maps win: state, then next-acts/on-turn, then :end?, then :players.
        // Players become a vector and each [pos data] is merged in, e.g. [{:cards [3]} {:cards
        // [5]}] with {1 {:score 2}} gives [{:cards [3]} {:cards [5] :score 2}]; the attached
        // metadata does not change the reducer.
        return ((IFn)MergeVar.getRawRoot()).invoke(state, baseChanges, (hasEnd is bool ? (bool)hasEnd : hasEnd != null) ? RT.mapUniqueKeys(EndKey, end_) : null, ((IFn)SeqVar.getRawRoot()).invoke(merge_players) != null ? RT.mapUniqueKeys(PlayersKey, ((IFn)ReduceVar.getRawRoot()).invoke(((IObj)new PlayerEntryMerger()).withMeta(RT.mapUniqueKeys(LineKey, 973, ColumnKey, 33, SourceSpanKey, RT.mapUniqueKeys(StartLineKey, 973, StartColumnKey, 33, EndLineKey, 974, EndColumnKey, 67))), ((IFn)VecVar.getRawRoot()).invoke(players), merge_players)) : null);
    }

    /// <summary>
    /// Only the two-argument (state move) form is reported.
    /// </summary>
    public override bool HasArity(int i)
    {
        if (i != 2)
        {
            return false;
        }
        return true;
    }

    internal static Keyword StartLineKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword OnTurnKey;
    internal static Keyword EndKey;
    internal static Keyword InvalidActKey;
    internal static Keyword NewTurnKey;
    internal static Keyword EndColumnKey;
    internal static Keyword PosKey;
    internal static Keyword ActKey;
    internal static Keyword RulesKey;
    internal static Keyword AllowActsKey;
    internal static Keyword CompatibleEffectsKey;
    internal static Keyword ColumnKey;
    internal static Keyword ReasonKey;
    internal static Keyword NextActsKey;
    internal static Keyword LineKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;
    internal static Keyword PlayersKey;
    internal static Keyword MergePlayersKey;
    internal static Var ConjVar;
    internal static Var ContainsVar;
    internal static Var ReduceVar;
    internal static Var SeqVar;
    internal static Var UpdateVar;
    internal static Var NthVar;
    internal static Var IsSeqVar;
    internal static Var AssertExVar;
    internal static Var VecVar;
    internal static Var MergeVar;
}
