using clojure.lang;

/// <summary>
/// nornerio.card-game: the card games the user is in, kept in the db under [:game game-id], and
/// the server ops that fill it. Pull-api results come under the symbol &amp;? of :sync-data.
/// </summary>
public static class CardGameBootstrap
{
    public static void Initialize()
    {
        a.card_game_expr_0.eval();
        a.card_game_expr_1.eval();
        a.card_game_expr_2.eval();
        a.card_game_expr_3.eval();
        a.card_game_expr_36.eval();
        a.card_game_expr_37.eval();
        a.card_game_expr_38.eval();
    }
}

/// <summary>
/// The keys and helpers the card-game handlers share.
/// </summary>
static class CardGame
{
    internal static readonly Keyword GameKey = Keyword.intern(null, "game");
    internal static readonly Keyword GameIdKey = Keyword.intern(null, "game-id");
    internal static readonly Keyword SyncDataKey = Keyword.intern(null, "sync-data");
    internal static readonly Keyword SyncResultKey = Keyword.intern(null, "sync-result");
    internal static readonly Keyword FromEffectKey = Keyword.intern(null, "from-effect");
    internal static readonly Keyword DbTxKey = Keyword.intern(null, "db-tx");
    internal static readonly Keyword EventsKey = Keyword.intern(null, "events");
    internal static readonly Keyword EventIdKey = Keyword.intern(null, "event-id");
    internal static readonly Keyword OpsKey = Keyword.intern(null, "ops");
    internal static readonly Keyword CountdownKey = Keyword.intern(null, "countdown");
    internal static readonly Keyword AssocInKey = Keyword.intern("db", "assoc-in");
    internal static readonly Symbol ResultSym = Symbol.intern(null, "&?");
    static readonly Var MergeVar = RT.var("clojure.core", "merge");

    internal static object Result(object resp) => RT.get(RT.get(resp, SyncDataKey), ResultSym);

    internal static object GameOf(object ctx, object gameId) => ((IFn)RT.get(ctx, Keyword.intern("card-game", "f-game-by-id"))).invoke(gameId);

    /// <summary>(update-effect ctx k game-id v)</summary>
    internal static object Update(object ctx, object k, object gameId, object v) =>
        ((IFn)RT.var("nornerio.card-game", "update-effect").getRawRoot()).invoke(ctx, k, gameId, v);

    internal static readonly Keyword MoneyChangeKey = Keyword.intern(null, "game-money-change");
    internal static readonly Keyword UpdateTypeKey = Keyword.intern(null, "update-type");
    internal static readonly Keyword DeltaKey = Keyword.intern(null, "delta");
    static readonly Keyword ManagedKey = Keyword.intern(null, "managed");
    static readonly Keyword ScoreTypeKey = Keyword.intern(null, "score-type");

    /// <summary>The money changes by their :score-type, each type's in the order they came.</summary>
    static object ByScoreType(object grouped, object records)
    {
        for (ISeq s = RT.seq(records); s != null; s = s.next())
        {
            object type = RT.get(s.first(), ScoreTypeKey);
            grouped = RT.assoc(grouped ?? PersistentArrayMap.EMPTY, type, RT.conj((IPersistentCollection)(RT.get(grouped, type) ?? PersistentVector.EMPTY), s.first()));
        }
        return grouped ?? PersistentArrayMap.EMPTY;
    }

    /// <summary>
    /// The writes of a game's new data {k v}: :ops and :countdown (keyed by sn) merge into what the
    /// game has, the rest replace; a money change (a record, {:score-type .. :users-change ..}) joins
    /// the game's money changes by score type, and all of them (a seq of records) replace them. Then
    /// :event-id/game-updated for the game, with the :update-type of a money change and the change as
    /// its :delta, or the :update-type :managed of the seats' managed states.
    /// </summary>
    internal static object Store(object ctx, object gameId, object parts)
    {
        object game = GameOf(ctx, gameId);
        IPersistentVector txs = PersistentVector.EMPTY;
        object updated = RT.mapUniqueKeys(EventIdKey, Keyword.intern("event-id", "game-updated"), GameIdKey, gameId);
        for (ISeq s = RT.seq(parts); s != null; s = s.next())
        {
            var e = (IMapEntry)s.first();
            object v = e.key() == OpsKey || e.key() == CountdownKey ? ((IFn)MergeVar.getRawRoot()).invoke(RT.get(game, e.key()), e.val()) : e.val();
            if (e.key() == MoneyChangeKey)
            {
                bool one = e.val() is IPersistentMap;
                v = one ? ByScoreType(RT.get(game, MoneyChangeKey), RT.vector(e.val())) : ByScoreType(null, e.val());
                updated = RT.assoc(RT.assoc(updated, UpdateTypeKey, Keyword.intern(null, one ? "game-money-change" : "game-money-changes")), DeltaKey, e.val());
            }
            else if (e.key() == ManagedKey) updated = RT.assoc(updated, UpdateTypeKey, ManagedKey);
            txs = txs.cons(RT.nth(RT.get(Update(ctx, e.key(), gameId, v), DbTxKey), 0));
        }
        return RT.mapUniqueKeys(DbTxKey, txs, EventsKey, RT.vector(updated));
    }
}

