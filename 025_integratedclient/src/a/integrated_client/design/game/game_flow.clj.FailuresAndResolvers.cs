/*
 * Builds Clojure function objects for a game flow that react to failed syncs and derive values
 * about the game being shown. The sync-fail factory closes over a message prefix and returns a
 * handler. Given a map of helper functions and a sync map, that handler yields a hyperlink map for
 * a message box or a network notice, or null when sync-result is truthy. Two wrapper factories
 * close over a handler and a set or lookup of reasons, and return filters that either swallow a
 * failed sync or pass the normalised data on to the handler. Static eval methods bind these
 * factories and a predicate to vars with arglist metadata, and getter and key functions read the
 * shown game or its id plus a helper function from an inputs map.
 */
using System;
using System.Collections;
using Magic;
using clojure.lang;

/// <summary>
/// Two-argument handler made by MessageSourceSpanFn, which sets msg before handing it out.
/// </summary>
public class SyncFailMessageFn : AFunction
{
    internal static Keyword BridgeViewIdKey;
    internal static Keyword BridgeViewHyperlinkType;
    internal static Keyword HyperlinkTypeKey;
    internal static Keyword SyncEventToUserMsgKey;
    internal static Keyword AutoHideKey;
    internal static Keyword AbortedKey;
    internal static Keyword SyncResultKey;
    internal static Keyword RequestTimeoutKey;
    internal static Keyword NetworkExceptionKey;
    internal static Keyword ConnectionTimeoutKey;
    internal static Keyword SyncEventToNetworkErrorKey;
    internal static Keyword HyperlinkKey;
    internal static Keyword NetworkBadKey;
    internal static Keyword MessageKey;
    internal static Keyword MessageBoxKey;
    internal static Var SeqVar;
    internal static Var IsSeqVar;
    internal static Var StrVar;
    /// <summary>
    /// Prefix joined in front of the user message in the message-box branch; str renders null as
    /// empty text, so an unset msg adds nothing.
    /// </summary>
    internal Object msg;

    /// <summary>
    /// Keywords and vars are resolved once per type, but invoke reads each var's root at call time,
    /// so a rebinding of seq, seq? or str takes effect on the next call.
    /// </summary>
    static SyncFailMessageFn()
    {
        BridgeViewIdKey = Keyword.intern(null, "bridge-view-id");
        BridgeViewHyperlinkType = Keyword.intern("hyperlink.type", "bridge-view");
        HyperlinkTypeKey = Keyword.intern("hyperlink", "type");
        SyncEventToUserMsgKey = Keyword.intern("design", "f-sync-event->user-msg");
        AutoHideKey = Keyword.intern(null, "auto-hide");
        AbortedKey = Keyword.intern(null, "aborted");
        SyncResultKey = Keyword.intern(null, "sync-result");
        RequestTimeoutKey = Keyword.intern(null, "request-timeout");
        NetworkExceptionKey = Keyword.intern(null, "network-exception");
        ConnectionTimeoutKey = Keyword.intern(null, "connection-timeout");
        SyncEventToNetworkErrorKey = Keyword.intern("design", "f-sync-event->network-error");
        HyperlinkKey = Keyword.intern(null, "hyperlink");
        NetworkBadKey = Keyword.intern("bridge-view-id", "network-bad");
        MessageKey = Keyword.intern(null, "message");
        MessageBoxKey = Keyword.intern("bridge-view-id", "message-box");
        SeqVar = RT.var("clojure.core", "seq");
        IsSeqVar = RT.var("clojure.core", "seq?");
        StrVar = RT.var("clojure.core", "str");
    }

    public SyncFailMessageFn()
    {
    }

