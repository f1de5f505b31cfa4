/*
 * Binds the game-flow-content var to a five-argument function that brings the shown game up to
 * date with the game's sn-numbered operations. GameSyncFunction first checks, with
 * NthEqualsPredicate, that the sorted sns run without a gap from 0. On a gap it hands off to
 * sync-game-full. Otherwise it reduces GameAdvanceOperation over every sn after the shown one,
 * threading a [sn state events] vector. Each step takes or computes the state for its sn, derives
 * the table events, and tags them through HistoryStateUpdater. The result stores the last sn and
 * state as the shown game and carries all accumulated events.
 */
using System;
using clojure.lang;

namespace a.integrated_client.design.game
{
    public static class game_flow_expr_7
    {
        /// <summary>
        /// Each call creates a fresh GameSyncFunction and rebinds the var's root. Anything that
        /// reads the var's root afterwards gets the new instance.
        /// </summary>
        public static void eval()
        {
            // The {:rettag nil} metadata goes on the function object, not the var. The value
            // returned by withMeta is what becomes the root.
            var f_90 = ((IObj)((IObj)new GameSyncFunction()).withMeta((IPersistentMap)
                                    ((APersistentMap)RT.mapUniqueKeys(new object[]{
                                        Keyword.intern(null, "rettag"), null}
                                ))));
            // RT.var interns the namespace and var when they do not exist yet, so this binding
            // does not depend on a Clojure-side definition running first.
            Var v_91 = RT.var("nornerio.integrated-client.design.game.game-flow", "game-flow-content");
            v_91.bindRoot(f_90);
            // The arglists entry mirrors GameSyncFunction.invoke's five parameters: ctx, then
            // game-id, game, operations and trigger-event. ctx is read through namespaced keys;
            // invoke looks up, for example, :design/showed-game-sn and :card-game/f-server-url.
            // The remaining entries are descriptive metadata only.
            v_91.setMeta((IPersistentMap)((APersistentMap)RT.mapUniqueKeys(new object[]{
                Keyword.intern(null, "arglists"), PersistentList.create(new []{
                    (APersistentVector)RT.vector(new object[]{
                        (APersistentMap)RT.mapUniqueKeys(new object[]{
                            (Keyword)Keyword.intern("card-game", "keys")
                            , (APersistentVector)RT.vector(new[]{(Symbol)Symbol.intern(null, "f-server-url")})
                            , (Keyword)Keyword.intern("design", "keys")
                            , (APersistentVector)RT.vector(new[]{
                                (Symbol)Symbol.intern(null, "showed-game-sn")
                                , (Symbol)Symbol.intern(null, "showed-game-state")
                                , (Symbol)Symbol.intern(null, "syncing-game-sn")
                                , (Symbol)Symbol.intern(null, "f-advance-game")
                                , (Symbol)Symbol.intern(null, "f-next-positions")
                                , (Symbol)Symbol.intern(null, "f-on-turn-moves")
                                , (Symbol)Symbol.intern(null, "f-sub-game-end?")
                                , (Symbol)Symbol.intern(null, "f-game-end?")})}),
                        (Symbol)Symbol.intern(null, "game-id")
                        , (Symbol)Symbol.intern(null, "game")
                        , (Symbol)Symbol.intern(null, "operations")
                        , (Symbol)Symbol.intern(null, "trigger-event")}),
                }), 
                Keyword.intern(null, "doc"), "牌局内容。从开局到结束，包括结算", 
                Keyword.intern(null, "source-span"), (APersistentMap)RT.mapUniqueKeys(new object[]{
                    Keyword.intern(null, "start-line"), 141,
                    Keyword.intern(null, "start-column"), 2,
                    Keyword.intern(null, "end-line"), 254,
                    Keyword.intern(null, "end-column"), 68}),
                Keyword.intern(null, "column"), 2,
                Keyword.intern(null, "line"), 141,
                Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow.clj"
            })));
        }
    }
}

/// <summary>
/// Predicate for take-while over (range n). It is true when the sorted sn vector in Source holds
/// exactly i at position i. For Source [0 1 2 4], indexes 0, 1 and 2 pass, and 3 fails because nth
/// yields 4.
/// </summary>
public class NthEqualsPredicate : AFunction
{
    internal static Var EqualsVar;

    internal static Var NthVar;