/// <summary>
/// (defn update-effect [ctx k game-id v] {:db-tx [[:db/assoc-in [:game game-id k] v]] :events
/// [{:event-id :event-id/game-updated :game-id game-id :update-type k}]})
/// </summary>
public class UpdateEffectFn : AFunction
{
    public override object invoke(object ctx, object k, object gameId, object v) =>
        RT.mapUniqueKeys(CardGame.DbTxKey, RT.vector(RT.vector(CardGame.AssocInKey, RT.vector(CardGame.GameKey, gameId, k), v)),
            CardGame.EventsKey, RT.vector(RT.mapUniqueKeys(CardGame.EventIdKey, Keyword.intern("event-id", "game-updated"), CardGame.GameIdKey, gameId, CardGame.UpdateTypeKey, k)));

    public override bool HasArity(int arity) => arity == 4;
}

/// <summary>
/// (defn advance-game [ctx {:keys [game-id pos sn move] :as evt}]): sends the move to the game's
/// server; the event's connection timeouts go into the request.
/// </summary>
public class AdvanceGameFn : AFunction
{
    static readonly Keyword[] MoveKeys = { CardGame.GameIdKey, Keyword.intern(null, "pos"), Keyword.intern(null, "sn"), Keyword.intern(null, "move") };
    static readonly Keyword[] TimeoutKeys = { Keyword.intern(null, "connection-timeout"), Keyword.intern(null, "connection-request-timeout") };