    /// <summary>
    /// Each argument may be a map or a seq of alternating keys and values; a seq is turned into a
    /// hash map first, so a seq of :sync-result and nil becomes a one-entry map holding nil.
    /// </summary>
    public override Object invoke(Object fns, Object data)
    {
        // The pattern used throughout follows Clojure truthiness: a boxed false or null counts as
        // false, any other value as true.
        Object fnsIsSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(fns);
        Object fnsMap = (fnsIsSeq is bool z0 ? z0 : fnsIsSeq != null) ? PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)fns)) : fns;
        // Both helpers must be functions whenever sync-result is falsy: the network-error one is
        // called on every failure, the user-message one only when that call returns a falsy value.
        Object userMsgFn = RT.get(fnsMap, SyncEventToUserMsgKey);
        Object networkErrorFn = RT.get(fnsMap, SyncEventToNetworkErrorKey);
        Object dataIsSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(data);
        Object dataMap = (dataIsSeq is bool z1 ? z1 : dataIsSeq != null) ? PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)data)) : data;
        Object syncResult = RT.get(dataMap, SyncResultKey);
        APersistentMap result;
        // A truthy sync-result counts as success, and the method then returns null without calling
        // either helper.
        if (!(syncResult is bool z2 ? z2 : syncResult != null))
        {
            // The helper gets the normalised map rather than the raw data argument, so it can rely
            // on map lookups.
            Object networkError = ((IFn)networkErrorFn).invoke(dataMap);
            if (!(networkError is bool z3 ? z3 : networkError != null))
            {
                // Example: msg "Save failed: " and a user message "no seats" give the text "Save
                // failed: no seats", placed under the hyperlink key with the bridge-view type and
                // the message-box view id.
                result = (APersistentMap)RT.mapUniqueKeys(HyperlinkKey, RT.mapUniqueKeys(HyperlinkTypeKey, BridgeViewHyperlinkType, BridgeViewIdKey, MessageBoxKey, MessageKey, (string)((IFn)StrVar.getRawRoot()).invoke(msg, ((IFn)userMsgFn).invoke(dataMap))));
            }
            else
            {
                // The error value is looked up by calling a literal map with it. aborted,
                // connection-timeout, request-timeout and network-exception each map to a text,
                // and any other value yields null, which str renders as nothing, leaving only the
                // fixed prefix. auto-hide 3 is set in this branch only.
                result = (APersistentMap)RT.mapUniqueKeys(HyperlinkKey, RT.mapUniqueKeys(HyperlinkTypeKey, BridgeViewHyperlinkType, BridgeViewIdKey, NetworkBadKey, MessageKey, (string)((IFn)StrVar.getRawRoot()).invoke("您的网络状况不佳……", ((IFn)RT.mapUniqueKeys(AbortedKey, "请求中断", ConnectionTimeoutKey, "连接超时", RequestTimeoutKey, "请求超时", NetworkExceptionKey, "出现异常")).invoke(networkError)), AutoHideKey, 3L));
            }
        }
        else
        {
            result = null;
        }

        return result;
    }

    /// <summary>
    /// Only the two-argument form is reported as supported; the one-argument helpers below answer
    /// the same way for arity one.
    /// </summary>
    public override bool HasArity(int arity)
    {
        if (arity != 2)
        {
            return false;
        }
        return true;
    }
}

/// <summary>
/// Factory bound to mk-on-sync-fail that turns one message into a SyncFailMessageFn.
/// </summary>
public class MessageSourceSpanFn : AFunction, Function<IObj, Object>
{
    internal static Keyword StartLineKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword EndColumnKey;
    internal static Keyword ColumnKey;
    internal static Keyword LineKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;

    static MessageSourceSpanFn()
    {
        StartLineKey = Keyword.intern(null, "start-line");
        SourceSpanKey = Keyword.intern(null, "source-span");
        EndColumnKey = Keyword.intern(null, "end-column");
        ColumnKey = Keyword.intern(null, "column");
        LineKey = Keyword.intern(null, "line");
        EndLineKey = Keyword.intern(null, "end-line");
        StartColumnKey = Keyword.intern(null, "start-column");
    }

    public MessageSourceSpanFn()
    {
    }

    /// <summary>
    /// Each call builds a fresh handler, so handlers made with different messages share no instance
    /// state. The result carries fixed line, column and source-span metadata.
    /// </summary>
    public IObj invokeTyped(Object msg)
    {
        SyncFailMessageFn fn = new SyncFailMessageFn();
        fn.msg = msg;
        return ((IObj)fn).withMeta((IPersistentMap)RT.mapUniqueKeys(LineKey, 378, ColumnKey, 4, SourceSpanKey, RT.mapUniqueKeys(StartLineKey, 378, StartColumnKey, 4, EndLineKey, 394, EndColumnKey, 83)));
    }

