using clojure.lang;

/// <summary>
/// nornerio.integrated-client.design.game.entrance: the game entrance's design. From the user's game servers and
/// their fields (the game-server-list sync source, kept at [:game-field-source user :game-server / :server-field])
/// and the fields the server's events made visible ([:game-field-source user :game-field]) it
/// gives the :design/* entries the entrance list and the queue button read, and it runs the queue: the
/// :hyperlink.type/game-queue and -closer openers queue at, and leave, the fields (the game server's multi queue
/// for the new games, else the room's server through :effect/game-server-action), and the entrance's bridge
/// view shows or hides its panels.
/// </summary>
public static class EntranceBootstrap
{
    public static void Initialize()
    {
        a.integrated_client.design.game.entrance_expr_0.eval();
        a.integrated_client.design.game.entrance_expr_1.eval();
        a.integrated_client.design.game.entrance_expr_2.eval();
    }
}

/// <summary>The keys and db readers the entrance's fns share.</summary>
static class Entrance
{
    internal const string Ns = "nornerio.integrated-client.design.game.entrance";

    internal static Keyword K(string name) => Keyword.intern(null, name);
    internal static Keyword K(string ns, string name) => Keyword.intern(ns, name);

    internal static readonly Keyword InQueueKey = K(Ns, "in-queue?");
    internal static readonly Keyword QueueLengthKey = K(Ns, "queue-length");
    internal static readonly Keyword SelectionKey = K(Ns, "selection");
    internal static readonly Keyword ShowKey = K(Ns, "show");
    internal static readonly Keyword ShowFieldKey = K(Ns, "show-field");
    internal static readonly Keyword ShowSelectionKey = K(Ns, "show-selection");
    /// <summary>The fields of the queue on going, or of the last one; the room reads the same entry.</summary>
    internal static readonly Keyword QueueOnGoingKey = K("queue-on-going");
    internal static readonly Keyword FieldIdKey = K("field", "id");
    internal static readonly Keyword FieldIdsKey = K("field-ids");
    internal static readonly Keyword GameTypeKey = K("game", "type");
    internal static readonly Keyword BetCountKey = K("field", "bet-count");
    internal static readonly Keyword DbTxKey = K("db-tx");
    internal static readonly Keyword DataSyncKey = K("data-sync");
    internal static readonly Keyword OpIdKey = K("op-id");
    internal static readonly Keyword HyperlinkKey = K("hyperlink");
    internal static readonly Keyword SyncResultKey = K("sync-result");
    internal static readonly Keyword SyncDataKey = K("sync-data");
    internal static readonly Keyword FromEffectKey = K("from-effect");
    internal static readonly Symbol ResultSym = Symbol.intern(null, "&?");
    internal static readonly Keyword DbAssoc = K("db", "assoc");
    internal static readonly Keyword DbAssocIn = K("db", "assoc-in");

    internal static object Call(string fn, params object[] args) => RT.var("clojure.core", fn).applyTo(RT.seq(args));

    internal static object Db(object ctx, params object[] path) => ((IFn)RT.get(ctx, K("db-kv"))).applyTo(RT.seq(path));

    internal static object User(object ctx) => ((IFn)RT.get(ctx, K("f-token"))).invoke(K("username"));

    /// <summary>The user's game servers: [{:game/type :big-two :game/name .. :game/player-count n} ..].</summary>
    internal static object Servers(object ctx) => Db(ctx, K("game-field-source"), User(ctx), K("game-server"));

    /// <summary>
    /// The user's fields, [{:field/id .. :game/type .. :field/bet-count ..} ..]: those of the user's game servers,
    /// then those the server's events made visible (basic-sse's add/delete-visible-fields).
    /// </summary>
    internal static object Fields(object ctx) => Call("concat", Db(ctx, K("game-field-source"), User(ctx), K("server-field")),
        Db(ctx, K("game-field-source"), User(ctx), K("game-field")));

    internal static object Design(object ctx, string name) => RT.get(ctx, K("design", name));

    internal static bool Truthy(object o) => RT.booleanCast(o);

    /// <summary>{:db-tx [[:db/assoc k v & kvs]]}</summary>
    internal static IPersistentMap Assoc(params object[] kvs)
    {
        var tx = new object[kvs.Length + 1];
        tx[0] = DbAssoc;
        System.Array.Copy(kvs, 0, tx, 1, kvs.Length);
        return RT.mapUniqueKeys(DbTxKey, RT.vector(RT.vector(tx)));
    }

