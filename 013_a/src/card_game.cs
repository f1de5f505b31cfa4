/*
 * Registers handlers and lookup functions for a card game as Clojure var roots, then builds a
 * system map from them. Each handler takes a context and a payload, turns a seq payload into a
 * map, reads keys from it and passes the results to other card-game vars. card_game_expr_36 binds
 * on-managed and card_game_expr_37 binds wrap-sync-succ. card_game_expr_38 reads both roots while
 * building system-map, so it must run after the other two. The resolvers stored in system-map take
 * a value from the first of three game stages that holds a truthy one.
 */
using System.Collections;
using clojure.lang;
using Symbol = clojure.lang.Symbol;
using Var = clojure.lang.Var;

/// <summary>
/// Two-argument handler that takes the managed value out of :sync-data and the game id out of
/// :from-effect, and passes both to update-effect under the :managed key. Its result is whatever
/// update-effect returns.
/// </summary>
public class OnManagedFunction : clojure.lang.AFunction
{
    internal static Keyword GameIdKey;
    internal static Keyword SyncDataKey;
    internal static Keyword FromEffectKey;
    internal static Keyword ManagedKey;
    /// <summary>
    /// The vars are resolved once, but their roots are read with getRawRoot on every invoke. A
    /// later rebinding of update-effect is therefore seen on the next call, while thread-local
    /// bindings are ignored.
    /// </summary>
    internal static Var SeqVar;
    internal static Var SeqPredicateVar;
    internal static Var UpdateEffectVar;
    internal static Var GetInVar;
    /// <summary>
    /// RT.var interns the var when it does not exist yet, so this constructor succeeds even before
    /// update-effect has a root.
    /// </summary>
    static OnManagedFunction()
    {
        GameIdKey = Keyword.intern((string) null, "game-id");
        SyncDataKey = Keyword.intern((string) null, "sync-data");
        FromEffectKey = Keyword.intern((string) null, "from-effect");
        ManagedKey = Keyword.intern((string) null, "managed");
        SeqVar = RT.var("clojure.core", "seq");
        SeqPredicateVar = RT.var("clojure.core", "seq?");
        UpdateEffectVar = RT.var("nornerio.card-game", "update-effect");
        GetInVar = RT.var("clojure.core", "get-in");
    }

    public OnManagedFunction()
    {
    }

    public override object invoke(object ctx, object payload)
    {
        // Accepts either a map or a flat seq of keys and values. When seq? is true the seq becomes
        // a hash map, so (:sync-data s :from-effect f) turns into {:sync-data s :from-effect f}. A
        // map or nil is used as is, and RT.get gives null for any missing key.
        object payloadIsSeq = ((IFn) SeqPredicateVar.getRawRoot()).invoke(payload);
        // The test follows Clojure truthiness: only null and false count as false, so any other
        // result of seq? selects the conversion.
        object payloadMap = ((payloadIsSeq is bool) ? ((bool) payloadIsSeq) : (payloadIsSeq != null)) ? (object) PersistentHashMap.create((ISeq) ((IFn) SeqVar.getRawRoot()).invoke((object) (ISeq) payload)) : payload;
        object syncData = RT.get(payloadMap, (object) SyncDataKey);
        object fromEffect = RT.get(payloadMap, (object) FromEffectKey);
        // The path starts with the symbol &? and then :managed. get-in treats &? as an ordinary
        // key, so the payload must hold that symbol as a key for a value to come back. Otherwise
        // managed is null.
        object managed = ((IFn) GetInVar.getRawRoot()).invoke(syncData, (object) RT.vector(new object[] {
            Symbol.intern((string) null, "&?"),
            ManagedKey
        }));
        // Calling the keyword on fromEffect is a lookup of :game-id. It yields null when
        // :from-effect is absent, and update-effect then receives a null game id.
        object gameId = ((IFn) GameIdKey).invoke(fromEffect);
        // ctx is passed through unchanged. The :managed keyword here is the same one used as the
        // second step of the get-in path above.
        return ((IFn) UpdateEffectVar.getRawRoot()).invoke(ctx, (object) ManagedKey, gameId, managed);
    }