    /// <summary>
    /// Set through an object initializer by GameSyncFunction before take-while runs, and read on
    /// every call.
    /// </summary>
    internal object Source;

    /// <summary>
    /// Resolves the core vars once for the type. invoke still reads each var's current root on
    /// every call.
    /// </summary>
    static NthEqualsPredicate()
    {
        EqualsVar = RT.var("clojure.core", "=");
        NthVar = RT.var("clojure.core", "nth");
    }

    /// <summary>
    /// nth is called without a default, so the index must stay below the count of Source. The
    /// caller guarantees this by only feeding (range (count Source)).
    /// </summary>
    public override object invoke(object index)
    {
        return ((IFn)EqualsVar.getRawRoot()).invoke(index, ((IFn)NthVar.getRawRoot()).invoke(Source, index));
    }

    /// <summary>
    /// Reports only the one-argument arity, matching the single invoke overload.
    /// </summary>
    public override bool HasArity(int n)
    {
        {
            if (n == 1)
            {
                return (true);
            }
        }
        return false;
    }
}

/// <summary>
/// Mapped over the events built for one sn. It stamps each event with the state reached at that sn
/// and with whether the triggering update was an :op-id/game-ops one.
/// </summary>
public class HistoryStateUpdater : AFunction
{
    internal static Keyword InGameHistoryKey;

    internal static Keyword StateKey;

    internal static Keyword GameOpsKey;

    internal static Var AssocVar;

    internal static Var EqualsVar;

    /// <summary>
    /// The trigger event's :op-id. It is compared with :op-id/game-ops to produce
    /// :in-game-history?.
    /// </summary>
    internal object GameOps;

    /// <summary>
    /// The state after the current sn's operation, shared by all events of that sn.
    /// </summary>
    internal object NewState;

    static HistoryStateUpdater()
    {
        InGameHistoryKey = Keyword.intern(null, "in-game-history?");
        StateKey = Keyword.intern(null, "state");
        GameOpsKey = Keyword.intern("op-id", "game-ops");
        AssocVar = RT.var("clojure.core", "assoc");
        EqualsVar = RT.var("clojure.core", "=");
    }

    public override object invoke(object op)
    {
        // assoc overwrites any :in-game-history? or :state the event already had. With GameOps
        // :op-id/game-ops, {:event-id :game-flow/turn-finish} becomes {:event-id
        // :game-flow/turn-finish :in-game-history? true :state s}.
        return ((IFn)AssocVar.getRawRoot()).invoke(op, InGameHistoryKey, ((IFn)EqualsVar.getRawRoot()).invoke(GameOpsKey, GameOps), StateKey, NewState);
    }

    public override bool HasArity(int n)
    {
        {
            if (n == 1)
            {
                return (true);
            }
        }
        return false;
    }
}

/// <summary>
/// Reducing function for one sn. It takes the accumulator [sn state events] and the next sn, and
/// returns the same shape for that sn. GameSyncFunction sets its instance fields once per sync, and
/// every step of that reduce shares them.
/// </summary>
public class GameAdvanceOperation : AFunction
{
    internal static Keyword TurnFinishedKey;

    internal static Keyword GameFlowNextPositionsKey;

    internal static Keyword StatePredicateKey;

    internal static Keyword AdvanceKey;

    internal static Keyword InGameHistoryKey;

    internal static Keyword EventIdKey;

    internal static Keyword TurnFinishEventKey;

    internal static Keyword AdvanceErrorKey;

    internal static Keyword CountdownEventKey;

    internal static Keyword MoneyChangeKey;

    internal static Keyword NextOpKey;

    internal static Keyword NextPositionsKey;

    internal static Keyword MoveKey;

    internal static Keyword StateKey;

    internal static Keyword OpKey;

    internal static Keyword ActKey;

    internal static Keyword GameOpsKey;

    internal static Keyword GameEndEventKey;

    internal static Keyword ReasonKey;

    internal static Keyword GameFinishKey;

    internal static Keyword CountdownKey;

    internal static Keyword NextSnKey;

    internal static Keyword OptsKey;

    internal static Keyword SnKey;

    internal static Keyword GameFinishBalanceKey;

    internal static Keyword SubGameEndEventKey;

    internal static Var ConcatVar;

    internal static Var NameVar;

    internal static Var AssocVar;

    internal static Var KeywordVar;

    internal static Var IncVar;

