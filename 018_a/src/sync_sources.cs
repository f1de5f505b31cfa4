using clojure.lang;

/// <summary>
/// The sync sources the client system joins: each names the server and the request options of the
/// ops it serves, under the context entry :sync-source/&lt;op name&gt; that nornerio.data-sync
/// reads. The card-game entry ops go to the game server's /api, the game's own ops to the
/// :server-url the effect carries, the game events stream is read from /events.
/// </summary>
public static class SyncSourcesBootstrap
{
    static Keyword K(string ns, string name) => Keyword.intern(ns, name);
    static Keyword K(string name) => Keyword.intern(null, name);

    static IPersistentMap PullOp(string opName, params object[] more)
    {
        var kvs = new System.Collections.Generic.List<object> { K("pull-api", "op-name"), K("card-game", opName) };
        kvs.AddRange(more);
        return RT.mapUniqueKeys(kvs.ToArray());
    }

    static object Args(params string[] names) => RT.vector(System.Array.ConvertAll(names, n => (object)K(n)));

    static readonly Keyword RecordDecoder = K("record-compressed-clojure");

    const string GameServerUrl = "https://game.example";

    /// <summary>(ns nornerio.data-sync.sync-source.game-server): queue (and leave it), the games the user is in, ready, money changes.</summary>
    public static void GameServer() => a.client_system_maps_expr.Define("nornerio.data-sync.sync-source.game-server", "sync-source",
        SyncSourceOf.PerOp(new SyncSourceOf { Network = K("api"), Url = GameServerUrl + "/api" }, RT.mapUniqueKeys(
            K("op-id", "in-games"), PullOp("in-games"),
            K("op-id", "start-multi-queue"), PullOp("start-multi-queue", K("pull-api", "args"), Args("field-ids")),
            K("op-id", "stop-multi-queue"), PullOp("stop-multi-queue", K("pull-api", "args"), Args("field-ids")),
            K("op-id", "ready"), PullOp("ready", K("pull-api", "args"), Args("game-id")),
            K("op-id", "game-money-changes"), PullOp("game-money-changes", K("pull-api", "args"), Args("game-id"))),
            K("event-fns"), RT.mapUniqueKeys(K("event-id", "sign-in"), new SyncOnEvent { Effects = RT.vector(RT.mapUniqueKeys(K("op-id"), K("op-id", "in-games"))) })));

    /// <summary>(ns nornerio.data-sync.sync-source.game): the ops of one game, at the game's server.</summary>
    public static void Game() => a.client_system_maps_expr.Define("nornerio.data-sync.sync-source.game", "sync-sources",
        RT.vector(SyncSourceOf.PerOp(new SyncSourceOf { Network = K("api"), ServerFromEffect = true }, RT.mapUniqueKeys(
            K("op-id", "advance-game"), PullOp("advance-game", K("pull-api", "args"), Args("game-id", "pos", "sn", "move")),
            K("op-id", "game-ops"), PullOp("game-ops", K("pull-api", "args"), Args("game-id", "sn"), K("result-decoder"), RecordDecoder),
            K("op-id", "game-latest"), PullOp("game-latest", K("pull-api", "args"), Args("game-id"), K("result-decoder"), RecordDecoder),
            K("op-id", "managed"), PullOp("managed", K("pull-api", "args"), Args("game-id", "managed"),
                K("pull-api", "full-pull"), RT.vector(RT.mapUniqueKeys(Symbol.intern(null, "&?"), RT.vector(K("managed")))))))));

    /// <summary>(ns nornerio.data-sync.sync-source.game-sse): the stream of the user's game events, opened at sign-in.</summary>
    public static void GameSse() => a.client_system_maps_expr.Define("nornerio.data-sync.sync-source.game-sse", "sync-source",
        SyncSourceOf.PerOp(new SyncSourceOf { Network = K("sse"), Url = GameServerUrl + "/events" }, RT.mapUniqueKeys(
            K("op-id", "register-game-events"), RT.mapUniqueKeys(K("result-decoder"), RecordDecoder)),
            K("event-fns"), RT.mapUniqueKeys(K("event-id", "sign-in"), new SyncOnEvent { Effects = RT.vector(RT.mapUniqueKeys(K("op-id"), K("op-id", "register-game-events"))) })));