    public override Object invoke(Object msg)
    {
        return invokeTyped(msg);
    }

    public override bool HasArity(int arity)
    {
        if (arity != 1)
        {
            return false;
        }
        return true;
    }
}

namespace a.integrated_client.design.game
{
    public static class game_flow_expr_19
    {
        /// <summary>
        /// Binds the var's root to a new factory, then sets the var's metadata to an arglists of
        /// [msg] with source-span, line, column and file entries.
        /// </summary>
        public static void eval()
        {
            Var fnVar = RT.var("nornerio.integrated-client.design.game.game-flow", "mk-on-sync-fail");
            fnVar.bindRoot(new MessageSourceSpanFn());
            fnVar.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create((IList)new Object[] {RT.vector(Symbol.intern(null, "msg"))}), Keyword.intern(null, "source-span"), RT.mapUniqueKeys(Keyword.intern(null, "start-line"), 376, Keyword.intern(null, "start-column"), 2, Keyword.intern(null, "end-line"), 394, Keyword.intern(null, "end-column"), 84), Keyword.intern(null, "column"), 2, Keyword.intern(null, "line"), 376, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow.clj"));
        }
    }
}

/// <summary>
/// Filter placed in front of Inner: it drops a failed sync whose reason is in Data and forwards
/// everything else.
/// </summary>
public class IgnoreFailReasonFn : AFunction
{
    internal static Keyword SyncDataKey;
    internal static Keyword SyncResultKey;
    internal static Keyword ReasonKey;
    internal static Var ContainsVar;
    internal static Var SeqVar;
    internal static Var IsSeqVar;
    /// <summary>
    /// Tested with contains?, so a set or map is matched by member or key, while a vector would be
    /// matched by index.
    /// </summary>
    internal Object Data;
    /// <summary>
    /// Two-argument handler that receives ctx and the normalised map when the sync is not dropped.
    /// </summary>
    internal Object Inner;

    static IgnoreFailReasonFn()
    {
        SyncDataKey = Keyword.intern(null, "sync-data");
        SyncResultKey = Keyword.intern(null, "sync-result");
        ReasonKey = Keyword.intern(null, "reason");
        ContainsVar = RT.var("clojure.core", "contains?");
        SeqVar = RT.var("clojure.core", "seq");
        IsSeqVar = RT.var("clojure.core", "seq?");
    }

    public IgnoreFailReasonFn()
    {
    }

    public override Object invoke(Object ctx, Object data)
    {
        Object isSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(data);
        Object dataMap = (isSeq is bool z0 ? z0 : isSeq != null) ? PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)data)) : data;
        Object syncResult = RT.get(dataMap, SyncResultKey);
        // A failure means sync-result is null or false; successful syncs skip the reason check and
        // always reach Inner.
        bool failed = !(syncResult is bool z1 ? z1 : syncResult != null);
        // Keyword calls on a missing map yield null, so data without sync-data has a null reason.
        // Example: Data #{:cancelled} with sync-data {:reason :cancelled} makes ignored true.
        Object ignored = failed ? ((IFn)ContainsVar.getRawRoot()).invoke(Data, ((IFn)ReasonKey).invoke(((IFn)SyncDataKey).invoke(dataMap))) : Magic.Constants.False;
        // Returns null when dropped, otherwise whatever Inner returns.
        return (ignored is bool z2 ? z2 : ignored != null) ? null : ((IFn)Inner).invoke(ctx, dataMap);
    }

    public override bool HasArity(int arity)
    {
        if (arity != 2)
        {
            return false;
        }
        return true;
    }
}

/// <summary>
/// Factory bound to wrap-ignore-fail-reason that takes a handler and a reason collection and
/// returns a configured IgnoreFailReasonFn.
/// </summary>
public class IgnoreFailReasonWrapper : AFunction, Function<IObj, Object, Object>
{
    internal static Keyword StartLineKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword EndColumnKey;
    internal static Keyword ColumnKey;
    internal static Keyword LineKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;