    public override object invoke(object ctx, object evt)
    {
        IFn selectKeys = (IFn)RT.var("clojure.core", "select-keys").getRawRoot();
        object timeouts = selectKeys.invoke(evt, RT.vector(TimeoutKeys));
        object serverUrl = ((IFn)RT.get(ctx, Keyword.intern("card-game", "f-server-url"))).invoke(CardGame.GameOf(ctx, RT.get(evt, CardGame.GameIdKey)));
        object effect = RT.assoc(RT.assoc(RT.assoc(selectKeys.invoke(evt, RT.vector(MoveKeys)),
                Keyword.intern(null, "op-id"), Keyword.intern("op-id", "advance-game")),
                Keyword.intern(null, "server-url"), serverUrl),
            Keyword.intern(null, "f-req-template"), new clojure.core.Fn
            {
                F1 = opts => ((IFn)RT.var("clojure.core", "merge").getRawRoot()).invoke(
                    ((IFn)RT.var("nornerio.data-sync.effect.request", "req-template").getRawRoot()).invoke(opts), timeouts),
            });
        return RT.mapUniqueKeys(Keyword.intern(null, "data-sync"), RT.vector(effect));
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// on-game-events: a message of the game events stream, {:game-id g & parts} (a stage such as
/// :game-start or :queue-succ, new :ops, :countdown, :game-money-change), kept as the game's data.
/// </summary>
public class OnGameEventsFn : AFunction
{
    public override object invoke(object ctx, object resp)
    {
        object data = RT.get(resp, CardGame.SyncDataKey);
        return CardGame.Store(ctx, RT.get(data, CardGame.GameIdKey), RT.dissoc(data, CardGame.GameIdKey));
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// on-in-games: the games the user is in, [{:game-id .. :server-url .. :usernames .. :field-id ..
/// :game-type ..}]; their ids go to [:in-games] and each to its game's :in-game.
/// </summary>
public class OnInGamesFn : AFunction
{
    public override object invoke(object ctx, object resp)
    {
        object games = CardGame.Result(resp);
        IPersistentVector ids = PersistentVector.EMPTY, txs = PersistentVector.EMPTY, events = PersistentVector.EMPTY;
        for (ISeq s = RT.seq(games); s != null; s = s.next())
        {
            object id = RT.get(s.first(), CardGame.GameIdKey);
            object stored = CardGame.Store(ctx, id, RT.mapUniqueKeys(Keyword.intern(null, "in-game"), s.first()));
            ids = ids.cons(id);
            txs = txs.cons(RT.first(RT.get(stored, CardGame.DbTxKey)));
            events = events.cons(RT.first(RT.get(stored, CardGame.EventsKey)));
        }
        return RT.mapUniqueKeys(CardGame.DbTxKey, txs.cons(RT.vector(Keyword.intern("db", "assoc"), Keyword.intern(null, "in-games"), ids)), CardGame.EventsKey, events);
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>on-advance-game: the accepted move comes back as the game's new {:ops {sn op}}.</summary>
public class OnAdvanceGameFn : AFunction
{
    public override object invoke(object ctx, object resp) =>
        CardGame.Store(ctx, RT.get(RT.get(resp, CardGame.FromEffectKey), CardGame.GameIdKey), CardGame.Result(resp));

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// The result of an op on a game, kept under Key of the game the effect named; where the op's
/// failure is the game's data too, the failure's data is kept under FailKey, which a success
/// clears.
/// </summary>
public class OnGameResultFn : AFunction
{
    internal Keyword Key;
    internal Keyword FailKey;

    public override object invoke(object ctx, object resp)
    {
        object gameId = RT.get(RT.get(resp, CardGame.FromEffectKey), CardGame.GameIdKey);
        return RT.booleanCast(RT.get(resp, CardGame.SyncResultKey))
            ? CardGame.Store(ctx, gameId, FailKey == null ? RT.mapUniqueKeys(Key, CardGame.Result(resp)) : RT.mapUniqueKeys(Key, CardGame.Result(resp), FailKey, null))
            : CardGame.Store(ctx, gameId, RT.mapUniqueKeys(FailKey, RT.get(resp, CardGame.SyncDataKey)));
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>on-invalid-queue: a refused queue request leaves its failure at :invalid-op/invalid-queue, an accepted one clears it.</summary>
public class OnInvalidQueueFn : AFunction
{
    public override object invoke(object ctx, object resp) =>
        RT.mapUniqueKeys(CardGame.DbTxKey, RT.vector(RT.vector(Keyword.intern("db", "assoc"), Keyword.intern("invalid-op", "invalid-queue"),
            RT.booleanCast(RT.get(resp, CardGame.SyncResultKey)) ? null : RT.get(resp, CardGame.SyncDataKey))));

    public override bool HasArity(int arity) => arity == 2;
}

namespace a
{
    public static class card_game_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.card-game"));
            ((IFn)new GdNamespaceLoader
            {
                Requires = new object[]
                {
                    RT.vector(Symbol.intern(null, "robertluo.fun-map.wrapper")),
                    RT.vector(Symbol.intern(null, "nornerio.data-sync.effect.request")),
                    RT.vector(Symbol.intern(null, "nornerio.card-game.hyperlink-opener")),
                },
            }).invoke();
            LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = Symbol.intern(null, "nornerio.card-game") });
        }
    }

    public static class card_game_expr_1
    {
        public static void eval()
        {
            RT.var("nornerio.card-game", "update-effect").bindRoot(new UpdateEffectFn());
            RT.var("nornerio.card-game", "advance-game").bindRoot(new AdvanceGameFn());
        }
    }

    public static class card_game_expr_2
    {
        public static void eval()
        {
            RT.var("nornerio.card-game", "on-game-events").bindRoot(new OnGameEventsFn());
            RT.var("nornerio.card-game", "on-in-games").bindRoot(new OnInGamesFn());
            RT.var("nornerio.card-game", "on-advance-game").bindRoot(new OnAdvanceGameFn());
            RT.var("nornerio.card-game", "on-invalid-queue").bindRoot(new OnInvalidQueueFn());
        }
    }

    public static class card_game_expr_3
    {
        public static void eval()
        {
            Keyword k(string name) => Keyword.intern(null, name);
            RT.var("nornerio.card-game", "on-ready").bindRoot(new OnGameResultFn { Key = k("ready"), FailKey = k("invalid-ready") });
            RT.var("nornerio.card-game", "on-game-ops").bindRoot(new OnGameResultFn { Key = CardGame.OpsKey, FailKey = k("invalid-game-ops") });
            RT.var("nornerio.card-game", "on-game-latest").bindRoot(new OnGameResultFn { Key = k("latest"), FailKey = k("invalid-game-latest") });
            RT.var("nornerio.card-game", "on-game-money-changes").bindRoot(new OnGameResultFn { Key = k("game-money-change") });
        }
    }
}