    /// <summary>
    /// (ns nornerio.data-sync.sync-source.report): the :report effect ({:type action ..}, as a direct event's receipt)
    /// goes as the op :op-id/report, its :type and :event posted to the app events server's client events.
    /// </summary>
    public static void Report() => a.client_system_maps_expr.Define("nornerio.data-sync.sync-source.report", "sync-source",
        SyncSourceOf.PerOp(new SyncSourceOf { Network = K("http"), Url = "https://app.events.example/client-events" }, RT.mapUniqueKeys(
            K("op-id", "report"), RT.mapUniqueKeys(K("pull-api", "args"), Args("type", "event"))),
            K("effect-fns"), RT.mapUniqueKeys(K("report"), new clojure.core.Fn { F2 = (ctx, report) =>
                RT.mapUniqueKeys(K("data-sync"), RT.vector(RT.assoc(report, K("op-id"), K("op-id", "report")))) })));

    /// <summary>
    /// (ns nornerio.data-sync.sync-source.game-server-list): the user's game servers (asked for at each sign-in)
    /// and the fields of their games, at the game server's /api.
    /// </summary>
    public static void GameServerList() => a.client_system_maps_expr.Define("nornerio.data-sync.sync-source.game-server-list", "sync-sources",
        RT.vector(SyncSourceOf.PerOp(new SyncSourceOf { Network = K("api"), Url = GameServerUrl + "/api" }, RT.mapUniqueKeys(
            K("op-id", "game-server-list"), RT.mapUniqueKeys(K("pull-api", "op-name"), K("game-server", "list")),
            K("op-id", "fields-by-types"), RT.mapUniqueKeys(K("pull-api", "op-name"), K("game-server", "fields-by-types"), K("pull-api", "args"), RT.vector(K("game", "types")))),
            K("event-fns"), RT.mapUniqueKeys(K("event-id", "sign-in"), new SyncOnEvent { Effects = RT.vector(RT.mapUniqueKeys(K("op-id"), K("op-id", "game-server-list"))) }))));
}

/// <summary>
/// A sync source: {:network .. :support-op #{..} :op {op-id options} :server {:url ..}}, or, for
/// the ops of a game, :get-server taking the server (its :server-url) from the effect.
/// </summary>
public class SyncSourceOf
{
    internal Keyword Network;
    internal string Url;
    internal bool ServerFromEffect;

    /// <summary>The context entries :sync-source/&lt;op name&gt; of every op in ops, each holding this source.</summary>
    internal static IPersistentMap PerOp(SyncSourceOf of, object ops, params object[] more)
    {
        object source = RT.mapUniqueKeys(Keyword.intern(null, "network"), of.Network, Keyword.intern(null, "op"), ops,
            Keyword.intern(null, "support-op"), ((IFn)RT.var("clojure.core", "set").getRawRoot()).invoke(RT.keys(ops)));
        source = of.ServerFromEffect
            ? RT.assoc(source, Keyword.intern(null, "get-server"), new clojure.core.Fn { F2 = (servers, effect) => effect })
            : RT.assoc(source, Keyword.intern(null, "server"), RT.mapUniqueKeys(Keyword.intern(null, "url"), of.Url));
        IPersistentMap entries = RT.mapUniqueKeys(more);
        for (ISeq s = RT.keys(ops); s != null; s = s.next())
            entries = entries.assoc(Keyword.intern("sync-source", ((Keyword)s.first()).Name), source);
        return entries;
    }
}

/// <summary>(fn [_ _] {:data-sync effects}): an event that starts these syncs.</summary>
public class SyncOnEvent : AFunction
{
    internal object Effects;

    public override object invoke(object ctx, object @event) => RT.mapUniqueKeys(Keyword.intern(null, "data-sync"), Effects);

    public override bool HasArity(int arity) => arity == 2;
}