    static IgnoreFailReasonWrapper()
    {
        StartLineKey = Keyword.intern(null, "start-line");
        SourceSpanKey = Keyword.intern(null, "source-span");
        EndColumnKey = Keyword.intern(null, "end-column");
        ColumnKey = Keyword.intern(null, "column");
        LineKey = Keyword.intern(null, "line");
        EndLineKey = Keyword.intern(null, "end-line");
        StartColumnKey = Keyword.intern(null, "start-column");
    }

    public IgnoreFailReasonWrapper()
    {
    }

    /// <summary>
    /// The handler comes first and the reasons second. Swapped arguments would store the handler in
    /// Data and make invoke call the collection as a handler.
    /// </summary>
    public IObj invokeTyped(Object handler, Object ignoredReason)
    {
        IgnoreFailReasonFn fn = new IgnoreFailReasonFn();
        fn.Data = ignoredReason;
        fn.Inner = handler;
        return ((IObj)fn).withMeta((IPersistentMap)RT.mapUniqueKeys(LineKey, 398, ColumnKey, 4, SourceSpanKey, RT.mapUniqueKeys(StartLineKey, 398, StartColumnKey, 4, EndLineKey, 401, EndColumnKey, 22)));
    }

    public override Object invoke(Object handler, Object ignoredReason)
    {
        return invokeTyped(handler, ignoredReason);
    }

    public override bool HasArity(int arity)
    {
        if (arity != 2)
        {
            return false;
        }
        return true;
    }
}

namespace a.integrated_client.design.game
{
    public static class game_flow_expr_20
    {
        /// <summary>
        /// Binds wrap-ignore-fail-reason to a new wrapper and sets its metadata, with arglists [f
        /// ignored-reason].
        /// </summary>
        public static void eval()
        {
            Var fnVar = RT.var("nornerio.integrated-client.design.game.game-flow", "wrap-ignore-fail-reason");
            fnVar.bindRoot(new IgnoreFailReasonWrapper());
            fnVar.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create((IList)new Object[] {RT.vector(Symbol.intern(null, "f"), Symbol.intern(null, "ignored-reason"))}), Keyword.intern(null, "source-span"), RT.mapUniqueKeys(Keyword.intern(null, "start-line"), 396, Keyword.intern(null, "start-column"), 2, Keyword.intern(null, "end-line"), 401, Keyword.intern(null, "end-column"), 23), Keyword.intern(null, "column"), 2, Keyword.intern(null, "line"), 396, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow.clj"));
        }
    }
}

/// <summary>
/// Works like IgnoreFailReasonFn, but a per-reason predicate run on sync-data decides instead of
/// set membership.
/// </summary>
public class IgnoreFailByKeyFn : AFunction
{
    internal static Keyword SyncDataKey;
    internal static Keyword SyncResultKey;
    internal static Keyword ReasonKey;
    internal static Var ConstantlyVar;
    internal static Var SeqVar;
    internal static Var IsSeqVar;
    /// <summary>
    /// Map from reason to a one-argument predicate. A reason with no entry gets the default
    /// constantly false, so that failure is forwarded.
    /// </summary>
    internal Object Lookup;
    internal Object Inner;

    static IgnoreFailByKeyFn()
    {
        SyncDataKey = Keyword.intern(null, "sync-data");
        SyncResultKey = Keyword.intern(null, "sync-result");
        ReasonKey = Keyword.intern(null, "reason");
        ConstantlyVar = RT.var("clojure.core", "constantly");
        SeqVar = RT.var("clojure.core", "seq");
        IsSeqVar = RT.var("clojure.core", "seq?");
    }

    public IgnoreFailByKeyFn()
    {
    }

    public override Object invoke(Object ctx, Object data)
    {
        Object isSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(data);
        Object dataMap = (isSeq is bool z0 ? z0 : isSeq != null) ? PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)data)) : data;
        Object syncResult = RT.get(dataMap, SyncResultKey);
        bool failed = !(syncResult is bool z1 ? z1 : syncResult != null);
        // Example: Lookup mapping :ready-fail to silent-ready-fail?, with sync-data {:reason
        // :ready-fail, :dissolved? true}, makes the predicate return true, so the failure is
        // swallowed. The same data with reason :timeout finds no entry and goes to Inner.
        Object ignored = failed ? ((IFn)RT.get(Lookup, ((IFn)ReasonKey).invoke(((IFn)SyncDataKey).invoke(dataMap)), ((IFn)ConstantlyVar.getRawRoot()).invoke(Magic.Constants.False))).invoke(((IFn)SyncDataKey).invoke(dataMap)) : Magic.Constants.False;
        // Returns null when swallowed, otherwise the result of Inner called with ctx and the
        // normalised map.
        return (ignored is bool z2 ? z2 : ignored != null) ? null : ((IFn)Inner).invoke(ctx, dataMap);
    }

    public override bool HasArity(int arity)
    {
        if (arity != 2)
        {
            return false;
        }
        return true;
    }
}

