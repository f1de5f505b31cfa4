/*
 * Computes how the game flow reacts to one game update, returning a result map, or null when
 * nothing is to happen. Every game attribute comes through lookup functions carried in the context
 * under card-game keys, so the class reads no state of its own beyond its interned keywords and
 * vars. Results combine :db-tx vectors of [:db/assoc key value] steps, :events vectors of
 * {:event-id ... :game-id ...} maps, :data-sync requests and :hyperlink vectors, returned as data
 * and not carried out here. The shown-game id it writes goes under the game-flow namespace key,
 * while the one it reads is :design/showing-game-id.
 */
using clojure.lang;


public class GameFlowControl : AFunction
{
    static internal Keyword GameIdKeyword;
    static internal Keyword HyperlinkTypeKeyword;
    static internal Keyword GameJoinedButNoStartKeyword;
    static internal Keyword EventIdKeyword;
    static internal Keyword ReadyKeyword;
    static internal Keyword InvalidReadyKeyword;
    static internal Keyword GameStartedKeyword;
    static internal Keyword OpReadyKeyword;
    static internal Keyword ElseKeyword;
    static internal Keyword OpInGamesKeyword;
    static internal Keyword NewGamesKeyword;
    static internal Keyword EventsKeyword;
    static internal Keyword GameExpiredKeyword;
    static internal Keyword ServerNameKeyword;
    static internal Keyword FGameTypeKeyword;
    static internal Keyword UpdateTypeKeyword;
    static internal Keyword ServerUrlKeyword;
    static internal Keyword FromGameFlowKeyword;
    static internal Keyword HyperlinkTypeEventsKeyword;
    static internal Keyword DissolvedKeyword;
    static internal Keyword SyncingGameSnKeyword;
    static internal Keyword ShowedGameKeyword;
    static internal Keyword FGameByIdKeyword;
    static internal Keyword GameTypeKeyword;
    static internal Keyword ReasonKeyword;
    static internal Keyword CheckGameIdKeyword;
    static internal Keyword DbAssocKeyword;
    static internal Keyword QueueSuccKeyword;
    static internal Keyword FieldNameKeyword;
    static internal Keyword HyperlinkTypeTextKeyword;
    static internal Keyword DesignShowingGameIdKeyword;
    static internal Keyword InvalidGameOpsKeyword;
    static internal Keyword DataSyncSceneKeyword;
    static internal Keyword GameJoinedAndSceneReadyKeyword;
    static internal Keyword GameOperationKeyword;
    static internal Keyword FServerUrlKeyword;
    static internal Keyword FlowShowingGameIdKeyword;
    static internal Keyword GameUpdatedEventKeyword;
    static internal Keyword ShowingGameSelfPosKeyword;
    static internal Keyword FFieldIdKeyword;
    static internal Keyword HyperlinkKeyword;
    static internal Keyword GameReadyKeyword;
    static internal Keyword GameNotExistKeyword;
    static internal Keyword DbTxKeyword;
    static internal Keyword FieldIdKeyword;
    static internal Keyword OnMatchKeyword;
    static internal Keyword GameStartKeyword;
    static internal Keyword InvalidGameLatestKeyword;
    static internal Keyword GameFieldMapKeyword;
    static internal Keyword InvalidQueueKeyword;
    static internal Keyword HyperlinkTypeGameKeyword;
    static internal Keyword HyperlinkTextKeyword;
    static internal Keyword OpIdSecondKeyword;
    static internal Keyword NewGameSceneReadyKeyword;
    static internal Keyword MessageKeyword;
    static internal Keyword ReadyQueryKeyword;
    static internal Keyword GameNoStartKeyword;
    static internal Keyword OnStartKeyword;
    static internal Var GameFlowContentVar;
    static internal Var ContainsVar;
    static internal Var AssocVar;
    static internal Var NotVar;
    static internal Var SeqVar;
    static internal Var EqualsVar;
    static internal Var NotEqualsVar;
    static internal Var SeqPredVar;
    