    internal static Var SeqVar;

    internal static Var EqualsVar;

    internal static Var FilterVar;

    internal static Var MapVar;

    internal static Var ExInfoVar;

    internal static Var NthVar;

    internal static Var SomeVar;

    internal static Var SeqPredicateVar;

    /// <summary>
    /// Map from sn to operation. The caller only steps through sns known to be present, so lookups
    /// here find an entry.
    /// </summary>
    internal object operations;

    /// <summary>
    /// The ctx's :design/f-advance-game. It is called as (previous-state, opts), and only when opts
    /// carries no truthy :state.
    /// </summary>
    internal object AdvanceFn;

    /// <summary>
    /// The ctx's :design/f-sub-game-end?. Its answer on the new state chooses between the
    /// next-positions event and the sub-game-end event.
    /// </summary>
    internal object IsDoneFn;

    /// <summary>
    /// The ctx's :design/f-on-turn-moves. Only the :turn-finish? entry of its result is read.
    /// </summary>
    internal object TurnFinishedFn;

    internal object NextPositionsFn;

    /// <summary>
    /// Supplies the :countdown map keyed by sn and the :game-money-change map read for the balance
    /// event.
    /// </summary>
    internal object game;

    internal object IsGameEndFn;

    /// <summary>
    /// Copied into each HistoryStateUpdater's GameOps.
    /// </summary>
    internal object GameOpsSource;

    /// <summary>
    /// Interns every keyword and resolves every core var once for the type; instances only read
    /// them.
    /// </summary>
    static GameAdvanceOperation()
    {
        TurnFinishedKey = Keyword.intern(null, "turn-finish?");
        GameFlowNextPositionsKey = Keyword.intern("game-flow", "next-positions");
        StatePredicateKey = Keyword.intern(null, "state?");
        AdvanceKey = Keyword.intern(null, "advance");
        InGameHistoryKey = Keyword.intern(null, "in-game-history?");
        EventIdKey = Keyword.intern(null, "event-id");
        TurnFinishEventKey = Keyword.intern("game-flow", "turn-finish");
        AdvanceErrorKey = Keyword.intern(null, "game-advance-error");
        CountdownEventKey = Keyword.intern("game-flow", "countdown");
        MoneyChangeKey = Keyword.intern(null, "game-money-change");
        NextOpKey = Keyword.intern(null, "next-op");
        NextPositionsKey = Keyword.intern(null, "next-positions");
        MoveKey = Keyword.intern(null, "move");
        StateKey = Keyword.intern(null, "state");
        OpKey = Keyword.intern(null, "op");
        ActKey = Keyword.intern(null, "act");
        GameOpsKey = Keyword.intern("op-id", "game-ops");
        GameEndEventKey = Keyword.intern("game-flow", "game-end");
        ReasonKey = Keyword.intern(null, "reason");
        GameFinishKey = Keyword.intern(null, "game-finish");
        CountdownKey = Keyword.intern(null, "countdown");
        NextSnKey = Keyword.intern(null, "next-sn");
        OptsKey = Keyword.intern(null, "opts");
        SnKey = Keyword.intern(null, "sn");
        GameFinishBalanceKey = Keyword.intern("game-flow", "game-finish-balance");
        SubGameEndEventKey = Keyword.intern("game-flow", "sub-game-end");
        ConcatVar = RT.var("clojure.core", "concat");
        NameVar = RT.var("clojure.core", "name");
        AssocVar = RT.var("clojure.core", "assoc");
        KeywordVar = RT.var("clojure.core", "keyword");
        IncVar = RT.var("clojure.core", "inc");
        SeqVar = RT.var("clojure.core", "seq");
        EqualsVar = RT.var("clojure.core", "=");
        FilterVar = RT.var("clojure.core", "filter");
        MapVar = RT.var("clojure.core", "map");
        ExInfoVar = RT.var("clojure.core", "ex-info");
        NthVar = RT.var("clojure.core", "nth");
        SomeVar = RT.var("clojure.core", "some?");
        SeqPredicateVar = RT.var("clojure.core", "seq?");
    }