public class IgnoreFailByKeyWrapper : AFunction, Function<IObj, Object, Object>
{
    internal static Keyword StartLineKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword EndColumnKey;
    internal static Keyword ColumnKey;
    internal static Keyword LineKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;

    static IgnoreFailByKeyWrapper()
    {
        StartLineKey = Keyword.intern(null, "start-line");
        SourceSpanKey = Keyword.intern(null, "source-span");
        EndColumnKey = Keyword.intern(null, "end-column");
        ColumnKey = Keyword.intern(null, "column");
        LineKey = Keyword.intern(null, "line");
        EndLineKey = Keyword.intern(null, "end-line");
        StartColumnKey = Keyword.intern(null, "start-column");
    }

    public IgnoreFailByKeyWrapper()
    {
    }

    /// <summary>
    /// As with the other wrapper, the handler comes first, then the reason-to-predicate map.
    /// </summary>
    public IObj invokeTyped(Object handler, Object ignoredReasonFns)
    {
        IgnoreFailByKeyFn fn = new IgnoreFailByKeyFn();
        fn.Lookup = ignoredReasonFns;
        fn.Inner = handler;
        return ((IObj)fn).withMeta((IPersistentMap)RT.mapUniqueKeys(LineKey, 405, ColumnKey, 4, SourceSpanKey, RT.mapUniqueKeys(StartLineKey, 405, StartColumnKey, 4, EndLineKey, 411, EndColumnKey, 22)));
    }

    public override Object invoke(Object handler, Object ignoredReasonFns)
    {
        return invokeTyped(handler, ignoredReasonFns);
    }

    public override bool HasArity(int arity)
    {
        if (arity != 2)
        {
            return false;
        }
        return true;
    }
}

namespace a.integrated_client.design.game
{
    public static class game_flow_expr_21
    {
        public static void eval()
        {
            // Binds wrap-ignore-fail-reason-f to a new wrapper and sets its metadata, with
            // arglists [f ignored-reason-f].
            Var fnVar = RT.var("nornerio.integrated-client.design.game.game-flow", "wrap-ignore-fail-reason-f");
            fnVar.bindRoot(new IgnoreFailByKeyWrapper());
            fnVar.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create((IList)new Object[] {RT.vector(Symbol.intern(null, "f"), Symbol.intern(null, "ignored-reason-f"))}), Keyword.intern(null, "source-span"), RT.mapUniqueKeys(Keyword.intern(null, "start-line"), 403, Keyword.intern(null, "start-column"), 2, Keyword.intern(null, "end-line"), 411, Keyword.intern(null, "end-column"), 23), Keyword.intern(null, "column"), 2, Keyword.intern(null, "line"), 403, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow.clj"));
        }
    }
}

/// <summary>
/// One-argument predicate on sync data, suited as a value in the lookup that IgnoreFailByKeyFn
/// reads.
/// </summary>
public class SilentReadyFailPredicate : AFunction
{
    internal static Keyword GameStartedKey;
    internal static Keyword DissolvedKey;
    internal static Var SomeVar;

    static SilentReadyFailPredicate()
    {
        GameStartedKey = Keyword.intern(null, "game-started?");
        DissolvedKey = Keyword.intern(null, "dissolved?");
        SomeVar = RT.var("clojure.core", "some");
    }

    public SilentReadyFailPredicate()
    {
    }

    public override Object invoke(Object syncData)
    {
        // some receives syncData as its predicate and the key vector as the collection, so
        // syncData is called on each keyword. For a map this returns the first truthy value of
        // game-started? and then dissolved?, or null when both are falsy or absent.
        return ((IFn)SomeVar.getRawRoot()).invoke(syncData, RT.vector(GameStartedKey, DissolvedKey));
    }