    /// <summary>
    /// Keywords and vars are interned once, when the class is first used, and not on every call.
    /// The namespaced keywords have to match exactly the ones the rest of the client reads and
    /// writes; :design/showing-game-id and :nornerio...game-flow/showing-game-id are two different
    /// keys.
    /// </summary>
    static GameFlowControl()
    {
        GameIdKeyword = Keyword.intern(null, "game-id");
        HyperlinkTypeKeyword = Keyword.intern("hyperlink", "type");
        GameJoinedButNoStartKeyword = Keyword.intern("game-flow", "game-joined-but-no-start");
        EventIdKeyword = Keyword.intern(null, "event-id");
        ReadyKeyword = Keyword.intern(null, "ready");
        InvalidReadyKeyword = Keyword.intern(null, "invalid-ready");
        GameStartedKeyword = Keyword.intern(null, "game-started?");
        OpReadyKeyword = Keyword.intern("op-id", "ready");
        ElseKeyword = Keyword.intern(null, "else");
        OpInGamesKeyword = Keyword.intern("op-id", "in-games");
        NewGamesKeyword = Keyword.intern("design", "new-games");
        EventsKeyword = Keyword.intern(null, "events");
        GameExpiredKeyword = Keyword.intern("game-flow", "game-expired");
        ServerNameKeyword = Keyword.intern("server", "name");
        FGameTypeKeyword = Keyword.intern("card-game", "f-game-type");
        UpdateTypeKeyword = Keyword.intern(null, "update-type");
        ServerUrlKeyword = Keyword.intern(null, "server-url");
        FromGameFlowKeyword = Keyword.intern(null, "from-game-flow");
        HyperlinkTypeEventsKeyword = Keyword.intern("hyperlink.type", "events");
        DissolvedKeyword = Keyword.intern(null, "dissolved?");
        SyncingGameSnKeyword = Keyword.intern("nornerio.integrated-client.design.game.game-flow", "syncing-game-sn");
        ShowedGameKeyword = Keyword.intern("nornerio.integrated-client.design.game.game-flow", "showed-game");
        FGameByIdKeyword = Keyword.intern("card-game", "f-game-by-id");
        GameTypeKeyword = Keyword.intern("game", "type");
        ReasonKeyword = Keyword.intern(null, "reason");
        CheckGameIdKeyword = Keyword.intern("nornerio.integrated-client.design.game.game-flow", "check-game-id");
        DbAssocKeyword = Keyword.intern("db", "assoc");
        QueueSuccKeyword = Keyword.intern(null, "queue-succ");
        FieldNameKeyword = Keyword.intern("field", "name");
        HyperlinkTypeTextKeyword = Keyword.intern("hyperlink.type", "text");
        DesignShowingGameIdKeyword = Keyword.intern("design", "showing-game-id");
        InvalidGameOpsKeyword = Keyword.intern(null, "invalid-game-ops");
        DataSyncSceneKeyword = Keyword.intern(null, "data-sync");
        GameJoinedAndSceneReadyKeyword = Keyword.intern("game-flow", "game-joined-and-scene-ready");
        GameOperationKeyword = Keyword.intern(null, "game-operation");
        FServerUrlKeyword = Keyword.intern("card-game", "f-server-url");
        FlowShowingGameIdKeyword = Keyword.intern("nornerio.integrated-client.design.game.game-flow", "showing-game-id");
        GameUpdatedEventKeyword = Keyword.intern("event-id", "game-updated");
        ShowingGameSelfPosKeyword = Keyword.intern("design", "showing-game-self-pos");
        FFieldIdKeyword = Keyword.intern("card-game", "f-field-id");
        HyperlinkKeyword = Keyword.intern(null, "hyperlink");
        GameReadyKeyword = Keyword.intern("game-flow", "game-ready");
        GameNotExistKeyword = Keyword.intern(null, "game-not-exist");
        DbTxKeyword = Keyword.intern(null, "db-tx");
        FieldIdKeyword = Keyword.intern(null, "field-id");
        OnMatchKeyword = Keyword.intern(null, "on-match");
        GameStartKeyword = Keyword.intern(null, "game-start");
        InvalidGameLatestKeyword = Keyword.intern(null, "invalid-game-latest");
        GameFieldMapKeyword = Keyword.intern("design", "game-field-map");
        InvalidQueueKeyword = Keyword.intern("invalid-op", "invalid-queue");
        HyperlinkTypeGameKeyword = Keyword.intern("hyperlink.type", "game");
        HyperlinkTextKeyword = Keyword.intern("hyperlink", "text");
        OpIdSecondKeyword = Keyword.intern(null, "op-id");
        NewGameSceneReadyKeyword = Keyword.intern("design", "new-game-scene-ready");
        MessageKeyword = Keyword.intern(null, "message");
        ReadyQueryKeyword = Keyword.intern(null, "ready?");
        GameNoStartKeyword = Keyword.intern(null, "game-no-start");
        OnStartKeyword = Keyword.intern(null, "on-start");
        GameFlowContentVar = RT.var("nornerio.integrated-client.design.game.game-flow", "game-flow-content");
        ContainsVar = RT.var("clojure.core", "contains?");
        AssocVar = RT.var("clojure.core", "assoc");
        NotVar = RT.var("clojure.core", "not");
        SeqVar = RT.var("clojure.core", "seq");
        EqualsVar = RT.var("clojure.core", "=");
        NotEqualsVar = RT.var("clojure.core", "not=");
        SeqPredVar = RT.var("clojure.core", "seq?");
    }
    