    /// <summary>
    /// Returns true only for two arguments, the single invoke overload this class overrides.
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
namespace a
{
    /// <summary>
    /// Binds a new OnManagedFunction as the root of on-managed, then replaces the var's metadata.
    /// </summary>
    public static class card_game_expr_36
    {
        public static void eval()
        {
            Var onManagedVar;
            (onManagedVar = RT.var("nornerio.card-game", "on-managed")).bindRoot((object) new OnManagedFunction());
            // The arglists entry records the form [ctx {:keys [sync-data from-effect]}], which
            // matches the two keys invoke reads from the payload. The other entries record source
            // position and file.
            onManagedVar.setMeta((IPersistentMap) RT.mapUniqueKeys(new object[] {
                Keyword.intern((string) null, "arglists"),
                PersistentList.create((IList) new object[] {
                    RT.vector(new object[] {
                        Symbol.intern((string) null, "ctx"),
                        RT.mapUniqueKeys(new object[] {
                            Keyword.intern((string) null, "keys"),
                            RT.vector(new object[] {
                                Symbol.intern((string) null, "sync-data"),
                                Symbol.intern((string) null, "from-effect")
                            })
                        })
                    })
                }),
                Keyword.intern((string) null, "source-span"),
                RT.mapUniqueKeys(new object[] {
                    Keyword.intern((string) null, "start-line"),
                    263,
                    Keyword.intern((string) null, "start-column"),
                    2,
                    Keyword.intern((string) null, "end-line"),
                    267,
                    Keyword.intern((string) null, "end-column"),
                    48
                }),
                Keyword.intern((string) null, "column"),
                2,
                Keyword.intern((string) null, "line"),
                263,
                Keyword.intern((string) null, "file"),
                "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/card-game-master/src/nornerio/card_game.clj"
            }));
        }
    }
}

/// <summary>
/// Gate that calls Callback with ctx and the normalized payload map only when the payload's
/// :sync-result is truthy. Otherwise it returns null without calling Callback.
/// </summary>
public class SyncResultHandler : clojure.lang.AFunction
{
    internal static Keyword SyncResultKey;
    internal static Var SeqVar;
    internal static Var SeqPredicateVar;
    /// <summary>
    /// Assigned by WrapSyncSuccFunction.invokeTyped right after construction. It is cast to IFn and
    /// invoked directly, so it must hold a callable before a payload with a truthy :sync-result
    /// arrives.
    /// </summary>
    internal object Callback;
    static SyncResultHandler()
    {
        SyncResultKey = Keyword.intern((string) null, "sync-result");
        SeqVar = RT.var("clojure.core", "seq");
        SeqPredicateVar = RT.var("clojure.core", "seq?");
    }

    public SyncResultHandler()
    {
    }