    public override bool HasArity(int arity)
    {
        if (arity != 1)
        {
            return false;
        }
        return true;
    }
}

namespace a.integrated_client.design.game
{
    public static class game_flow_expr_22
    {
        public static void eval()
        {
            // Binds silent-ready-fail? to a new predicate and sets its metadata, with arglists
            // [sync-data].
            Var fnVar = RT.var("nornerio.integrated-client.design.game.game-flow", "silent-ready-fail?");
            fnVar.bindRoot(new SilentReadyFailPredicate());
            fnVar.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create((IList)new Object[] {RT.vector(Symbol.intern(null, "sync-data"))}), Keyword.intern(null, "source-span"), RT.mapUniqueKeys(Keyword.intern(null, "start-line"), 413, Keyword.intern(null, "start-column"), 2, Keyword.intern(null, "end-line"), 415, Keyword.intern(null, "end-column"), 49), Keyword.intern(null, "column"), 2, Keyword.intern(null, "line"), 413, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow.clj"));
        }
    }
}

/// <summary>
/// Applies the f-game-players function from inputs to the showing-game value from the same inputs;
/// the query argument is not read.
/// </summary>
public class ShowingGamePlayersGetter : AFunction
{
    internal static Keyword ShowingGameKey;
    internal static Keyword GamePlayersKey;

    static ShowingGamePlayersGetter()
    {
        ShowingGameKey = Keyword.intern("design", "showing-game");
        GamePlayersKey = Keyword.intern("card-game", "f-game-players");
    }

    public ShowingGamePlayersGetter()
    {
    }

    public override Object invoke(Object inputs, Object query)
    {
        Object showingGame = RT.get(inputs, ShowingGameKey);
        Object gamePlayers = RT.get(inputs, GamePlayersKey);
        return ((IFn)gamePlayers).invoke(showingGame);
    }

    public override bool HasArity(int arity)
    {
        if (arity != 2)
        {
            return false;
        }
        return true;
    }
}

/// <summary>
/// Collects the same two inputs the players getter reads into a vector of showing game and players
/// function, so inputs that agree on those two entries give equal vectors.
/// </summary>
public class ShowingGamePlayersKeys : AFunction
{
    internal static Keyword ShowingGameKey;
    internal static Keyword GamePlayersKey;
    internal static Var SeqVar;
    internal static Var IsSeqVar;

    static ShowingGamePlayersKeys()
    {
        ShowingGameKey = Keyword.intern("design", "showing-game");
        GamePlayersKey = Keyword.intern("card-game", "f-game-players");
        SeqVar = RT.var("clojure.core", "seq");
        IsSeqVar = RT.var("clojure.core", "seq?");
    }

    public ShowingGamePlayersKeys()
    {
    }

    public APersistentVector invokeTyped(Object arg)
    {
        Object isSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(arg);
        // A seq of alternating keys and values is turned into a hash map first, as in the handlers
        // above; a map passes through unchanged.
        Object argMap = (isSeq is bool z0 ? z0 : isSeq != null) ? PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)arg)) : arg;
        Object showingGame = RT.get(argMap, ShowingGameKey);
        Object gamePlayers = RT.get(argMap, GamePlayersKey);
        return (APersistentVector)RT.vector(showingGame, gamePlayers);
    }

    public override Object invoke(Object arg)
    {
        return invokeTyped(arg);
    }

    public override bool HasArity(int arity)
    {
        if (arity != 1)
        {
            return false;
        }
        return true;
    }
}

/// <summary>
/// Applies the f-game-by-id function from inputs to the showing-game-id value; the query argument
/// is not read.
/// </summary>
public class ShowingGameByIdGetter : AFunction
{
    internal static Keyword GameByIdKey;
    internal static Keyword ShowingGameIdKey;

    static ShowingGameByIdGetter()
    {
        GameByIdKey = Keyword.intern("card-game", "f-game-by-id");
        ShowingGameIdKey = Keyword.intern("design", "showing-game-id");
    }

    public ShowingGameByIdGetter()
    {
    }