    /// <summary>
    /// Example: step [4 s4 events], sn 5, operation {:op :advance :opts {:act :discard}}.
    /// AdvanceFn(s4, opts) gives s5, the new events start with {:event-id :game-move/discard :move
    /// opts}, and the result is [5 s5 (concat events new)].
    /// </summary>
    public APersistentVector invokeTyped(object step, object sn)
    {
        // Index 0 of the step, the previous sn, is not read. previousState is null when ctx has no
        // shown state, and it reaches AdvanceFn as it is.
        object previousState = ((IFn)NthVar.getRawRoot()).invoke(step, 1L, null);
        object ops = ((IFn)NthVar.getRawRoot()).invoke(step, 2L, null);

        object operation = RT.get(operations, sn);
        // An operation stored as a seq of alternating keys and values, such as (:op :advance :opts
        // {...}), is turned into a hash map so the :op and :opts lookups work. A map is used as it
        // is.
        if (RT.booleanCast(((IFn)SeqPredicateVar.getRawRoot()).invoke(operation)))
        {
            operation = PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)operation));
        }
        object op = RT.get(operation, OpKey);
        object opts = RT.get(operation, OptsKey);

        // When opts carries a truthy :state, that state is taken directly and the previous state
        // is ignored. Only a null or false :state leads to AdvanceFn.
        object state = ((IFn)StateKey).invoke(opts);
        if (!RT.booleanCast(state))
        {
            // Any exception from AdvanceFn is rethrown as ex-info "advance-error". The info holds
            // :reason :game-advance-error, the failing operation under :next-op, and :state?
            // telling whether a previous state existed, with the caught exception as cause. The
            // whole reduce, and so the sync, stops there.
            try
            {
                state = ((IFn)AdvanceFn).invoke(previousState, opts);
            }
            catch (Exception ex)
            {
                throw (Exception)((IFn)ExInfoVar.getRawRoot()).invoke("advance-error", RT.mapUniqueKeys(
                    ReasonKey, AdvanceErrorKey,
                    NextOpKey, operation,
                    StatePredicateKey, RT.booleanCast(((IFn)SomeVar.getRawRoot()).invoke(previousState))), ex);
            }
        }

        object act = ((IFn)ActKey).invoke(opts);
        // The end predicates see the new state, so every event describes the position after this
        // sn's operation.
        bool subGameEnded = RT.booleanCast(((IFn)IsDoneFn).invoke(state));
        bool isAdvance = RT.booleanCast(((IFn)EqualsVar.getRawRoot()).invoke(AdvanceKey, op));

        // The slots fix the event order: move, turn finish, next positions, countdown, sub-game
        // end, game end, finish balance. Empty slots stay null and are dropped later, so listeners
        // receive events in this order.
        object[] events = new object[7];
        // Only :advance operations with a truthy :act get a move event. keyword with two strings
        // builds a namespaced keyword, so act :discard gives :game-move/discard.
        events[0] = isAdvance && RT.booleanCast(act)
            ? RT.mapUniqueKeys(EventIdKey, (Keyword)((IFn)KeywordVar.getRawRoot()).invoke("game-move", (string)((IFn)NameVar.getRawRoot()).invoke(act)), MoveKey, opts)
            : null;
        // A turn-finish event needs an :advance operation and a truthy :turn-finish? in
        // TurnFinishedFn's result for the new state.
        events[1] = isAdvance && RT.booleanCast(((IFn)TurnFinishedKey).invoke(((IFn)TurnFinishedFn).invoke(state)))
            ? RT.mapUniqueKeys(EventIdKey, TurnFinishEventKey)
            : null;
        // Slots 2 and 4 exclude each other, so each sn yields exactly one of next positions or
        // sub-game end. next-sn is sn + 1, so sn 5 gives :next-sn 6.
        events[2] = subGameEnded
            ? null
            : RT.mapUniqueKeys(EventIdKey, GameFlowNextPositionsKey, SnKey, sn, NextSnKey, ((IFn)IncVar.getRawRoot()).invoke(sn), NextPositionsKey, ((IFn)NextPositionsFn).invoke(state));
        // The countdown is looked up by sn in the game's :countdown map, independent of the
        // operation. A missing entry or a missing map gives null, so no event.
        object countdown = RT.get(((IFn)CountdownKey).invoke(game), sn);
        events[3] = RT.booleanCast(countdown)
            ? RT.mapUniqueKeys(EventIdKey, CountdownEventKey, CountdownKey, countdown)
            : null;
        events[4] = subGameEnded
            ? RT.mapUniqueKeys(EventIdKey, SubGameEndEventKey)
            : null;
        // IsGameEndFn is called twice on the same state, once here and once for slot 6.
        events[5] = RT.booleanCast(((IFn)IsGameEndFn).invoke(state))
            ? RT.mapUniqueKeys(EventIdKey, GameEndEventKey)
            : null;
        // The balance event needs the game end and also a truthy :game-finish inside the game's
        // :game-money-change map.
        events[6] = RT.booleanCast(((IFn)IsGameEndFn).invoke(state)) && RT.booleanCast(((IFn)GameFinishKey).invoke(((IFn)MoneyChangeKey).invoke(game)))
            ? RT.mapUniqueKeys(EventIdKey, GameFinishBalanceKey)
            : null;

        // A new updater is made per sn because NewState differs for each step.
        HistoryStateUpdater updater = new HistoryStateUpdater();
        updater.GameOps = GameOpsSource;
        updater.NewState = state;
        // filter some? drops the null slots. concat keeps earlier steps' events first and is lazy,
        // so across the reduce the events build up as nested lazy sequences.
        object newOps = ((IFn)ConcatVar.getRawRoot()).invoke(ops, ((IFn)MapVar.getRawRoot()).invoke(updater, ((IFn)FilterVar.getRawRoot()).invoke(SomeVar.getRawRoot(), RT.vector(events))));
        // The result has the accumulator's shape, so reduce can pass it straight to the next sn.
        return (APersistentVector)RT.vector(sn, state, newOps);
    }

    /// <summary>
    /// The two-argument call that reduce makes for each sn.
    /// </summary>
    public override object invoke(object step, object sn)
    {
        return invokeTyped(step, sn);
    }

    /// <summary>
    /// Reports only the two-argument arity, matching the invoke overload.
    /// </summary>
    public override bool HasArity(int n)
    {
        {
            if (n == 2)
            {
                return (true);
            }
        }
        return false;
    }
}

