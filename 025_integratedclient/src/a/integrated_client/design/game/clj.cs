/*
 * Builds game-flow handler functions and installs each one as the root value of a named Clojure
 * var, together with arglists, doc and source-span metadata. Each handler takes two arguments, a
 * context or state value and an event map, and returns plain Clojure data describing follow-up
 * work: view hyperlinks, events to dispatch, database transactions or data syncs. PerformStopFn
 * turns a finished new-game-finish perform into a :game-flow/game-show-finish event that carries
 * the current showing game id. NewGameShowFinishFn emits a clear-showing-game-id event for its
 * game id, and ClearShowingGameIdFn checks that id against state before clearing it. Handlers read
 * other vars' roots on every call, so each game_flow_expr_N.eval must run before its var is
 * invoked.
 */
using clojure.lang;
namespace a.integrated_client.design.game {
    public static class game_flow_expr_12 {
        public static void eval() {
            // RT.var finds or creates the var in its namespace, so this line works even if nothing
            // has defined the var yet; bindRoot then replaces any earlier root.
            Var handlerVar = RT.var("nornerio.integrated-client.design.game.game-flow", "on-scene-unloaded");
            // Installs an OnNewGameSceneReadyFn instance as the root of the on-scene-unloaded var,
            // so callers of that var reach this instance.
            handlerVar.bindRoot(new OnNewGameSceneReadyFn());
            // The arglists metadata records a two-argument shape whose second argument is a map
            // destructured for :scene-name; it is descriptive only and does not change how the
            // bound function runs.
            handlerVar.setMeta((IPersistentMap)((APersistentMap)RT.mapUniqueKeys(new object[] { Keyword.intern(null, "arglists"), PersistentList.create((System.Collections.IList)new object[] { (APersistentVector)RT.vector(new object[] { Symbol.intern(null, "_"), (APersistentMap)RT.mapUniqueKeys(new object[] { Keyword.intern(null, "keys"), (APersistentVector)RT.vector(new object[] { Symbol.intern(null, "scene-name") }) }) }) }), Keyword.intern(null, "source-span"), (APersistentMap)RT.mapUniqueKeys(new object[] { Keyword.intern(null, "start-line"), (object)316, Keyword.intern(null, "start-column"), (object)2, Keyword.intern(null, "end-line"), (object)319, Keyword.intern(null, "end-column"), (object)58 }), Keyword.intern(null, "column"), (object)2, Keyword.intern(null, "line"), (object)316, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow.clj" })));
        }
    }
}
/// <summary>
/// Builds the view hyperlink that starts the game-end perform, with the result timelines for the
/// given context attached.
/// </summary>
public class ViewGameEndFn : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword HyperlinkTypeKey;
    internal static clojure.lang.Keyword PerformIdKey;
    internal static clojure.lang.Keyword HyperlinkPerformKey;
    internal static clojure.lang.Keyword NewGameFinishPerformId;
    internal static clojure.lang.Keyword HyperlinkKey;
    internal static clojure.lang.Keyword TimelinesKey;
    internal static clojure.lang.Var GameResultTimelinesVar;
    /// <summary>
    /// Interns the keywords once per class and looks up the timelines var by name; the var's value
    /// is read later, at call time, so the var only needs a bound root by the first invoke.
    /// </summary>
    static ViewGameEndFn()
    {
        HyperlinkTypeKey = clojure.lang.Keyword.intern("hyperlink", "type");
        PerformIdKey = clojure.lang.Keyword.intern((string)null, "perform-id");
        HyperlinkPerformKey = clojure.lang.Keyword.intern("hyperlink.type", "perform");
        NewGameFinishPerformId = clojure.lang.Keyword.intern("perform-id", "new-game-finish");
        HyperlinkKey = clojure.lang.Keyword.intern((string)null, "hyperlink");
        TimelinesKey = clojure.lang.Keyword.intern((string)null, "timelines");
        GameResultTimelinesVar = clojure.lang.RT.var("nornerio.integrated-client.design.game.game-flow.game-finish", "game-result-timelines");
    }
    public ViewGameEndFn()
    {
    }
    /// <summary>
    /// The second argument is ignored; the whole result comes from context.
    /// </summary>
    public clojure.lang.APersistentMap invokeTyped(System.Object context, System.Object unused)
    {
        // Returns {:hyperlink {:hyperlink/type :hyperlink.type/perform, :perform-id
        // :perform-id/new-game-finish, :timelines (game-result-timelines context)}}. The same
        // :perform-id/new-game-finish value is what PerformStopForViewFn and PerformStopFn compare
        // against later, so changing it here breaks their match.
        return (clojure.lang.APersistentMap)((clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(new object[] { HyperlinkKey, (clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(new object[] { HyperlinkTypeKey, HyperlinkPerformKey, PerformIdKey, NewGameFinishPerformId, TimelinesKey, ((clojure.lang.IFn)GameResultTimelinesVar.getRawRoot()).invoke(context) }) }));
    }
    /// <summary>
    /// The untyped entry point that Clojure callers use; it forwards to invokeTyped, which has the
    /// concrete map return type.
    /// </summary>
    public override System.Object invoke(System.Object context, System.Object unused)
    {
        return invokeTyped(context, unused);
    }
    /// <summary>
    /// Reports support for exactly two arguments, matching the only invoke override; any other
    /// arity returns false.
    /// </summary>
    public override System.Boolean HasArity(System.Int32 arity)
    {
        if (arity != 2)
        {
            return false;
        }
        return true;
    }
}
namespace a.integrated_client.design.game {
    public static class game_flow_expr_13 {
        public static void eval() {
            // Looks up or creates the on-view-game-end var, which receives the ViewGameEndFn
            // instance below.
            Var handlerVar = RT.var("nornerio.integrated-client.design.game.game-flow", "on-view-game-end");
            handlerVar.bindRoot(new ViewGameEndFn());
            // Besides arglists [context _], the metadata carries a doc string saying this starts
            // settlement and that the game-end result goes through the view queue before it
            // becomes a view event.
            handlerVar.setMeta((IPersistentMap)((APersistentMap)RT.mapUniqueKeys(new object[] { Keyword.intern(null, "arglists"), PersistentList.create((System.Collections.IList)new object[] { (APersistentVector)RT.vector(new object[] { Symbol.intern(null, "context"), Symbol.intern(null, "_") }) }), Keyword.intern(null, "doc"), "开启结算流程，生成结果和大胜。\n  game-flow/game-end会进入视图队列，对齐时序后，转化为view-event/game-end。", Keyword.intern(null, "source-span"), (APersistentMap)RT.mapUniqueKeys(new object[] { Keyword.intern(null, "start-line"), (object)323, Keyword.intern(null, "start-column"), (object)2, Keyword.intern(null, "end-line"), (object)329, Keyword.intern(null, "end-column"), (object)73 }), Keyword.intern(null, "column"), (object)2, Keyword.intern(null, "line"), (object)323, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow.clj" })));
        }
    }
}
/// <summary>
/// Turns the balance timelines for a context into a list of timeline-register hyperlinks, one per
/// timeline.
/// </summary>
public class ViewGameFinishBalanceFn : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword HyperlinkTypeKey;
    internal static clojure.lang.Keyword HyperlinkKey;
    internal static clojure.lang.Keyword TimelineKey;
    internal static clojure.lang.Keyword TimelineRegisterKey;
    internal static clojure.lang.Var AssocFn;
    internal static clojure.lang.Var GameBalanceTimelinesVar;
    internal static clojure.lang.Var PartialFn;
    internal static clojure.lang.Var MapFn;
    /// <summary>
    /// The core functions assoc, partial and map are held as vars, and their roots are read on each
    /// call rather than captured here.
    /// </summary>
    static ViewGameFinishBalanceFn()
    {
        HyperlinkTypeKey = clojure.lang.Keyword.intern("hyperlink", "type");
        HyperlinkKey = clojure.lang.Keyword.intern((string)null, "hyperlink");
        TimelineKey = clojure.lang.Keyword.intern((string)null, "timeline");
        TimelineRegisterKey = clojure.lang.Keyword.intern("hyperlink.type", "timeline-register");
        AssocFn = clojure.lang.RT.var("clojure.core", "assoc");
        GameBalanceTimelinesVar = clojure.lang.RT.var("nornerio.integrated-client.design.game.game-flow.game-finish", "game-balance-timelines");
        PartialFn = clojure.lang.RT.var("clojure.core", "partial");
        MapFn = clojure.lang.RT.var("clojure.core", "map");
    }
    public ViewGameFinishBalanceFn()
    {
    }
    /// <summary>
    /// The second argument is unused; only context feeds the computation.
    /// </summary>
    public override System.Object invoke(System.Object context, System.Object unused)
    {
        // Calls the current root of game-balance-timelines with the context; its result must be
        // nil or something map can walk.
        System.Object timelines = ((clojure.lang.IFn)GameBalanceTimelinesVar.getRawRoot()).invoke(context);
        // Maps (partial assoc {:hyperlink/type :hyperlink.type/timeline-register} :timeline) over
        // the timelines. For timelines [t1 t2] this gives ({:hyperlink/type
        // :hyperlink.type/timeline-register, :timeline t1} {... :timeline t2}). The result is a
        // lazy sequence, so each assoc runs only when a consumer walks it. Only a nil timelines
        // value short-circuits to nil; an empty collection still yields an empty sequence.
        System.Object hyperlinks = clojure.lang.Util.identical(timelines, null) ? null : ((clojure.lang.IFn)MapFn.getRawRoot()).invoke(((clojure.lang.IFn)PartialFn.getRawRoot()).invoke(AssocFn.getRawRoot(), (clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(new object[] { HyperlinkTypeKey, TimelineRegisterKey }), TimelineKey), timelines);
        // assoc on nil makes a new one-entry map, so the result is {:hyperlink hyperlinks}. It is
        // nil only when timelines was nil, and an empty timelines collection gives {:hyperlink
        // ()}.
        return clojure.lang.Util.identical(hyperlinks, null) ? null : ((clojure.lang.IFn)AssocFn.getRawRoot()).invoke(null, HyperlinkKey, hyperlinks);
    }
    public override System.Boolean HasArity(System.Int32 arity)
    {
        if (arity != 2)
        {
            return false;
        }
        return true;
    }
}
namespace a.integrated_client.design.game {
    public static class game_flow_expr_14 {
        public static void eval() {
            // Binds on-view-game-finish-balance to the balance handler; the doc metadata says the
            // result also passes through the view queue before becoming a view event.
            Var handlerVar = RT.var("nornerio.integrated-client.design.game.game-flow", "on-view-game-finish-balance");
            handlerVar.bindRoot(new ViewGameFinishBalanceFn());
            handlerVar.setMeta((IPersistentMap)((APersistentMap)RT.mapUniqueKeys(new object[] { Keyword.intern(null, "arglists"), PersistentList.create((System.Collections.IList)new object[] { (APersistentVector)RT.vector(new object[] { Symbol.intern(null, "context"), Symbol.intern(null, "_") }) }), Keyword.intern(null, "doc"), "生成悟性结算。\n  game-flow/game-finish-balance会进入视图队列，对齐时序后，转化为view-event/game-finish-balance。", Keyword.intern(null, "source-span"), (APersistentMap)RT.mapUniqueKeys(new object[] { Keyword.intern(null, "start-line"), (object)331, Keyword.intern(null, "start-column"), (object)2, Keyword.intern(null, "end-line"), (object)337, Keyword.intern(null, "end-column"), (object)36 }), Keyword.intern(null, "column"), (object)2, Keyword.intern(null, "line"), (object)331, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow.clj" })));
        }
    }
}
/// <summary>
/// When a perform stops, this calls on-new-game-finish-done with the context, but only if that
/// perform was the new-game-finish perform.
/// </summary>
public class PerformStopForViewFn : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword PerformIdKey;
    internal static clojure.lang.Keyword NewGameFinishKey;
    internal static clojure.lang.Var SeqFn;
    internal static clojure.lang.Var EqualsFn;
    internal static clojure.lang.Var IsSeqFn;
    internal static clojure.lang.Var OnNewGameFinishDoneVar;
    static PerformStopForViewFn()
    {
        PerformIdKey = clojure.lang.Keyword.intern((string)null, "perform-id");
        NewGameFinishKey = clojure.lang.Keyword.intern("perform-id", "new-game-finish");
        SeqFn = clojure.lang.RT.var("clojure.core", "seq");
        EqualsFn = clojure.lang.RT.var("clojure.core", "=");
        IsSeqFn = clojure.lang.RT.var("clojure.core", "seq?");
        OnNewGameFinishDoneVar = clojure.lang.RT.var("nornerio.integrated-client.design.game.game-flow.game-finish", "on-new-game-finish-done");
    }
    public PerformStopForViewFn()
    {
    }
    /// <summary>
    /// Follows Clojure map destructuring for eventData: if it is a seq, its alternating keys and
    /// values are first poured into a hash map; otherwise it is used as it is.
    /// </summary>
    public override System.Object invoke(System.Object ctx, System.Object eventData)
    {
        System.Object data = eventData;
        System.Object isSeq = ((clojure.lang.IFn)IsSeqFn.getRawRoot()).invoke(data);
        // The "x is bool ? (bool)x : x != null" test is Clojure truthiness, where only false and
        // nil count as false. A seq such as (:perform-id :perform-id/new-game-finish) becomes a
        // one-entry map; a seq with an odd number of items makes the hash-map construction throw.
        System.Object dataMap = ((isSeq is bool ? (bool)isSeq : isSeq != null)) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)SeqFn.getRawRoot()).invoke((clojure.lang.ISeq)data)) : data;
        // Reads :perform-id, which is nil if the key is absent or eventData is nil.
        System.Object performId = clojure.lang.RT.get(dataMap, PerformIdKey);
        // Uses clojure.core/= rather than reference identity. A missing or different perform id
        // gives false, and the handler then returns nil.
        System.Object isFinish = ((clojure.lang.IFn)EqualsFn.getRawRoot()).invoke(NewGameFinishKey, performId);
        // On a match, the result is whatever on-new-game-finish-done returns for ctx, with that
        // var's root read at this moment; otherwise the result is nil.
        return ((isFinish is bool ? (bool)isFinish : isFinish != null)) ? ((clojure.lang.IFn)OnNewGameFinishDoneVar.getRawRoot()).invoke(ctx) : null;
    }
    public override System.Boolean HasArity(System.Int32 arity)
    {
        if (arity != 2)
        {
            return false;
        }
        return true;
    }
}
namespace a.integrated_client.design.game {
    public static class game_flow_expr_15 {
        public static void eval() {
            // The metadata doc notes that some views may close only after their perform ends, and
            // that this is not yet expressed as data inside the perform.
            Var handlerVar = RT.var("nornerio.integrated-client.design.game.game-flow", "on-perform-stop-for-view");
            handlerVar.bindRoot(new PerformStopForViewFn());
            handlerVar.setMeta((IPersistentMap)((APersistentMap)RT.mapUniqueKeys(new object[] { Keyword.intern(null, "arglists"), PersistentList.create((System.Collections.IList)new object[] { (APersistentVector)RT.vector(new object[] { Symbol.intern(null, "ctx"), (APersistentMap)RT.mapUniqueKeys(new object[] { Keyword.intern(null, "keys"), (APersistentVector)RT.vector(new object[] { Symbol.intern(null, "perform-id") }) }) }) }), Keyword.intern(null, "doc"), "有些视图要在perform结束后才关闭。目前无法在perform中数据化定义，是未来的潜在扩展特性。", Keyword.intern(null, "source-span"), (APersistentMap)RT.mapUniqueKeys(new object[] { Keyword.intern(null, "start-line"), (object)339, Keyword.intern(null, "start-column"), (object)2, Keyword.intern(null, "end-line"), (object)343, Keyword.intern(null, "end-column"), (object)43 }), Keyword.intern(null, "column"), (object)2, Keyword.intern(null, "line"), (object)339, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow.clj" })));
        }
    }
}
/// <summary>
/// When the new-game-finish perform stops, this emits a game-show-finish event tagged with the game
/// id the design state says is showing.
/// </summary>
public class PerformStopFn : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword GameIdKey;
    internal static clojure.lang.Keyword EventIdKey;
    internal static clojure.lang.Keyword PerformIdKey;
    internal static clojure.lang.Keyword EventsKey;
    internal static clojure.lang.Keyword GameShowFinishEventKey;
    internal static clojure.lang.Keyword ShowingGameIdKey;
    internal static clojure.lang.Keyword NewGameFinishKey;
    internal static clojure.lang.Var SeqFn;
    internal static clojure.lang.Var EqualsFn;
    internal static clojure.lang.Var IsSeqFn;
    static PerformStopFn()
    {
        GameIdKey = clojure.lang.Keyword.intern((string)null, "game-id");
        EventIdKey = clojure.lang.Keyword.intern((string)null, "event-id");
        PerformIdKey = clojure.lang.Keyword.intern((string)null, "perform-id");
        EventsKey = clojure.lang.Keyword.intern((string)null, "events");
        GameShowFinishEventKey = clojure.lang.Keyword.intern("game-flow", "game-show-finish");
        ShowingGameIdKey = clojure.lang.Keyword.intern("design", "showing-game-id");
        NewGameFinishKey = clojure.lang.Keyword.intern("perform-id", "new-game-finish");
        SeqFn = clojure.lang.RT.var("clojure.core", "seq");
        EqualsFn = clojure.lang.RT.var("clojure.core", "=");
        IsSeqFn = clojure.lang.RT.var("clojure.core", "seq?");
    }
    public PerformStopFn()
    {
    }
    /// <summary>
    /// Both arguments go through the same seq-to-map destructuring step as in PerformStopForViewFn:
    /// state supplies the showing game id and eventData supplies the perform id.
    /// </summary>
    public override System.Object invoke(System.Object state, System.Object eventData)
    {
        System.Object stateData = state;
        System.Object stateIsSeq = ((clojure.lang.IFn)IsSeqFn.getRawRoot()).invoke(stateData);
        System.Object stateMap = ((stateIsSeq is bool ? (bool)stateIsSeq : stateIsSeq != null)) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)SeqFn.getRawRoot()).invoke((clojure.lang.ISeq)stateData)) : stateData;
        // Reads the namespaced :design/showing-game-id from state. This happens before the perform
        // check, so it runs on every call even when the result is nil.
        System.Object showingGameId = clojure.lang.RT.get(stateMap, ShowingGameIdKey);
        System.Object data = eventData;
        System.Object dataIsSeq = ((clojure.lang.IFn)IsSeqFn.getRawRoot()).invoke(data);
        System.Object dataMap = ((dataIsSeq is bool ? (bool)dataIsSeq : dataIsSeq != null)) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)SeqFn.getRawRoot()).invoke((clojure.lang.ISeq)data)) : data;
        System.Object performId = clojure.lang.RT.get(dataMap, PerformIdKey);
        // Matches only :perform-id/new-game-finish, the perform id that ViewGameEndFn puts into
        // its hyperlink.
        System.Object isFinish = ((clojure.lang.IFn)EqualsFn.getRawRoot()).invoke(NewGameFinishKey, performId);
        // On a match, returns {:events [{:event-id :game-flow/game-show-finish, :game-id
        // showing-game-id}]}, whose :game-id may be nil if state has no showing id; any other
        // perform gives nil.
        return ((isFinish is bool ? (bool)isFinish : isFinish != null)) ? (clojure.lang.APersistentMap)((clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(new object[] { EventsKey, (APersistentVector)RT.vector(new object[] { (APersistentMap)RT.mapUniqueKeys(new object[] { EventIdKey, GameShowFinishEventKey, GameIdKey, showingGameId }) }) })) : null;
    }
    public override System.Boolean HasArity(System.Int32 arity)
    {
        if (arity != 2)
        {
            return false;
        }
        return true;
    }
}
namespace a.integrated_client.design.game {
    public static class game_flow_expr_16 {
        public static void eval() {
            // The arglists metadata records the destructuring shape: :design/keys
            // [showing-game-id] on the first argument and :keys [perform-id] on the second.
            Var handlerVar = RT.var("nornerio.integrated-client.design.game.game-flow", "on-perform-stop");
            handlerVar.bindRoot(new PerformStopFn());
            handlerVar.setMeta((IPersistentMap)((APersistentMap)RT.mapUniqueKeys(new object[] { Keyword.intern(null, "arglists"), PersistentList.create((System.Collections.IList)new object[] { (APersistentVector)RT.vector(new object[] { (APersistentMap)RT.mapUniqueKeys(new object[] { Keyword.intern("design", "keys"), (APersistentVector)RT.vector(new object[] { Symbol.intern(null, "showing-game-id") }) }), (APersistentMap)RT.mapUniqueKeys(new object[] { Keyword.intern(null, "keys"), (APersistentVector)RT.vector(new object[] { Symbol.intern(null, "perform-id") }) }) }) }), Keyword.intern(null, "doc"), "游戏结束的perform完成后，输出语义更准确的事件，隔离perform。", Keyword.intern(null, "source-span"), (APersistentMap)RT.mapUniqueKeys(new object[] { Keyword.intern(null, "start-line"), (object)345, Keyword.intern(null, "start-column"), (object)2, Keyword.intern(null, "end-line"), (object)350, Keyword.intern(null, "end-column"), (object)46 }), Keyword.intern(null, "column"), (object)2, Keyword.intern(null, "line"), (object)345, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow.clj" })));
        }
    }
}
/// <summary>
/// Answers a new-game-show-finish event by asking for the showing game id to be cleared in a
/// separate, later event.
/// </summary>
public class NewGameShowFinishFn : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword GameIdKey;
    internal static clojure.lang.Keyword EventIdKey;
    internal static clojure.lang.Keyword ClearShowingGameIdEventKey;
    internal static clojure.lang.Keyword EventsKey;
    internal static clojure.lang.Var SeqFn;
    internal static clojure.lang.Var IsSeqFn;
    static NewGameShowFinishFn()
    {
        GameIdKey = clojure.lang.Keyword.intern((string)null, "game-id");
        EventIdKey = clojure.lang.Keyword.intern((string)null, "event-id");
        ClearShowingGameIdEventKey = clojure.lang.Keyword.intern("nornerio.integrated-client.design.game.game-flow", "clear-showing-game-id");
        EventsKey = clojure.lang.Keyword.intern((string)null, "events");
        SeqFn = clojure.lang.RT.var("clojure.core", "seq");
        IsSeqFn = clojure.lang.RT.var("clojure.core", "seq?");
    }
    public NewGameShowFinishFn()
    {
    }
    /// <summary>
    /// The first argument is ignored. The result always contains exactly one event, so this handler
    /// never returns nil.
    /// </summary>
    public clojure.lang.APersistentMap invokeTyped(System.Object unused, System.Object eventData)
    {
        System.Object data = eventData;
        System.Object isSeq = ((clojure.lang.IFn)IsSeqFn.getRawRoot()).invoke(data);
        // Uses the same seq-to-map destructuring as the other handlers, so keyword-argument seqs
        // and plain maps both work.
        System.Object dataMap = ((isSeq is bool ? (bool)isSeq : isSeq != null)) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)SeqFn.getRawRoot()).invoke((clojure.lang.ISeq)data)) : data;
        // The game id is passed along unchecked and may be nil. Validation happens in
        // ClearShowingGameIdFn, which compares it with the showing id.
        System.Object gameId = clojure.lang.RT.get(dataMap, GameIdKey);
        // Emits {:events [{:event-id ::clear-showing-game-id, :game-id gameId}]} instead of
        // clearing state here. The doc metadata explains why: other listeners of the finish event
        // must still read the correct showing-game-id.
        return (clojure.lang.APersistentMap)((clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(new object[] { EventsKey, (APersistentVector)RT.vector(new object[] { (APersistentMap)RT.mapUniqueKeys(new object[] { EventIdKey, ClearShowingGameIdEventKey, GameIdKey, gameId }) }) }));
    }
    /// <summary>
    /// The untyped entry point; it forwards to invokeTyped unchanged.
    /// </summary>
    public override System.Object invoke(System.Object unused, System.Object eventData)
    {
        return invokeTyped(unused, eventData);
    }
    public override System.Boolean HasArity(System.Int32 arity)
    {
        if (arity != 2)
        {
            return false;
        }
        return true;
    }
}
namespace a.integrated_client.design.game {
    public static class game_flow_expr_17 {
        public static void eval() {
            // Binds on-new-game-show-finish to a new NewGameShowFinishFn. Any earlier root is
            // replaced, so the last eval to run wins.
            Var handlerVar = RT.var("nornerio.integrated-client.design.game.game-flow", "on-new-game-show-finish");
            handlerVar.bindRoot(new NewGameShowFinishFn());
            handlerVar.setMeta((IPersistentMap)((APersistentMap)RT.mapUniqueKeys(new object[] { Keyword.intern(null, "arglists"), PersistentList.create((System.Collections.IList)new object[] { (APersistentVector)RT.vector(new object[] { Symbol.intern(null, "_"), (APersistentMap)RT.mapUniqueKeys(new object[] { Keyword.intern(null, "keys"), (APersistentVector)RT.vector(new object[] { Symbol.intern(null, "game-id") }) }) }) }), Keyword.intern(null, "doc"), "new-game-show-finish事件后，发起清理事件。\n  备注：不能直接在事件中清空，否则其他监听者会读不到正确的showing-game-id。", Keyword.intern(null, "source-span"), (APersistentMap)RT.mapUniqueKeys(new object[] { Keyword.intern(null, "start-line"), (object)352, Keyword.intern(null, "start-column"), (object)2, Keyword.intern(null, "end-line"), (object)357, Keyword.intern(null, "end-column"), (object)35 }), Keyword.intern(null, "column"), (object)2, Keyword.intern(null, "line"), (object)352, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow.clj" })));
        }
    }
}
/// <summary>
/// Clears the game-flow showing game id after checking it is consistent with the event, then either
/// requests an in-games data sync or raises a general game-id check event.
/// </summary>
public class ClearShowingGameIdFn : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword GameIdKey;
    internal static clojure.lang.Keyword EventIdKey;
    internal static clojure.lang.Keyword ClearGameIdKey;
    internal static clojure.lang.Keyword InGamesOpIdKey;
    internal static clojure.lang.Keyword EventsKey;
    internal static clojure.lang.Keyword CheckGameIdKey;
    internal static clojure.lang.Keyword DbAssocKey;
    internal static clojure.lang.Keyword DesignShowingGameIdKey;
    internal static clojure.lang.Keyword DataSyncKey;
    internal static clojure.lang.Keyword GameFlowShowingGameIdKey;
    internal static clojure.lang.Keyword DbTxKey;
    internal static clojure.lang.Keyword ShowingGameIdKey;
    internal static clojure.lang.Keyword OpIdKey;
    internal static clojure.lang.Keyword InGameIdKey;
    internal static clojure.lang.Var SeqFn;
    internal static clojure.lang.Var EqualsFn;
    internal static clojure.lang.Var ExInfoFn;
    internal static clojure.lang.Var IsSeqFn;
    internal static clojure.lang.Var MergeFn;
    /// <summary>
    /// Interns two different showing-game-id keywords: :design/showing-game-id is read from state,
    /// while the game-flow-namespaced ::showing-game-id is the key the db transaction clears.
    /// </summary>
    static ClearShowingGameIdFn()
    {
        GameIdKey = clojure.lang.Keyword.intern((string)null, "game-id");
        EventIdKey = clojure.lang.Keyword.intern((string)null, "event-id");
        ClearGameIdKey = clojure.lang.Keyword.intern((string)null, "clear-game-id");
        InGamesOpIdKey = clojure.lang.Keyword.intern("op-id", "in-games");
        EventsKey = clojure.lang.Keyword.intern((string)null, "events");
        CheckGameIdKey = clojure.lang.Keyword.intern("nornerio.integrated-client.design.game.game-flow", "check-game-id");
        DbAssocKey = clojure.lang.Keyword.intern("db", "assoc");
        DesignShowingGameIdKey = clojure.lang.Keyword.intern("design", "showing-game-id");
        DataSyncKey = clojure.lang.Keyword.intern((string)null, "data-sync");
        GameFlowShowingGameIdKey = clojure.lang.Keyword.intern("nornerio.integrated-client.design.game.game-flow", "showing-game-id");
        DbTxKey = clojure.lang.Keyword.intern((string)null, "db-tx");
        ShowingGameIdKey = clojure.lang.Keyword.intern((string)null, "showing-game-id");
        OpIdKey = clojure.lang.Keyword.intern((string)null, "op-id");
        InGameIdKey = clojure.lang.Keyword.intern("design", "in-game-id");
        SeqFn = clojure.lang.RT.var("clojure.core", "seq");
        EqualsFn = clojure.lang.RT.var("clojure.core", "=");
        ExInfoFn = clojure.lang.RT.var("clojure.core", "ex-info");
        IsSeqFn = clojure.lang.RT.var("clojure.core", "seq?");
        MergeFn = clojure.lang.RT.var("clojure.core", "merge");
    }
    public ClearShowingGameIdFn()
    {
    }
    /// <summary>
    /// Destructures state and eventData in the same way as the other handlers, then validates,
    /// builds a clear transaction and picks exactly one follow-up.
    /// </summary>
    public override System.Object invoke(System.Object state, System.Object eventData)
    {
        System.Object stateData = state;
        System.Object stateIsSeq = ((clojure.lang.IFn)IsSeqFn.getRawRoot()).invoke(stateData);
        System.Object stateMap = ((stateIsSeq is bool ? (bool)stateIsSeq : stateIsSeq != null)) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)SeqFn.getRawRoot()).invoke((clojure.lang.ISeq)stateData)) : stateData;
        // Showing id from state, which may be nil when no game is currently shown.
        System.Object showingGameId = clojure.lang.RT.get(stateMap, DesignShowingGameIdKey);
        // :design/in-game-id from state; it is used only to choose the follow-up and plays no part
        // in validation.
        System.Object inGameId = clojure.lang.RT.get(stateMap, InGameIdKey);
        System.Object data = eventData;
        System.Object dataIsSeq = ((clojure.lang.IFn)IsSeqFn.getRawRoot()).invoke(data);
        System.Object dataMap = ((dataIsSeq is bool ? (bool)dataIsSeq : dataIsSeq != null)) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)SeqFn.getRawRoot()).invoke((clojure.lang.ISeq)data)) : data;
        // The id the event asks to clear, as emitted by NewGameShowFinishFn.
        System.Object gameId = clojure.lang.RT.get(dataMap, GameIdKey);
        clojure.lang.IFn merge = (clojure.lang.IFn)MergeFn.getRawRoot();
        // Compares with clojure.core/=, so equal values match even when they are distinct objects.
        // nil equals nil, so if both ids are absent the check passes.
        System.Object sameGame = ((clojure.lang.IFn)EqualsFn.getRawRoot()).invoke(showingGameId, gameId);
        System.Object sameGameValue = sameGame;
        // The request is valid when the showing id equals the event's id, or when nothing is
        // showing. Example: showing 7 and event 7 is valid, showing nil and event 5 is valid, and
        // showing 7 and event 8 is invalid.
        System.Object isValid = ((sameGame is bool ? (bool)sameGameValue : sameGameValue != null)) ? (object)sameGame : clojure.lang.Util.identical(showingGameId, null) ? (object)Magic.Constants.True : (object)Magic.Constants.False;
        if (!((isValid is bool ? (bool)isValid : isValid != null)))
        {
            // An invalid request throws ex-info "Invalid state" with {:showing-game-id ...,
            // :clear-game-id ...}, so no transaction or follow-up is returned.
            throw (System.Exception)((clojure.lang.IFn)ExInfoFn.getRawRoot()).invoke("Invalid state", (clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(new object[] { ShowingGameIdKey, showingGameId, ClearGameIdKey, gameId }));
        }
        // The transaction is one [:db/assoc ::showing-game-id nil] step. It sets the key to nil
        // rather than removing it, and every successful call returns it.
        clojure.lang.APersistentMap clearTx = (clojure.lang.APersistentMap)((APersistentMap)RT.mapUniqueKeys(new object[] { DbTxKey, (APersistentVector)RT.vector(new object[] { (APersistentVector)RT.vector(new object[] { DbAssocKey, GameFlowShowingGameIdKey, null }) }) }));
        System.Object inGame = inGameId;
        System.Object inGameValue = inGame;
        // Works like (and in-game-id (= showing-game-id in-game-id)): a nil in-game id stays
        // falsy, otherwise the result of the equality check is used.
        System.Object showingInGame = ((inGame is bool ? (bool)inGameValue : inGameValue != null)) ? (object)((clojure.lang.IFn)EqualsFn.getRawRoot()).invoke(showingGameId, inGameId) : inGame;
        // Merges the clear transaction with exactly one follow-up. Example: showing 7 and in-game
        // 7 gives {:db-tx [...], :data-sync [{:op-id :op-id/in-games}]}. Showing 7 with in-game
        // nil, or showing nil, gives {:db-tx [...], :events [{:event-id ::check-game-id}]}.
        return merge.invoke((object)clearTx, (object)((((showingInGame is bool ? (bool)showingInGame : showingInGame != null)) ? (clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(new object[] { DataSyncKey, (APersistentVector)RT.vector(new object[] { (APersistentMap)RT.mapUniqueKeys(new object[] { OpIdKey, InGamesOpIdKey }) }) }) : (clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(new object[] { EventsKey, (APersistentVector)RT.vector(new object[] { (APersistentMap)RT.mapUniqueKeys(new object[] { EventIdKey, CheckGameIdKey }) }) }))));
    }
    public override System.Boolean HasArity(System.Int32 arity)
    {
        if (arity != 2)
        {
            return false;
        }
        return true;
    }
}
namespace a.integrated_client.design.game {
    public static class game_flow_expr_18 {
        public static void eval() {
            // Binds on-clear-showing-game-id to the clearing handler. Its arglists record
            // :design/keys [showing-game-id in-game-id] for the state argument and :keys [game-id]
            // for the event.
            Var handlerVar = RT.var("nornerio.integrated-client.design.game.game-flow", "on-clear-showing-game-id");
            handlerVar.bindRoot(new ClearShowingGameIdFn());
            handlerVar.setMeta((IPersistentMap)((APersistentMap)RT.mapUniqueKeys(new object[] { Keyword.intern(null, "arglists"), PersistentList.create((System.Collections.IList)new object[] { (APersistentVector)RT.vector(new object[] { (APersistentMap)RT.mapUniqueKeys(new object[] { Keyword.intern("design", "keys"), (APersistentVector)RT.vector(new object[] { Symbol.intern(null, "showing-game-id"), Symbol.intern(null, "in-game-id") }) }), (APersistentMap)RT.mapUniqueKeys(new object[] { Keyword.intern(null, "keys"), (APersistentVector)RT.vector(new object[] { Symbol.intern(null, "game-id") }) }) }) }), Keyword.intern(null, "doc"), "清理showing-game-id，并发起通用检查（由检查决定是否需要其他操作）。", Keyword.intern(null, "source-span"), (APersistentMap)RT.mapUniqueKeys(new object[] { Keyword.intern(null, "start-line"), (object)359, Keyword.intern(null, "start-column"), (object)2, Keyword.intern(null, "end-line"), (object)372, Keyword.intern(null, "end-column"), (object)49 }), Keyword.intern(null, "column"), (object)2, Keyword.intern(null, "line"), (object)359, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow.clj" })));
        }
    }
}