    public override object invoke(object ctx, object payload)
    {
        // Same seq-to-map step as OnManagedFunction, so callers may pass keyword-style arguments
        // instead of a map.
        object payloadIsSeq = ((IFn) SeqPredicateVar.getRawRoot()).invoke(payload);
        object payloadMap = ((payloadIsSeq is bool) ? ((bool) payloadIsSeq) : (payloadIsSeq != null)) ? (object) PersistentHashMap.create((ISeq) ((IFn) SeqVar.getRawRoot()).invoke((object) (ISeq) payload)) : payload;
        object syncResult = RT.get(payloadMap, (object) SyncResultKey);
        // Clojure truthiness decides. A :sync-result of 0 or an empty map still calls Callback,
        // while false, null or a missing key returns null. Callback receives payloadMap, so a seq
        // payload reaches it already converted to a map.
        return ((syncResult is bool) ? ((bool) syncResult) : (syncResult != null)) ? ((IFn) Callback).invoke(ctx, payloadMap) : null;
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
/// Factory behind wrap-sync-succ: given a callback it returns a SyncResultHandler holding that
/// callback. Magic.Function adds the typed entry point invokeTyped beside the untyped invoke.
/// </summary>
public class WrapSyncSuccFunction : clojure.lang.AFunction, Magic.Function<IObj, object>
{
    /// <summary>
    /// Keywords for the position metadata that invokeTyped attaches to each handler.
    /// </summary>
    internal static Keyword StartLineKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword EndColumnKey;
    internal static Keyword ColumnKey;
    internal static Keyword SyncResultKey;
    internal static Keyword LineKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;
    internal static Var SeqVar;
    internal static Var SeqPredicateVar;
    static WrapSyncSuccFunction()
    {
        StartLineKey = Keyword.intern((string) null, "start-line");
        SourceSpanKey = Keyword.intern((string) null, "source-span");
        EndColumnKey = Keyword.intern((string) null, "end-column");
        ColumnKey = Keyword.intern((string) null, "column");
        SyncResultKey = Keyword.intern((string) null, "sync-result");
        LineKey = Keyword.intern((string) null, "line");
        EndLineKey = Keyword.intern((string) null, "end-line");
        StartColumnKey = Keyword.intern((string) null, "start-column");
        SeqVar = RT.var("clojure.core", "seq");
        SeqPredicateVar = RT.var("clojure.core", "seq?");
    }

    public WrapSyncSuccFunction()
    {
    }

    /// <summary>
    /// Wraps callback in a fresh SyncResultHandler on every call. Handlers produced from different
    /// functions never share state.
    /// </summary>
    public IObj invokeTyped(object callback)
    {
        // The callback is not checked here. Any value, including null, is stored and is only used
        // when the handler runs with a truthy :sync-result.
        SyncResultHandler handler;
        (handler = new SyncResultHandler()).Callback = callback;
        // withMeta attaches line, column and a source-span map. SyncResultHandler.invoke never
        // reads this metadata, so it does not affect behaviour.
        return ((IObj) handler).withMeta((IPersistentMap) RT.mapUniqueKeys(new object[] {
            LineKey,
            273,
            ColumnKey,
            4,
            SourceSpanKey,
            RT.mapUniqueKeys(new object[] {
                StartLineKey,
                273,
                StartColumnKey,
                4,
                EndLineKey,
                275,
                EndColumnKey,
                27
            })
        }));
    }

    /// <summary>
    /// Untyped entry reached when wrap-sync-succ is called through its var, as system-map does; it
    /// forwards to invokeTyped.
    /// </summary>
    public override object invoke(object callback)
    {
        return invokeTyped(callback);
    }

    /// <summary>
    /// Only one argument is accepted: the callback to wrap.
    /// </summary>
    public override bool HasArity(int arity)
    {
        if (arity != 1)
        {
            return false;
        }
        return true;
    }
}
namespace a
{
    public static class card_game_expr_37
    {
        public static void eval()
        {
            // One WrapSyncSuccFunction instance becomes the root. It keeps no instance state, so
            // that one instance serves every caller.
            Var wrapSyncSuccVar;
            (wrapSyncSuccVar = RT.var("nornerio.card-game", "wrap-sync-succ")).bindRoot((object) new WrapSyncSuccFunction());
            // Metadata records the single arglist [f] together with the source position and file.
            wrapSyncSuccVar.setMeta((IPersistentMap) RT.mapUniqueKeys(new object[] {
                Keyword.intern((string) null, "arglists"),
                PersistentList.create((IList) new object[] {
                    RT.vector(new object[]
                    {
                        Symbol.intern((string) null, "f")
                    })
                }),
                Keyword.intern((string) null, "source-span"),
                RT.mapUniqueKeys(new object[] {
                    Keyword.intern((string) null, "start-line"),
                    271,
                    Keyword.intern((string) null, "start-column"),
                    2,
                    Keyword.intern((string) null, "end-line"),
                    275,
                    Keyword.intern((string) null, "end-column"),
                    28
                }),
                Keyword.intern((string) null, "column"),
                2,
                Keyword.intern((string) null, "line"),
                271,
                Keyword.intern((string) null, "file"),
                "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/card-game-master/src/nornerio/card_game.clj"
            }));
        }
    }
}

/// <summary>
/// One-argument lookup: calls GameSource with :game, then gets gameId from the result. With
/// GameSource {:game {7 g}} (maps are callable), invoking with 7 yields g and invoking with 8
/// yields null.
/// </summary>
public class GameLookup : clojure.lang.AFunction
{
    internal static Keyword GameKey;
    /// <summary>
    /// Set by GameByIdFunction.invokeTyped from the system's :db-kv entry. It is cast to IFn
    /// without a check, so it must be callable with one argument before invoke runs.
    /// </summary>
    internal object GameSource;
    static GameLookup()
    {
        GameKey = Keyword.intern((string) null, "game");
    }

    public GameLookup() { }

    /// <summary>
    /// GameSource is called again on every lookup, so each call sees what it currently returns. If
    /// that call gives null, RT.get returns null for any gameId.
    /// </summary>
    public override object invoke(object gameId) { return (RT.get(((IFn) GameSource).invoke((object) GameKey), gameId)); }

    public override bool HasArity(int arity) { if (arity != 1){ return false; } return true; }
}
/// <summary>
/// Two-argument function that turns a system value into a GameLookup bound to the system's :db-kv
/// entry. In system-map it sits inside fun-wrapper, trace-wrapper and cache-wrapper.
/// </summary>
public class GameByIdFunction : clojure.lang.AFunction, Magic.Function<IObj, object, object>
{
    internal static Keyword DbKvKey;
    internal static Keyword StartLineKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword GameKey;
    internal static Keyword EndColumnKey;
    internal static Keyword ColumnKey;
    internal static Keyword LineKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;
    static GameByIdFunction()
    {
        DbKvKey = Keyword.intern((string) null, "db-kv");
        StartLineKey = Keyword.intern((string) null, "start-line");
        SourceSpanKey = Keyword.intern((string) null, "source-span");
        GameKey = Keyword.intern((string) null, "game");
        EndColumnKey = Keyword.intern((string) null, "end-column");
        ColumnKey = Keyword.intern((string) null, "column");
        LineKey = Keyword.intern((string) null, "line");
        EndLineKey = Keyword.intern((string) null, "end-line");
        StartColumnKey = Keyword.intern((string) null, "start-column");
    }

    public GameByIdFunction()
    {
    }

    /// <summary>
    /// Builds a lookup over the :db-kv entry of system. The second argument is accepted to satisfy
    /// the two-argument arity but is never read.
    /// </summary>
    public IObj invokeTyped(object system, object key)
    {
        // system is read with RT.get directly, without the seq-to-map step DbKvSource applies. A
        // null or missing :db-kv still produces a lookup, and the null only matters once that
        // lookup is invoked.
        object dbKv = RT.get(system, (object) DbKvKey);
        GameLookup lookup;
        (lookup = new GameLookup()).GameSource = dbKv;
        // The returned lookup carries position metadata; GameLookup.invoke does not read it.
        return ((IObj) lookup).withMeta((IPersistentMap) RT.mapUniqueKeys(new object[] {
            LineKey,
            280,
            ColumnKey,
            18,
            SourceSpanKey,
            RT.mapUniqueKeys(new object[] {
                StartLineKey,
                280,
                StartColumnKey,
                18,
                EndLineKey,
                280,
                EndColumnKey,
                59
            })
        }));
    }

    /// <summary>
    /// Untyped entry that forwards both arguments to invokeTyped.
    /// </summary>
    public override object invoke (object system, object key)
    {
        return invokeTyped(system, key);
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
/// Extracts :db-kv from a system value and returns it inside a one-element vector. In system-map
/// this object is the second argument to cache-wrapper around the game-by-id function.
/// </summary>
public class DbKvSource : clojure.lang.AFunction, Magic.Function<APersistentVector, object>
{
    internal static Keyword DbKvKey;
    internal static Var SeqVar;
    internal static Var SeqPredicateVar;
    static DbKvSource()
    {
        DbKvKey = Keyword.intern((string) null, "db-kv");
        SeqVar = RT.var("clojure.core", "seq");
        SeqPredicateVar = RT.var("clojure.core", "seq?");
    }

    public DbKvSource()
    {
    }

    public APersistentVector invokeTyped(object system)
    {
        // A seq system such as (:db-kv d) first becomes {:db-kv d}, while maps and nil pass
        // through unchanged.
        object systemIsSeq = ((IFn) SeqPredicateVar.getRawRoot()).invoke(system);
        object systemMap = ((systemIsSeq is bool) ? ((bool) systemIsSeq) : (systemIsSeq != null)) ? (object) PersistentHashMap.create((ISeq) ((IFn) SeqVar.getRawRoot()).invoke((object) (ISeq) system)) : system;
        // A missing key gives null here, so the result is [nil] rather than an empty vector; the
        // vector always has one element.
        object dbKv = RT.get(systemMap, (object) DbKvKey);
        return (APersistentVector) RT.vector(new object[] {
            dbKv
        });
    }

    public override object invoke(object system)
    {
        return invokeTyped(system);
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
/// Finds a game's :server-url by checking the :game-start map, then :queue-succ, then :in-game. The
/// first truthy value wins.
/// </summary>
public class ServerUrlResolver : clojure.lang.AFunction
{
    internal static Keyword InGameKey;
    internal static Keyword ServerUrlKey;
    internal static Keyword QueueSuccKey;
    internal static Keyword GameStartKey;
    static ServerUrlResolver()
    {
        InGameKey = Keyword.intern((string) null, "in-game");
        ServerUrlKey = Keyword.intern((string) null, "server-url");
        QueueSuccKey = Keyword.intern((string) null, "queue-succ");
        GameStartKey = Keyword.intern((string) null, "game-start");
    }

    public ServerUrlResolver()
    {
    }

    public override object invoke(object game)
    {
        // Keyword calls return null when a stage or the game itself is missing, so an absent stage
        // simply falls through to the next one.
        object gameStartServerUrl = ((IFn) ServerUrlKey).invoke(((IFn) GameStartKey).invoke(game));
        object serverUrl;
        // Trace: for {:game-start {:server-url false} :queue-succ {} :in-game {:server-url s}},
        // the first two lookups are falsy and s is returned. The :in-game value is returned as is,
        // even when it is null or false.
        if (!(gameStartServerUrl is bool ? (bool) gameStartServerUrl : !(gameStartServerUrl == null)))
        {
            object queueSuccServerUrl = ((IFn) ServerUrlKey).invoke(((IFn) QueueSuccKey).invoke(game));
            serverUrl = (queueSuccServerUrl is bool ? (bool) queueSuccServerUrl : !(queueSuccServerUrl == null)) ? queueSuccServerUrl : ((IFn) ServerUrlKey).invoke(((IFn) InGameKey).invoke(game));
        }
        else
        {
            serverUrl = gameStartServerUrl;
        }
        return serverUrl;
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
/// Same three-stage fallback as ServerUrlResolver, applied to :usernames.
/// </summary>
public class UsernamesResolver : clojure.lang.AFunction
{
    internal static Keyword UsernamesKey;
    internal static Keyword InGameKey;
    internal static Keyword QueueSuccKey;
    internal static Keyword GameStartKey;
    static UsernamesResolver()
    {
        UsernamesKey = Keyword.intern((string) null, "usernames");
        InGameKey = Keyword.intern((string) null, "in-game");
        QueueSuccKey = Keyword.intern((string) null, "queue-succ");
        GameStartKey = Keyword.intern((string) null, "game-start");
    }

    public UsernamesResolver()
    {
    }

    public override object invoke(object game)
    {
        object gameStartUsernames = ((IFn) UsernamesKey).invoke(((IFn) GameStartKey).invoke(game));
        object usernames;
        // Truthiness decides, not emptiness. An empty usernames collection under :game-start is
        // truthy and is returned without looking at later stages.
        if (!(gameStartUsernames is bool ? (bool) gameStartUsernames : !(gameStartUsernames == null)))
        {
            object queueSuccUsernames = ((IFn) UsernamesKey).invoke(((IFn) QueueSuccKey).invoke(game));
            // :queue-succ is checked before :in-game. When both hold usernames, the :queue-succ
            // value is returned.
            usernames = (queueSuccUsernames is bool ? (bool) queueSuccUsernames : !(queueSuccUsernames == null)) ? queueSuccUsernames : ((IFn) UsernamesKey).invoke(((IFn) InGameKey).invoke(game));
        }
        else
        {
            usernames = gameStartUsernames;
        }
        return usernames;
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
/// Same three-stage fallback, applied to :field-id.
/// </summary>
public class FieldIdResolver : clojure.lang.AFunction
{
    internal static Keyword InGameKey;
    internal static Keyword QueueSuccKey;
    internal static Keyword FieldIdKey;
    internal static Keyword GameStartKey;
    static FieldIdResolver()
    {
        InGameKey = Keyword.intern((string) null, "in-game");
        QueueSuccKey = Keyword.intern((string) null, "queue-succ");
        FieldIdKey = Keyword.intern((string) null, "field-id");
        GameStartKey = Keyword.intern((string) null, "game-start");
    }

    public FieldIdResolver()
    {
    }

    public override object invoke(object game)
    {
        object gameStartFieldId = ((IFn) FieldIdKey).invoke(((IFn) GameStartKey).invoke(game));
        object fieldId;
        // A :field-id of 0 under :game-start is truthy and wins. Only null or false moves the
        // search on to :queue-succ.
        if (!(gameStartFieldId is bool ? (bool) gameStartFieldId : !(gameStartFieldId == null)))
        {
            object queueSuccFieldId = ((IFn) FieldIdKey).invoke(((IFn) QueueSuccKey).invoke(game));
            fieldId = (queueSuccFieldId is bool ? (bool) queueSuccFieldId : !(queueSuccFieldId == null)) ? queueSuccFieldId : ((IFn) FieldIdKey).invoke(((IFn) InGameKey).invoke(game));
        }
        else
        {
            fieldId = gameStartFieldId;
        }
        return fieldId;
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
/// Same three-stage fallback, applied to :game-type.
/// </summary>
public class GameTypeResolver : clojure.lang.AFunction
{
    internal static Keyword InGameKey;
    internal static Keyword GameTypeKey;
    internal static Keyword QueueSuccKey;
    internal static Keyword GameStartKey;
    static GameTypeResolver()
    {
        InGameKey = Keyword.intern((string) null, "in-game");
        GameTypeKey = Keyword.intern((string) null, "game-type");
        QueueSuccKey = Keyword.intern((string) null, "queue-succ");
        GameStartKey = Keyword.intern((string) null, "game-start");
    }

    public GameTypeResolver()
    {
    }

    public override object invoke(object game)
    {
        object gameStartGameType = ((IFn) GameTypeKey).invoke(((IFn) GameStartKey).invoke(game));
        object gameType;
        if (!(gameStartGameType is bool ? (bool) gameStartGameType : !(gameStartGameType == null)))
        {
            object queueSuccGameType = ((IFn) GameTypeKey).invoke(((IFn) QueueSuccKey).invoke(game));
            // Returns null when none of the three stages has :game-type, and also when game is
            // null.
            gameType = (queueSuccGameType is bool ? (bool) queueSuccGameType : !(queueSuccGameType == null)) ? queueSuccGameType : ((IFn) GameTypeKey).invoke(((IFn) InGameKey).invoke(game));
        }
        else
        {
            gameType = gameStartGameType;
        }
        return gameType;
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
namespace a
{
    public static class card_game_expr_38
    {
        /// <summary>
        /// Builds system-map once. Every var root named below is read at this moment, and
        /// wrap-sync-succ is invoked here. Later rebinding of any of these vars is therefore not
        /// reflected in the stored map.
        /// </summary>
        public static void eval()
        {
            // The map holds five function entries under the card-game namespace and an :event-fns
            // table of ten handlers. f-game-by-id nests GameByIdFunction in fun-wrapper, then in
            // trace-wrapper with a null second argument, then in cache-wrapper with a DbKvSource.
            // Five op-id handlers (register-game-events, in-games, advance-game,
            // game-money-changes, managed) go through wrap-sync-succ and run only on a truthy
            // :sync-result; the rest are stored unwrapped. event-id/advance-game and
            // op-id/advance-game are distinct keys because their namespaces differ.
            Var systemMapVar;
            (systemMapVar = RT.var("nornerio.card-game", "system-map")).bindRoot((object) RT.mapUniqueKeys(new object[] {
                Keyword.intern("card-game", "f-game-by-id"),
                ((IFn) RT.var("robertluo.fun-map.wrapper", "cache-wrapper").getRawRoot()).invoke(
                    (object) ((IFn) RT.var("robertluo.fun-map.wrapper", "trace-wrapper").getRawRoot()).invoke(
                        (object) ((IFn) RT.var("robertluo.fun-map.wrapper", "fun-wrapper").getRawRoot()).invoke((object) new GameByIdFunction()),
                        (object) null),
                    (object) new DbKvSource()),
                Keyword.intern("card-game", "f-server-url"),
                ((IObj) new ServerUrlResolver()).withMeta((IPersistentMap) RT.mapUniqueKeys(new object[] {
                    Keyword.intern((string) null, "line"),
                    283,
                    Keyword.intern((string) null, "column"),
                    5,
                    Keyword.intern((string) null, "source-span"),
                    RT.mapUniqueKeys(new object[] {
                        Keyword.intern((string) null, "start-line"),
                        283,
                        Keyword.intern((string) null, "start-column"),
                        5,
                        Keyword.intern((string) null, "end-line"),
                        285,
                        Keyword.intern((string) null, "end-column"),
                        51
                    })
                })),
                Keyword.intern("card-game", "f-game-players"),
                ((IObj) new UsernamesResolver()).withMeta((IPersistentMap) RT.mapUniqueKeys(new object[] {
                    Keyword.intern((string) null, "line"),
                    288,
                    Keyword.intern((string) null, "column"),
                    5,
                    Keyword.intern((string) null, "source-span"),
                    RT.mapUniqueKeys(new object[] {
                        Keyword.intern((string) null, "start-line"),
                        288,
                        Keyword.intern((string) null, "start-column"),
                        5,
                        Keyword.intern((string) null, "end-line"),
                        290,
                        Keyword.intern((string) null, "end-column"),
                        50
                    })
                })),
                Keyword.intern("card-game", "f-field-id"),
                ((IObj) new FieldIdResolver()).withMeta((IPersistentMap) RT.mapUniqueKeys(new object[] {
                    Keyword.intern((string) null, "line"),
                    293,
                    Keyword.intern((string) null, "column"),
                    5,
                    Keyword.intern((string) null, "source-span"),
                    RT.mapUniqueKeys(new object[] {
                        Keyword.intern((string) null, "start-line"),
                        293,
                        Keyword.intern((string) null, "start-column"),
                        5,
                        Keyword.intern((string) null, "end-line"),
                        295,
                        Keyword.intern((string) null, "end-column"),
                        49
                    })
                })),
                Keyword.intern("card-game", "f-game-type"),
                ((IObj) new GameTypeResolver()).withMeta((IPersistentMap) RT.mapUniqueKeys(new object[] {
                    Keyword.intern((string) null, "line"),
                    298,
                    Keyword.intern((string) null, "column"),
                    5,
                    Keyword.intern((string) null, "source-span"),
                    RT.mapUniqueKeys(new object[] {
                        Keyword.intern((string) null, "start-line"),
                        298,
                        Keyword.intern((string) null, "start-column"),
                        5,
                        Keyword.intern((string) null, "end-line"),
                        300,
                        Keyword.intern((string) null, "end-column"),
                        50
                    })
                })),
                Keyword.intern((string) null, "event-fns"),
                RT.mapUniqueKeys(new object[] {
                    Keyword.intern("event-id", "advance-game"),
                    RT.var("nornerio.card-game", "advance-game").getRawRoot(),
                    Keyword.intern("op-id", "register-game-events"),
                    ((IFn) RT.var("nornerio.card-game", "wrap-sync-succ").getRawRoot()).invoke((object) RT.var("nornerio.card-game", "on-game-events").getRawRoot()),
                    Keyword.intern("op-id", "ready"),
                    RT.var("nornerio.card-game", "on-ready").getRawRoot(),
                    Keyword.intern("op-id", "in-games"),
                    ((IFn) RT.var("nornerio.card-game", "wrap-sync-succ").getRawRoot()).invoke((object) RT.var("nornerio.card-game", "on-in-games").getRawRoot()),
                    Keyword.intern("op-id", "advance-game"),
                    ((IFn) RT.var("nornerio.card-game", "wrap-sync-succ").getRawRoot()).invoke((object) RT.var("nornerio.card-game", "on-advance-game").getRawRoot()),
                    Keyword.intern("op-id", "start-multi-queue"),
                    RT.var("nornerio.card-game", "on-invalid-queue").getRawRoot(),
                    Keyword.intern("op-id", "game-ops"),
                    RT.var("nornerio.card-game", "on-game-ops").getRawRoot(),
                    Keyword.intern("op-id", "game-money-changes"),
                    ((IFn) RT.var("nornerio.card-game", "wrap-sync-succ").getRawRoot()).invoke((object) RT.var("nornerio.card-game", "on-game-money-changes").getRawRoot()),
                    Keyword.intern("op-id", "managed"),
                    ((IFn) RT.var("nornerio.card-game", "wrap-sync-succ").getRawRoot()).invoke((object) RT.var("nornerio.card-game", "on-managed").getRawRoot()),
                    Keyword.intern("op-id", "game-latest"),
                    RT.var("nornerio.card-game", "on-game-latest").getRawRoot()
                })
            }));
            // This metadata records only the source position and file. It has no arglists, because
            // the root is a map rather than a function.
            systemMapVar.setMeta((IPersistentMap) RT.mapUniqueKeys(new object[] {
                Keyword.intern((string) null, "source-span"),
                RT.mapUniqueKeys(new object[] {
                    Keyword.intern((string) null, "start-line"),
                    277,
                    Keyword.intern((string) null, "start-column"),
                    2,
                    Keyword.intern((string) null, "end-line"),
                    312,
                    Keyword.intern((string) null, "end-column"),
                    81
                }),
                Keyword.intern((string) null, "column"),
                2,
                Keyword.intern((string) null, "line"),
                277,
                Keyword.intern((string) null, "file"),
                "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/card-game-master/src/nornerio/card_game.clj"
            }));
        }
    }
}