    public GameFlowControl(): base()
    {
    }

    /// <summary>
    /// Calls a var's root function with the given arguments through applyTo, so a thread-local
    /// binding of the var is ignored. Call(AssocVar, m, k, v) is (assoc m k v) and returns a new
    /// map, leaving m unchanged.
    /// </summary>
    static object Call(Var v, params object[] args) => ((IFn)v.getRawRoot()).applyTo(RT.seq(args));

    /// <summary>
    /// True only when the failure map's :reason is :game-not-exist. Reference comparison works
    /// because interned keywords with the same namespace and name are the same object; a null
    /// failure has no reason and gives false.
    /// </summary>
    static bool GameNotExist(object failure) => RT.get(failure, ReasonKeyword) == (object)GameNotExistKeyword;

    /// <summary>
    /// The standard flow of one game, run on each update of it. The shown game goes on to its
    /// content once its scene is ready, or ends as expired when the server no longer has it. While
    /// no game is shown, a started game of a new-style type becomes the shown one: its whole history
    /// is synced, its scene is opened (the game hyperlink) and, with the scene already there, the
    /// table hears it joined. A matched game that has not started is made ready, and tells the
    /// table once ready.
    /// </summary>
    public override object invoke(object ctx, object gameId, object triggerEvent)
    {
        // Each lookup is a function stored in the context; the game found for the id is then
        // passed to the type, server-url and field-id functions.
        object game = ((IFn)RT.get(ctx, FGameByIdKeyword)).invoke(gameId);
        object gameType = ((IFn)RT.get(ctx, FGameTypeKeyword)).invoke(game);
        object serverUrl = ((IFn)RT.get(ctx, FServerUrlKeyword)).invoke(game);
        object fieldId = ((IFn)RT.get(ctx, FFieldIdKeyword)).invoke(game);
        object showingGameId = RT.get(ctx, DesignShowingGameIdKeyword);
        // RT.booleanCast treats only null and false as false, so any other value, including 0,
        // counts as scene ready.
        bool sceneReady = RT.booleanCast(RT.get(ctx, NewGameSceneReadyKeyword));
        // A game counts as expired when either of its failure maps reports :game-not-exist or its
        // :in-game state is dissolved; other failure reasons do not end it.
        bool expired = GameNotExist(RT.get(game, InvalidGameOpsKeyword)) || GameNotExist(RT.get(game, InvalidGameLatestKeyword))
            || RT.booleanCast(RT.get(RT.get(game, Keyword.intern(null, "in-game")), DissolvedKeyword));
        // Builds a one-element vector such as [{:event-id :game-flow/game-ready :game-id 42}] for
        // the :events key.
        object gameEvent(Keyword id) => RT.vector(RT.mapUniqueKeys(EventIdKeyword, id, GameIdKeyword, gameId));
        // equiv compares by value rather than by reference; two null ids are also equal, so a
        // missing id while no game is shown takes this branch.
        if (Util.equiv(gameId, showingGameId))
        {
            // For the shown game, expiry clears the game-flow shown-game id through the db
            // transaction and emits :game-flow/game-expired, even if the scene is not ready.
            if (expired)
                return RT.mapUniqueKeys(DbTxKeyword, RT.vector(RT.vector(DbAssocKeyword, FlowShowingGameIdKeyword, null)), EventsKeyword, gameEvent(GameExpiredKeyword));
            // Until the scene reports ready nothing happens; after that, each non-expired update
            // of the shown game goes to game-flow-content with the game's :ops and the triggering
            // event.
            return sceneReady ? Call(GameFlowContentVar, ctx, gameId, game, RT.get(game, Keyword.intern(null, "ops")), triggerEvent) : null;
        }
        // Only one game is shown at a time: while any game is shown, updates of other games
        // produce nothing. So do expired games and games whose type is not in :design/new-games.
        // contains? tests keys, so for a set it tests membership.
        if (showingGameId != null || expired || !RT.booleanCast(Call(ContainsVar, RT.get(ctx, NewGamesKeyword), gameType)))
            return null;
        // The field entry for the game's field id may carry :on-start and :on-match hyperlinks; a
        // missing field gives null, and then neither is added.
        object field = RT.get(RT.get(ctx, GameFieldMapKeyword), fieldId);
        // Either the game's own :game-start flag or :game-started? in its :in-game state marks it
        // started; being started takes precedence over the ready and queue checks below.
        if (RT.booleanCast(RT.get(game, GameStartKeyword)) || RT.booleanCast(RT.get(RT.get(game, Keyword.intern(null, "in-game")), GameStartedKeyword)))
        {
            // sync-game-full is looked up by name on each call. It receives the db transaction
            // that makes this game the shown one and clears the showed-game marker, along with the
            // game id, the server url and 0L. Its result becomes the base of the response.
            object shown = Call(RT.var("nornerio.integrated-client.design.game.game-flow", "sync-game-full"),
                RT.mapUniqueKeys(DbTxKeyword, RT.vector(RT.vector(DbAssocKeyword, FlowShowingGameIdKeyword, gameId), RT.vector(DbAssocKeyword, ShowedGameKeyword, null))),
                gameId, serverUrl, 0L);
            // The game hyperlink carries the game id, type, field id and server url, tagged with
            // :from-game-flow true.
            object gameHyperlink = RT.mapUniqueKeys(HyperlinkTypeKeyword, HyperlinkTypeGameKeyword, GameIdKeyword, gameId, GameTypeKeyword, gameType,
                FieldIdKeyword, fieldId, ServerUrlKeyword, serverUrl, FromGameFlowKeyword, true);
            // The field's :on-start hyperlink, when present, follows the game one, so the vector
            // has one or two entries.
            object hyperlinks = RT.get(field, OnStartKeyword) == null ? RT.vector(gameHyperlink) : RT.vector(gameHyperlink, RT.get(field, OnStartKeyword));
            // assoc replaces any :hyperlink already in the sync result.
            shown = Call(AssocVar, shown, HyperlinkKeyword, hyperlinks);
            // The joined event is added only when the scene is already ready; otherwise the result
            // carries the sync and hyperlinks alone. assoc here also replaces any :events the sync
            // result had.
            return sceneReady ? Call(AssocVar, shown, EventsKeyword, gameEvent(GameJoinedAndSceneReadyKeyword)) : shown;
        }
        // A not-started game whose :ready map says :ready? only reports :game-flow/game-ready.
        // This check comes before the queue check, so an already ready game is not asked to get
        // ready again.
        if (RT.booleanCast(RT.get(RT.get(game, ReadyKeyword), ReadyQueryKeyword)))
            return RT.mapUniqueKeys(EventsKeyword, gameEvent(GameReadyKeyword));
        // A successful queue with no :invalid-ready failure requests a ready operation; once
        // :invalid-ready is set, no ready request is made from here.
        if (RT.booleanCast(RT.get(game, QueueSuccKeyword)) && RT.get(game, InvalidReadyKeyword) == null)
        {
            // The request is {:data-sync [{:op-id :op-id/ready :game-id id :server-url url}]},
            // plus the field's :on-match hyperlink under :hyperlink when the field has one.
            object ready = RT.mapUniqueKeys(DataSyncSceneKeyword, RT.vector(RT.mapUniqueKeys(OpIdSecondKeyword, OpReadyKeyword, GameIdKeyword, gameId, ServerUrlKeyword, serverUrl)));
            return RT.get(field, OnMatchKeyword) == null ? ready : Call(AssocVar, ready, HyperlinkKeyword, RT.get(field, OnMatchKeyword));
        }
        // Not started, not ready and not queued: this update needs no reaction.
        return null;
    }
    
    public override bool HasArity(int arity)
    {
        switch(arity)
        {
            case 3: return true;
        }
        return false;
    }
}