    /// <summary>The pull API's result of a sync event; nil for a failed one.</summary>
    internal static object Result(object resp) => RT.get(RT.get(resp, SyncDataKey), ResultSym);

    /// <summary>Whether every field is of a game the new room shows (:design/new-games).</summary>
    internal static bool AllNewGames(object ctx, object fieldIds)
    {
        object fields = Design(ctx, "game-field-map");
        object newGames = Design(ctx, "new-games");
        for (ISeq s = RT.seq(fieldIds); s != null; s = s.next())
            if (!Truthy(Call("contains?", newGames, RT.get(RT.get(fields, s.first()), GameTypeKey))))
                return false;
        return true;
    }
}

/// <summary>(fnk [db-kv] {field-id field}): the user's fields by id.</summary>
public class GameFieldMapOf : AFunction
{
    public override object invoke(object ctx, object k)
    {
        IPersistentMap map = PersistentArrayMap.EMPTY;
        for (ISeq s = RT.seq(Entrance.Fields(ctx)); s != null; s = s.next()) map = map.assoc(RT.get(s.first(), Entrance.FieldIdKey), s.first());
        return map;
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// {game-type {field-id field}}: the fields of the games the user's servers run, by game; a field of a game no
/// server runs is left out.
/// </summary>
public class SafeGameServerOf : AFunction
{
    public override object invoke(object ctx, object k)
    {
        object types = Entrance.Call("set", Entrance.Call("map", Entrance.GameTypeKey, Entrance.Servers(ctx)));
        IPersistentMap byType = PersistentArrayMap.EMPTY;
        for (ISeq s = RT.seq(Entrance.Fields(ctx)); s != null; s = s.next())
        {
            object type = RT.get(s.first(), Entrance.GameTypeKey);
            if (!Entrance.Truthy(Entrance.Call("contains?", types, type))) continue;
            byType = byType.assoc(type, RT.assoc(RT.get(byType, type) ?? PersistentArrayMap.EMPTY, RT.get(s.first(), Entrance.FieldIdKey), s.first()));
        }
        return byType;
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>(fnk [game-servers] (fn [game-type] (Key (server-of game-type)))): a game's server's entry, by game.</summary>
public class ServerEntryFnOf : AFunction
{
    internal Keyword Key;

    public override object invoke(object ctx, object k)
    {
        object servers = Entrance.Servers(ctx);
        return new clojure.core.Fn
        {
            F1 = gameType =>
            {
                for (ISeq s = RT.seq(servers); s != null; s = s.next())
                    if (Util.equiv(RT.get(s.first(), Entrance.GameTypeKey), gameType)) return RT.get(s.first(), Key);
                return null;
            },
        };
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>(fnk [db-kv] (db-kv Key)), or Default when the db has none.</summary>
public class EntranceDbOf : AFunction
{
    internal Keyword Key;
    internal object Default;

    public override object invoke(object ctx, object k) => Entrance.Db(ctx, Key) ?? Default;

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>The fields chosen for the global queue while no queue runs: the queue ready to fire.</summary>
public class QueueReadyToFireOf : AFunction
{
    public override object invoke(object ctx, object k) =>
        Entrance.Truthy(Entrance.Db(ctx, Entrance.InQueueKey)) ? null : RT.seq(Entrance.Db(ctx, Entrance.SelectionKey));

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>(fnk [in-game-id f-game-by-id f-field-id] ..): the field of the game the user is in.</summary>
public class InGameFieldOf : AFunction
{
    public override object invoke(object ctx, object k)
    {
        object gameId = Entrance.Design(ctx, "in-game-id");
        if (gameId == null) return null;
        object game = ((IFn)RT.get(ctx, Entrance.K("card-game", "f-game-by-id"))).invoke(gameId);
        return ((IFn)RT.get(ctx, Entrance.K("card-game", "f-field-id"))).invoke(game);
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>The field of the queue on going, or of the last one (its first field).</summary>
public class LastQueueFieldOf : AFunction
{
    public override object invoke(object ctx, object k) =>
        RT.get(Entrance.Design(ctx, "game-field-map"), RT.first(Entrance.Design(ctx, "queue-on-going")));

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// The entrance list's model: {:show :show-field :show-selection :top-game-type :only-global-game? :selection
/// :on-going :entrances [{:game-type t :content [{:type :field :field f :on-click hyperlink} ..]} ..]}, a game
/// for each of the user's servers but the MultiChat hall, in their order, with its fields from the lowest bet up; a
/// field's click queues at it. :show is nil unless a bridge view set it. The hall is the guild chat's server
/// (ConsortiaCtrler connects to its field), not a game, and the entrance list leaves out only NoneType and Type23ch.
/// </summary>
public class EntranceModelOf : AFunction
{
    public override object invoke(object ctx, object k)
    {
        object fieldsByType = Entrance.Design(ctx, "safe-game-server");
        object onGoing = Entrance.Design(ctx, "queue-on-going");
        IPersistentVector entrances = PersistentVector.EMPTY;
        for (ISeq s = RT.seq(Entrance.Servers(ctx)); s != null; s = s.next())
        {
            object type = RT.get(s.first(), Entrance.GameTypeKey);
            if (Util.equiv(type, Entrance.K("MultiChat"))) continue;
            object fields = Entrance.Call("sort-by", Entrance.BetCountKey, Entrance.Call("vals", RT.get(fieldsByType, type)));
            IPersistentVector content = PersistentVector.EMPTY;
            for (ISeq f = RT.seq(fields); f != null; f = f.next())
                content = content.cons(RT.mapUniqueKeys(Entrance.K("type"), Entrance.K("field"), Entrance.K("field"), f.first(),
                    Entrance.K("on-click"), RT.mapUniqueKeys(Entrance.K("hyperlink", "type"), Entrance.K("hyperlink.type", "game-queue"),
                        Entrance.FieldIdsKey, RT.vector(RT.get(f.first(), Entrance.FieldIdKey)))));
            entrances = entrances.cons(RT.mapUniqueKeys(Entrance.K("game-type"), type, Entrance.K("content"), content));
        }
        object topField = RT.get(Entrance.Design(ctx, "game-field-map"), RT.first(onGoing) ?? Entrance.Design(ctx, "in-game-field"));
        return RT.mapUniqueKeys(
            Entrance.K("show"), Entrance.Db(ctx, Entrance.ShowKey),
            Entrance.K("show-field"), Entrance.Truthy(Entrance.Db(ctx, Entrance.ShowFieldKey)),
            Entrance.K("show-selection"), Entrance.Truthy(Entrance.Db(ctx, Entrance.ShowSelectionKey)),
            Entrance.K("top-game-type"), RT.get(topField, Entrance.GameTypeKey),
            Entrance.K("only-global-game?"), false,
            Entrance.K("selection"), Entrance.Db(ctx, Entrance.SelectionKey) ?? PersistentVector.EMPTY,
            Entrance.K("on-going"), onGoing ?? PersistentVector.EMPTY,
            Entrance.K("entrances"), entrances);
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// on-game-server-list: the user's game servers, kept; then the fields of their games are asked for
/// (:op-id/fields-by-types).
/// </summary>
public class OnGameServerListFn : AFunction
{
    public override object invoke(object ctx, object resp)
    {
        if (!Entrance.Truthy(RT.get(resp, Entrance.SyncResultKey))) return null;
        object servers = Entrance.Result(resp);
        return RT.mapUniqueKeys(
            Entrance.DbTxKey, RT.vector(RT.vector(Entrance.DbAssocIn, RT.vector(Entrance.K("game-field-source"), Entrance.User(ctx), Entrance.K("game-server")), servers)),
            Entrance.DataSyncKey, RT.vector(RT.mapUniqueKeys(Entrance.OpIdKey, Entrance.K("op-id", "fields-by-types"),
                Entrance.K("game", "types"), Entrance.Call("vec", Entrance.Call("map", Entrance.GameTypeKey, servers)))));
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>on-fields-by-types: the fields of the user's games, kept as the fields of the user's servers.</summary>
public class OnFieldsByTypesFn : AFunction
{
    public override object invoke(object ctx, object resp) =>
        Entrance.Truthy(RT.get(resp, Entrance.SyncResultKey))
            ? RT.mapUniqueKeys(Entrance.DbTxKey, RT.vector(RT.vector(Entrance.DbAssocIn,
                RT.vector(Entrance.K("game-field-source"), Entrance.User(ctx), Entrance.K("server-field")), Entrance.Call("vec", Entrance.Result(resp)))))
            : null;

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// on-multi-queue-started: the fields of a queue the server took are the queue on going; the player waits in
/// it while the server counts players waiting (:queue-length), a game found at once ending the wait. A refused
/// queue leaves the player out of any.
/// </summary>
public class OnMultiQueueStartedFn : AFunction
{
    public override object invoke(object ctx, object resp)
    {
        if (!Entrance.Truthy(RT.get(resp, Entrance.SyncResultKey))) return Entrance.Assoc(Entrance.InQueueKey, false);
        object length = RT.get(Entrance.Result(resp), Entrance.K("queue-length")) ?? 0L;
        return Entrance.Assoc(Entrance.QueueOnGoingKey, RT.get(RT.get(resp, Entrance.FromEffectKey), Entrance.FieldIdsKey),
            Entrance.InQueueKey, RT.longCast(length) > 0, Entrance.QueueLengthKey, length);
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>on-multi-queue-stopped: the server let the player out of the queue.</summary>
public class OnMultiQueueStoppedFn : AFunction
{
    public override object invoke(object ctx, object resp) =>
        Entrance.Truthy(RT.get(resp, Entrance.SyncResultKey)) ? Entrance.Assoc(Entrance.InQueueKey, false, Entrance.QueueLengthKey, 0L) : null;

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>on-game-updated: a game found for the player (its :queue-succ) ends the wait in the queue.</summary>
public class OnQueueGameUpdatedFn : AFunction
{
    public override object invoke(object ctx, object e)
    {
        if (!Entrance.Truthy(Entrance.Db(ctx, Entrance.InQueueKey))) return null;
        object game = ((IFn)RT.get(ctx, Entrance.K("card-game", "f-game-by-id"))).invoke(RT.get(e, Entrance.K("game-id")));
        return RT.get(game, Entrance.K("queue-succ")) == null ? null : Entrance.Assoc(Entrance.InQueueKey, false, Entrance.QueueLengthKey, 0L);
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// The opener of :hyperlink.type/game-queue: queues at the hyperlink's :field-ids, else again at the queue on
/// going; nothing when there is neither. The new games' fields queue at the game server's multi queue; any
/// other field at the server of the room the player is in (:effect/game-server-action :start-queue).
/// </summary>
public class OpenEntranceGameQueue : AFunction
{
    public override object invoke(object ctx, object e)
    {
        object fieldIds = RT.get(RT.get(e, Entrance.HyperlinkKey), Entrance.FieldIdsKey) ?? Entrance.Design(ctx, "queue-on-going");
        if (RT.count(fieldIds) == 0) return null;
        fieldIds = Entrance.Call("vec", fieldIds);
        if (!Entrance.AllNewGames(ctx, fieldIds))
            return RT.mapUniqueKeys(Entrance.K("effect", "game-server-action"), RT.mapUniqueKeys(Entrance.K("action"), Entrance.K("start-queue")));
        return RT.mapUniqueKeys(Entrance.DataSyncKey, RT.vector(RT.mapUniqueKeys(Entrance.OpIdKey, Entrance.K("op-id", "start-multi-queue"),
            Entrance.FieldIdsKey, fieldIds)));
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// The opener of :hyperlink.type/game-queue-closer: leaves the global queue at the game server; out of it, the
/// queue at the room's server (:effect/game-server-action :stop-queue). The queue's fields stay the ones the
/// start button queues at again.
/// </summary>
public class CloseEntranceGameQueue : AFunction
{
    public override object invoke(object ctx, object e)
    {
        if (!Entrance.Truthy(Entrance.Design(ctx, "in-global-queue?")))
            return RT.mapUniqueKeys(Entrance.K("effect", "game-server-action"), RT.mapUniqueKeys(Entrance.K("action"), Entrance.K("stop-queue")));
        return RT.mapUniqueKeys(Entrance.DataSyncKey, RT.vector(RT.mapUniqueKeys(Entrance.OpIdKey, Entrance.K("op-id", "stop-multi-queue"),
            Entrance.FieldIdsKey, Entrance.Call("vec", Entrance.Design(ctx, "queue-on-going")))));
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// The opener of :hyperlink.type/bridge-view for :bridge-view-id/game-entrance: the entrance shows or hides the
/// panels the hyperlink names (:show, :show-field, :show-selection); other bridge views are the app's.
/// </summary>
public class OpenEntranceBridgeView : AFunction
{
    public override object invoke(object ctx, object e)
    {
        object hyperlink = RT.get(e, Entrance.HyperlinkKey);
        if (!Util.equiv(RT.get(hyperlink, Entrance.K("bridge-view-id")), Entrance.K("bridge-view-id", "game-entrance"))) return null;
        IPersistentVector txs = PersistentVector.EMPTY;
        foreach (var (from, to) in new[] { ("show", Entrance.ShowKey), ("show-field", Entrance.ShowFieldKey), ("show-selection", Entrance.ShowSelectionKey) })
            if (Entrance.Truthy(Entrance.Call("contains?", hyperlink, Entrance.K(from))))
                txs = txs.cons(RT.vector(Entrance.DbAssoc, to, RT.get(hyperlink, Entrance.K(from))));
        return RT.mapUniqueKeys(Entrance.DbTxKey, txs);
    }

    public override bool HasArity(int arity) => arity == 2;
}

namespace a.integrated_client.design.game
{
    public static class entrance_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, Entrance.Ns));
            ((IFn)new GdNamespaceLoader
            {
                Requires = new object[]
                {
                    RT.vector(Symbol.intern(null, "robertluo.fun-map.wrapper")),
                    RT.vector(Symbol.intern(null, "nornerio.hyperlink"), Keyword.intern(null, "refer"), RT.vector(Symbol.intern(null, "open-hyperlink"))),
                },
            }).invoke();
            LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = Symbol.intern(null, Entrance.Ns) });
        }
    }

    /// <summary>
    /// (def system-map {...}): the entrance's :design/* entries over the user's servers and fields and the
    /// queue's db entries, and the handlers of the syncs that fill them.
    /// </summary>
    public static class entrance_expr_1
    {
        public static void eval()
        {
            Keyword d(string name) => Keyword.intern("design", name);
            object fw(IFn f) => ((IFn)RT.var("robertluo.fun-map.wrapper", "fun-wrapper").getRawRoot()).invoke(f);
            RT.var(Entrance.Ns, "system-map").bindRoot(RT.mapUniqueKeys(
                d("game-field-map"), fw(new GameFieldMapOf()),
                d("safe-game-server"), fw(new SafeGameServerOf()),
                d("f-player-count"), fw(new ServerEntryFnOf { Key = Keyword.intern("game", "player-count") }),
                d("f-game-name-in-circle"), fw(new ServerEntryFnOf { Key = Keyword.intern("game", "name") }),
                d("queue-on-going"), fw(new EntranceDbOf { Key = Entrance.QueueOnGoingKey }),
                d("queue-ready-to-fire"), fw(new QueueReadyToFireOf()),
                d("in-global-queue?"), fw(new EntranceDbOf { Key = Entrance.InQueueKey, Default = false }),
                d("global-queue-length"), fw(new EntranceDbOf { Key = Entrance.QueueLengthKey, Default = 0L }),
                d("in-game-field"), fw(new InGameFieldOf()),
                d("last-queue-field"), fw(new LastQueueFieldOf()),
                d("entrance-model"), fw(new EntranceModelOf()),
                Keyword.intern(null, "event-fns"), RT.mapUniqueKeys(
                    Keyword.intern("op-id", "game-server-list"), new OnGameServerListFn(),
                    Keyword.intern("op-id", "fields-by-types"), new OnFieldsByTypesFn(),
                    Keyword.intern("op-id", "start-multi-queue"), new OnMultiQueueStartedFn(),
                    Keyword.intern("op-id", "stop-multi-queue"), new OnMultiQueueStoppedFn(),
                    Keyword.intern("event-id", "game-updated"), new OnQueueGameUpdatedFn())));
        }
    }

    /// <summary>The openers of the queue's hyperlinks and of the entrance's bridge view.</summary>
    public static class entrance_expr_2
    {
        public static void eval()
        {
            var open = (MultiFn)RT.var("nornerio.hyperlink", "open-hyperlink").getRawRoot();
            Keyword t(string name) => Keyword.intern("hyperlink.type", name);
            open.addMethod(t("game-queue"), new OpenEntranceGameQueue());
            open.addMethod(t("game-queue-closer"), new CloseEntranceGameQueue());
            open.addMethod(t("bridge-view"), new OpenEntranceBridgeView());
        }
    }
}
