using clojure.lang;

namespace a.integrated_client.design.game
{
    /// <summary>
    /// (def system-map {...}): the :design/* entries that read the flow's own db keys and the shown
    /// game, and the events each handler of the namespace answers. A failed sync of the ops the
    /// flow asks for shows its message, except the failures the game itself explains.
    /// </summary>
    public static class game_flow_expr_23
    {
        const string Ns = "nornerio.integrated-client.design.game.game-flow";

        /// <summary>
        /// Wraps the getter three times, innermost first: fun-wrapper around the getter,
        /// trace-wrapper around that with nil as its second argument, then cache-wrapper with the
        /// inputs object. The wrapper vars are looked up on every call, and each design key gets
        /// its own wrapped value.
        /// </summary>
        static object Resolver(IFn getter, IFn inputs)
        {
            IFn wrapper(string name) => (IFn)RT.var("robertluo.fun-map.wrapper", name).getRawRoot();
            return wrapper("cache-wrapper").invoke(wrapper("trace-wrapper").invoke(wrapper("fun-wrapper").invoke(getter), null), inputs);
        }

        /// <summary>
        /// Returns the var's current root value. Handlers are captured as values when eval runs, so
        /// a later redefinition of one leaves the map holding the old function.
        /// </summary>
        static object Fn(string name) => RT.var(Ns, name).getRawRoot();

        /// <summary>
        /// Asks mk-on-sync-fail for a failure handler that carries the given message prefix.
        /// </summary>
        static object OnSyncFail(string message) => ((IFn)Fn("mk-on-sync-fail")).invoke(message);

        public static void eval()
        {
            // d interns :design/name, e any namespaced keyword, and reason an unqualified keyword
            // used as a failure-reason key.
            Keyword d(string name) => Keyword.intern("design", name);
            Keyword e(string ns, string name) => Keyword.intern(ns, name);
            Keyword reason(string name) => Keyword.intern(null, name);
            // Two events share a handler: ::check-game-id and
            // :game-flow/game-joined-and-scene-ready both go to on-check-game-id.
            // :event-id/perform-stop maps to a vector of two handlers instead of one function. For
            // :op-id/ready the ignored reasons are a map from :invalid-ready to
            // silent-ready-fail?, and for :op-id/advance-game a set holding :invalid-sn.
            // :op-id/in-games and :op-id/start-multi-queue get the bare failure handler with no
            // wrapper.
            RT.var(Ns, "system-map").bindRoot(RT.mapUniqueKeys(
                d("showed-game-state"), Resolver(new ShowedGameStateGetter(), new ExtractDbKv()),
                d("syncing-game-sn"), Resolver(new SyncingGameSnGetter(), new ExtractDbKvWrapped()),
                d("showing-game-type"), Resolver(new ShowingGameTypeGetter(), new ExtractShowingGameAndType()),
                d("showing-game-id"), Resolver(new ShowingGameIdGetter(), new ExtractDbKvOnly()),
                d("showing-game-url"), Resolver(new ShowingGameServerUrlGetter(), new ExtractShowingGameAndServerUrl()),
                d("showed-game-sn"), Resolver(new ShowedGameSnGetter(), new ExtractDbKvFromSeq()),
                d("new-game-scene-ready"), Resolver(new NewGameSceneReadyGetter(), new ExtractDbKvValue()),
                d("showing-game-players"), Resolver(new ShowingGamePlayersGetter(), new ShowingGamePlayersKeys()),
                d("showing-game"), Resolver(new ShowingGameByIdGetter(), new ShowingGameByIdKeys()),
                d("showing-game-field-id"), Resolver(new ShowingGameFieldIdGetter(), new ShowingGameFieldIdKeys()),
                Keyword.intern(null, "event-fns"), RT.mapUniqueKeys(
                    e("event-id", "game-updated"), Fn("on-game-updated"),
                    e(Ns, "check-game-id"), Fn("on-check-game-id"),
                    e("event-id", "sse-connection-state-change"), Fn("on-sse-connection-state-change"),
                    e("op-id", "game-ops"), Fn("on-sync-game-ops"),
                    e("event-id", "scene-loaded"), Fn("on-scene-loaded"),
                    e("game-flow", "game-joined-and-scene-ready"), Fn("on-check-game-id"),
                    e("event-id", "scene-unloaded"), Fn("on-scene-unloaded"),
                    e("view-event", "game-end"), Fn("on-view-game-end"),
                    e("view-event", "game-finish-balance"), Fn("on-view-game-finish-balance"),
                    e("event-id", "perform-stop"), RT.vector(Fn("on-perform-stop"), Fn("on-perform-stop-for-view")),
                    e("game-flow", "game-show-finish"), Fn("on-new-game-show-finish"),
                    e(Ns, "clear-showing-game-id"), Fn("on-clear-showing-game-id"),
                    e("op-id", "ready"), ((IFn)Fn("wrap-ignore-fail-reason-f")).invoke(OnSyncFail("准备失败："),
                        RT.mapUniqueKeys(reason("invalid-ready"), Fn("silent-ready-fail?"))),
                    e("op-id", "advance-game"), ((IFn)Fn("wrap-ignore-fail-reason")).invoke(OnSyncFail("出牌失败："), RT.set(reason("invalid-sn"))),
                    e("op-id", "in-games"), OnSyncFail("同步牌局失败："),
                    e("op-id", "start-multi-queue"), OnSyncFail("排队失败："))));
        }
    }
}