/// <summary>
/// Holds no instance state. Per-call data comes in through invoke's five arguments and goes into
/// the GameAdvanceOperation built for that call.
/// </summary>
public class GameSyncFunction : AFunction
{
    internal static Keyword GameIdKey;
    internal static Keyword TurnFinishedKey;
    internal static Keyword GameFlowNextPositionsKey;
    internal static Keyword StatePredicateKey;
    internal static Keyword AdvanceKey;
    internal static Keyword HyperlinkTypeKey;
    internal static Keyword InGameHistoryKey;
    internal static Keyword EventIdKey;
    internal static Keyword TurnFinishEventKey;
    internal static Keyword StartLineKey;
    internal static Keyword AdvanceErrorKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword CountdownEventKey;
    internal static Keyword MoneyChangeKey;
    internal static Keyword NextOpKey;
    internal static Keyword NewKey;
    internal static Keyword EventsKey;
    internal static Keyword ShowedGameStateKey;
    internal static Keyword NextPositionsKey;
    internal static Keyword FSubGameEndKey;
    internal static Keyword EndColumnKey;
    internal static Keyword MoveKey;
    internal static Keyword StateKey;
    internal static Keyword UpdateTypeKey;
    internal static Keyword OpKey;
    internal static Keyword ManagedFlowKey;
    internal static Keyword ServerUrlKey;
    internal static Keyword ActKey;
    internal static Keyword SyncingGameSnKey;
    internal static Keyword GameOpsKey;
    internal static Keyword GameEndEventKey;
    internal static Keyword ColumnKey;
    internal static Keyword DesignSyncingGameSnKey;
    internal static Keyword ShowedGameKey;
    internal static Keyword GameMoneyChangesKey;
    internal static Keyword FOnTurnMovesKey;
    internal static Keyword ReasonKey;
    internal static Keyword ManagedPredicateKey;
    internal static Keyword ManagedOpKey;
    internal static Keyword DbAssocKey;
    internal static Keyword LineKey;
    internal static Keyword GameFinishKey;
    internal static Keyword CountdownKey;
    internal static Keyword NextSnKey;
    internal static Keyword DataSyncHyperlinkKey;
    internal static Keyword OptsKey;
    internal static Keyword GameLatestOpKey;
    internal static Keyword DataSyncKey;
    internal static Keyword DeltaKey;
    internal static Keyword FServerUrlKey;
    internal static Keyword GameUpdatedEventKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;
    internal static Keyword ManagedKey;
    internal static Keyword ShowedGameSnKey;
    internal static Keyword FGameEndKey;
    internal static Keyword SnKey;
    internal static Keyword DbTxKey;
    internal static Keyword FAdvanceGameKey;
    internal static Keyword OnCancelKey;
    internal static Keyword GameFinishBalanceKey;
    internal static Keyword OpIdKey;
    internal static Keyword FNextPositionsKey;
    internal static Keyword OldKey;
    internal static Keyword SubGameEndEventKey;
    internal static Var NotEmptyVar;
    internal static Var ConcatVar;
    internal static Var NameVar;
    internal static Var RangeVar;
    internal static Var AssocVar;
    internal static Var ReduceVar;
    internal static Var NotVar;
    internal static Var KeywordVar;
    internal static Var SyncGameFullVar;
    internal static Var KeysVar;
    internal static Var IncVar;
    internal static Var SeqVar;
    internal static Var EqualsVar;
    internal static Var NotEqualsVar;
    internal static Var UpdateVar;
    internal static Var FilterVar;
    internal static Var MapVar;
    internal static Var ExInfoVar;
    internal static Var NthVar;
    internal static Var SomeVar;
    internal static Var SeqPredicateVar;
    internal static Var TakeWhileVar;
    internal static Var FirstVar;
    internal static Var LastVar;

