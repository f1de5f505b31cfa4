/*
 * Installs a new CheckGameIdFn as the root value of the on-check-game-id var and replaces the
 * var's metadata with its arglist, doc and source position.
 */
using System;
using clojure.lang;


namespace a.integrated_client.design.game {
public static class game_flow_expr_5
{
    public static void Evaluate()
    {
        Var var = RT.var("nornerio.integrated-client.design.game.game-flow", "on-check-game-id");
        var.bindRoot(new CheckGameIdFn());
        // The arglist [{:design/keys [showing-game-id in-game-id] :as ctx} event] names the two
        // context keys the handler reads. The doc says an in-game id gets the standard flow
        // control, and otherwise the game state is synced once as a check in case server-sent
        // events have stopped.
        var.setMeta((IPersistentMap)RT.mapUniqueKeys(new Object[]{
            Keyword.intern(null, "arglists"), PersistentList.create(new Object[]{RT.vector(new Object[]{RT.mapUniqueKeys(new Object[]{Keyword.intern("design", "keys"), RT.vector(new Object[]{Symbol.intern(null, "showing-game-id"), Symbol.intern(null, "in-game-id")}), Keyword.intern(null, "as"), Symbol.intern(null, "ctx")}), Symbol.intern(null, "event")})}),
            Keyword.intern(null, "doc"), "检查game-id，若处于游戏中，则进行标准流程控制，否则同步一次游戏状态（确认一下游戏状态，避免sse失效）。",
            Keyword.intern(null, "source-span"), RT.mapUniqueKeys(new Object[]{Keyword.intern(null, "start-line"), 41, Keyword.intern(null, "start-column"), 2, Keyword.intern(null, "end-line"), 46, Keyword.intern(null, "end-column"), 46}),
            Keyword.intern(null, "column"), 2,
            Keyword.intern(null, "line"), 41,
            Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow.clj"}));
    }
}
}