    public override Object invoke(Object inputs, Object query)
    {
        Object showingGameId = RT.get(inputs, ShowingGameIdKey);
        Object gameById = RT.get(inputs, GameByIdKey);
        return ((IFn)gameById).invoke(showingGameId);
    }

    public override bool HasArity(int arity)
    {
        if (arity != 2)
        {
            return false;
        }
        return true;
    }
}

/// <summary>
/// Collects the showing game id and the by-id function, in that order, into a vector, mirroring
/// what ShowingGameByIdGetter reads.
/// </summary>
public class ShowingGameByIdKeys : AFunction
{
    internal static Keyword GameByIdKey;
    internal static Keyword ShowingGameIdKey;
    internal static Var SeqVar;
    internal static Var IsSeqVar;

    static ShowingGameByIdKeys()
    {
        GameByIdKey = Keyword.intern("card-game", "f-game-by-id");
        ShowingGameIdKey = Keyword.intern("design", "showing-game-id");
        SeqVar = RT.var("clojure.core", "seq");
        IsSeqVar = RT.var("clojure.core", "seq?");
    }

    public ShowingGameByIdKeys()
    {
    }

    public APersistentVector invokeTyped(Object arg)
    {
        Object isSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(arg);
        // Seq input is normalised to a map before the two lookups; a missing key gives null in its
        // vector slot.
        Object argMap = (isSeq is bool z0 ? z0 : isSeq != null) ? PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)arg)) : arg;
        Object showingGameId = RT.get(argMap, ShowingGameIdKey);
        Object gameById = RT.get(argMap, GameByIdKey);
        return (APersistentVector)RT.vector(showingGameId, gameById);
    }

    public override Object invoke(Object arg)
    {
        return invokeTyped(arg);
    }

    public override bool HasArity(int arity)
    {
        if (arity != 1)
        {
            return false;
        }
        return true;
    }
}

/// <summary>
/// Applies the f-field-id function from inputs to the showing-game value; the query argument is not
/// read.
/// </summary>
public class ShowingGameFieldIdGetter : AFunction
{
    internal static Keyword ShowingGameKey;
    internal static Keyword FieldIdKey;

    static ShowingGameFieldIdGetter()
    {
        ShowingGameKey = Keyword.intern("design", "showing-game");
        FieldIdKey = Keyword.intern("card-game", "f-field-id");
    }

    public ShowingGameFieldIdGetter()
    {
    }

    public override Object invoke(Object inputs, Object query)
    {
        Object showingGame = RT.get(inputs, ShowingGameKey);
        Object fieldId = RT.get(inputs, FieldIdKey);
        return ((IFn)fieldId).invoke(showingGame);
    }

    public override bool HasArity(int arity)
    {
        if (arity != 2)
        {
            return false;
        }
        return true;
    }
}

/// <summary>
/// Collects the showing game and the field-id function into a two-element vector, mirroring what
/// ShowingGameFieldIdGetter reads.
/// </summary>
public class ShowingGameFieldIdKeys : AFunction
{
    internal static Keyword ShowingGameKey;
    internal static Keyword FieldIdKey;
    internal static Var SeqVar;
    internal static Var IsSeqVar;

    static ShowingGameFieldIdKeys()
    {
        ShowingGameKey = Keyword.intern("design", "showing-game");
        FieldIdKey = Keyword.intern("card-game", "f-field-id");
        SeqVar = RT.var("clojure.core", "seq");
        IsSeqVar = RT.var("clojure.core", "seq?");
    }

    public ShowingGameFieldIdKeys()
    {
    }

    public APersistentVector invokeTyped(Object arg)
    {
        Object isSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(arg);
        // Seq input becomes a hash map first, so keyword-argument style and plain maps give the
        // same vector.
        Object argMap = (isSeq is bool z0 ? z0 : isSeq != null) ? PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)arg)) : arg;
        Object showingGame = RT.get(argMap, ShowingGameKey);
        Object fieldId = RT.get(argMap, FieldIdKey);
        return (APersistentVector)RT.vector(showingGame, fieldId);
    }

    public override Object invoke(Object arg)
    {
        return invokeTyped(arg);
    }

    public override bool HasArity(int arity)
    {
        if (arity != 1)
        {
            return false;
        }
        return true;
    }
}