    static GameSyncFunction()
    {
        GameIdKey = Keyword.intern(null, "game-id");
        TurnFinishedKey = Keyword.intern(null, "turn-finish?");
        GameFlowNextPositionsKey = Keyword.intern("game-flow", "next-positions");
        StatePredicateKey = Keyword.intern(null, "state?");
        AdvanceKey = Keyword.intern(null, "advance");
        HyperlinkTypeKey = Keyword.intern("hyperlink", "type");
        InGameHistoryKey = Keyword.intern(null, "in-game-history?");
        EventIdKey = Keyword.intern(null, "event-id");
        TurnFinishEventKey = Keyword.intern("game-flow", "turn-finish");
        StartLineKey = Keyword.intern(null, "start-line");
        AdvanceErrorKey = Keyword.intern(null, "game-advance-error");
        SourceSpanKey = Keyword.intern(null, "source-span");
        CountdownEventKey = Keyword.intern("game-flow", "countdown");
        MoneyChangeKey = Keyword.intern(null, "game-money-change");
        NextOpKey = Keyword.intern(null, "next-op");
        NewKey = Keyword.intern(null, "new");
        EventsKey = Keyword.intern(null, "events");
        ShowedGameStateKey = Keyword.intern("design", "showed-game-state");
        NextPositionsKey = Keyword.intern(null, "next-positions");
        FSubGameEndKey = Keyword.intern("design", "f-sub-game-end?");
        EndColumnKey = Keyword.intern(null, "end-column");
        MoveKey = Keyword.intern(null, "move");
        StateKey = Keyword.intern(null, "state");
        UpdateTypeKey = Keyword.intern(null, "update-type");
        OpKey = Keyword.intern(null, "op");
        ManagedFlowKey = Keyword.intern("game-flow", "managed");
        ServerUrlKey = Keyword.intern(null, "server-url");
        ActKey = Keyword.intern(null, "act");
        SyncingGameSnKey = Keyword.intern("nornerio.integrated-client.design.game.game-flow", "syncing-game-sn");
        GameOpsKey = Keyword.intern("op-id", "game-ops");
        GameEndEventKey = Keyword.intern("game-flow", "game-end");
        ColumnKey = Keyword.intern(null, "column");
        DesignSyncingGameSnKey = Keyword.intern("design", "syncing-game-sn");
        ShowedGameKey = Keyword.intern("nornerio.integrated-client.design.game.game-flow", "showed-game");
        GameMoneyChangesKey = Keyword.intern("op-id", "game-money-changes");
        FOnTurnMovesKey = Keyword.intern("design", "f-on-turn-moves");
        ReasonKey = Keyword.intern(null, "reason");
        ManagedPredicateKey = Keyword.intern(null, "managed?");
        ManagedOpKey = Keyword.intern("op-id", "managed");
        DbAssocKey = Keyword.intern("db", "assoc");
        LineKey = Keyword.intern(null, "line");
        GameFinishKey = Keyword.intern(null, "game-finish");
        CountdownKey = Keyword.intern(null, "countdown");
        NextSnKey = Keyword.intern(null, "next-sn");
        DataSyncHyperlinkKey = Keyword.intern("hyperlink.type", "data-sync");
        OptsKey = Keyword.intern(null, "opts");
        GameLatestOpKey = Keyword.intern("op-id", "game-latest");
        DataSyncKey = Keyword.intern(null, "data-sync");
        DeltaKey = Keyword.intern(null, "delta");
        FServerUrlKey = Keyword.intern("card-game", "f-server-url");
        GameUpdatedEventKey = Keyword.intern("event-id", "game-updated");
        EndLineKey = Keyword.intern(null, "end-line");
        StartColumnKey = Keyword.intern(null, "start-column");
        ManagedKey = Keyword.intern(null, "managed");
        ShowedGameSnKey = Keyword.intern("design", "showed-game-sn");
        FGameEndKey = Keyword.intern("design", "f-game-end?");
        SnKey = Keyword.intern(null, "sn");
        DbTxKey = Keyword.intern(null, "db-tx");
        FAdvanceGameKey = Keyword.intern("design", "f-advance-game");
        OnCancelKey = Keyword.intern(null, "on-cancel");
        GameFinishBalanceKey = Keyword.intern("game-flow", "game-finish-balance");
        OpIdKey = Keyword.intern(null, "op-id");
        FNextPositionsKey = Keyword.intern("design", "f-next-positions");
        OldKey = Keyword.intern(null, "old");
        SubGameEndEventKey = Keyword.intern("game-flow", "sub-game-end");
        NotEmptyVar = RT.var("clojure.core", "not-empty");
        ConcatVar = RT.var("clojure.core", "concat");
        NameVar = RT.var("clojure.core", "name");
        RangeVar = RT.var("clojure.core", "range");
        AssocVar = RT.var("clojure.core", "assoc");
        ReduceVar = RT.var("clojure.core", "reduce");
        NotVar = RT.var("clojure.core", "not");
        KeywordVar = RT.var("clojure.core", "keyword");
        SyncGameFullVar = RT.var("nornerio.integrated-client.design.game.game-flow", "sync-game-full");
        KeysVar = RT.var("clojure.core", "keys");
        IncVar = RT.var("clojure.core", "inc");
        SeqVar = RT.var("clojure.core", "seq");
        EqualsVar = RT.var("clojure.core", "=");
        NotEqualsVar = RT.var("clojure.core", "not=");
        UpdateVar = RT.var("clojure.core", "update");
        FilterVar = RT.var("clojure.core", "filter");
        MapVar = RT.var("clojure.core", "map");
        ExInfoVar = RT.var("clojure.core", "ex-info");
        NthVar = RT.var("clojure.core", "nth");
        SomeVar = RT.var("clojure.core", "some?");
        SeqPredicateVar = RT.var("clojure.core", "seq?");
        TakeWhileVar = RT.var("clojure.core", "take-while");
        FirstVar = RT.var("clojure.core", "first");
        LastVar = RT.var("clojure.core", "last");
    }

    /// <summary>
    /// Applies the current root of a var to an argument array, so later rebinding of the var is
    /// honoured.
    /// </summary>
    static object Call(Var v, params object[] args) => ((IFn)v.getRawRoot()).applyTo(RT.seq(args));

    /// <summary>
    /// Shows the game's operations that came after the shown one: each is replayed through the
    /// design's game fns into the table events (move, turn finish, next positions, countdown, ends,
    /// balance), and the last one becomes the shown game. Nothing runs while a full sync is under
    /// way. Operations are kept from sn 0; where one is missing before the newest, the game is
    /// synced again from the first missing sn. A :managed update also tells the table the seats'
    /// managed states, {seat {:managed? ..}}, with the hyperlink that cancels the player's (the
    /// managed op with managed false).
    /// </summary>
    public override object invoke(object ctx, object gameId, object game, object operations, object triggerEvent)
    {
        // Returns null rather than an empty map, so the caller gets neither a transaction nor any
        // events, not even the managed ones.
        if (RT.booleanCast(RT.get(ctx, DesignSyncingGameSnKey)))
            return null;
        object showedSn = RT.get(ctx, ShowedGameSnKey);
        // The managed event is built before the gap and range checks, so it goes out on every
        // later return path. That holds whether the sync is handed off, nothing new is found, or
        // operations are replayed.
        object managedEvents = Util.equiv(ManagedKey, RT.get(triggerEvent, UpdateTypeKey))
            ? RT.vector(RT.mapUniqueKeys(EventIdKey, ManagedFlowKey, ManagedKey, RT.get(game, ManagedKey),
                OnCancelKey, RT.mapUniqueKeys(HyperlinkTypeKey, DataSyncHyperlinkKey, DataSyncKey, RT.vector(RT.mapUniqueKeys(OpIdKey, ManagedOpKey,
                    GameIdKey, gameId, ServerUrlKey, ((IFn)RT.get(ctx, FServerUrlKey)).invoke(game), ManagedKey, false)))))
            : null;
        // Sorting the operation keys puts the sns in order. An empty operations map gives an empty
        // vector.
        object sns = ((IFn)RT.var("clojure.core", "vec").getRawRoot()).invoke(((IFn)RT.var("clojure.core", "sort").getRawRoot()).invoke(Call(KeysVar, operations)));
        // Keeps the prefix of indexes i where sns[i] = i, that is, the run from 0 without gaps.
        // sns [0 1 2 4] gives (0 1 2).
        object contiguous = Call(TakeWhileVar, new NthEqualsPredicate { Source = sns }, Call(RangeVar, RT.count(sns)));
        // In Clojure 0 is truthy, so a shown sn of 0 makes from 1. Only a null showed sn starts
        // from 0.
        object from = RT.booleanCast(showedSn) ? Call(IncVar, showedSn) : (object)0L;
        // A shorter prefix means a gap, and its count is the first missing sn: 3 for [0 1 2 4].
        // That sn goes to sync-game-full with the managed events. sns that do not start at 0, such
        // as [1 2], give count 0, so they also sync from 0.
        if (RT.count(contiguous) < RT.count(sns))
            return Call(SyncGameFullVar, RT.mapUniqueKeys(EventsKey, managedEvents), gameId,
                ((IFn)RT.get(ctx, FServerUrlKey)).invoke(game), (long)RT.count(contiguous));
        // The newest gap-free sn, or null when operations is empty, since last of an empty seq is
        // null.
        object to = Call(LastVar, contiguous);
        // Nothing new to replay: either there are no operations, or everything up to to is already
        // shown. A shown sn 5 with sns 0 to 5 gives from 6 and to 5.
        if (to == null || Numbers.lt(to, from))
            return managedEvents == null ? null : RT.mapUniqueKeys(EventsKey, managedEvents);
        // Copies the ctx's design fns and the trigger's :op-id into one step object, which every
        // sn of this reduce reuses.
        var step = new GameAdvanceOperation
        {
            operations = operations,
            game = game,
            AdvanceFn = RT.get(ctx, FAdvanceGameKey),
            IsDoneFn = RT.get(ctx, FSubGameEndKey),
            TurnFinishedFn = RT.get(ctx, FOnTurnMovesKey),
            NextPositionsFn = RT.get(ctx, FNextPositionsKey),
            IsGameEndFn = RT.get(ctx, FGameEndKey),
            GameOpsSource = RT.get(triggerEvent, OpIdKey),
        };
        // Replays from to to inclusive; range excludes its end, hence the inc. The seed is the
        // shown sn, the shown state and no events. A shown sn 2 with sns 0 to 5 runs steps 3, 4
        // and 5 and ends with [5 s5 events].
        object shown = Call(ReduceVar, step, RT.vector(showedSn, RT.get(ctx, ShowedGameStateKey), PersistentVector.EMPTY), Call(RangeVar, from, Call(IncVar, to)));
        // A single :db/assoc transaction stores the last step's sn and state under ::showed-game.
        // The managed events come first, followed by the replayed events in sn order.
        return RT.mapUniqueKeys(
            DbTxKey, RT.vector(RT.vector(DbAssocKey, ShowedGameKey, RT.mapUniqueKeys(SnKey, RT.nth(shown, 0), StateKey, RT.nth(shown, 1)))),
            EventsKey, Call(ConcatVar, managedEvents, RT.nth(shown, 2)));
    }

    /// <summary>
    /// Reports only the five-argument arity that invoke overrides.
    /// </summary>
    public override bool HasArity(int n)
    {
        {
            if (n == 5)
            {
                return (true);
            }
        }
        return false;
    }
}
