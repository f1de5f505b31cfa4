/*
 * Installs a new OnGameUpdatedFn as the root value of the on-game-updated var, then replaces the
 * var's metadata with its arglist, doc string and source position.
 */
using System;
using clojure.lang;


namespace a.integrated_client.design.game {
public static class game_flow_expr_4
{
    public static void Evaluate()
    {
        Var var = RT.var("nornerio.integrated-client.design.game.game-flow", "on-game-updated");
        var.bindRoot(new OnGameUpdatedFn());
        // The arglist [ctx {:keys [game-id] :as event}] matches the two-argument handler. The doc
        // warns that data updates can run ahead of events, so when several updates land together,
        // even the first game-updated event may already see all of them.
        var.setMeta((IPersistentMap)RT.mapUniqueKeys(new Object[]{
            Keyword.intern(null, "arglists"), PersistentList.create(new Object[]{RT.vector(new Object[]{Symbol.intern(null, "ctx"), RT.mapUniqueKeys(new Object[]{Keyword.intern(null, "keys"), RT.vector(new Object[]{Symbol.intern(null, "game-id")}), Keyword.intern(null, "as"), Symbol.intern(null, "event")})})}),
            Keyword.intern(null, "doc"), "通用地处理game-updated事件。\n  注意：异步事件机制下，数据层的更新会更即时，更超前于事件。\n    这意味着，在同时发生多个数据更新时，比如同时收到多条sse消息，在响应首个game-updated事件时，数据已经是完整更新后的状态了。\n    这将导致存在三种时序，存在细微的不同：\n      A-B。A更新db -> A的updated事件(有A数据) --> B更新db -> B的updated事件(有AB数据)\n      AB。 A更新db -> B更新db -> A的updated事件(有AB数据) -> B的updated事件(有AB数据)\n      B-A。B更新db -> B的updated事件(有B数据) --> A更新db -> A的updated事件(有AB数据)",
            Keyword.intern(null, "source-span"), RT.mapUniqueKeys(new Object[]{Keyword.intern(null, "start-line"), 30, Keyword.intern(null, "start-column"), 2, Keyword.intern(null, "end-line"), 39, Keyword.intern(null, "end-column"), 41}),
            Keyword.intern(null, "column"), 2,
            Keyword.intern(null, "line"), 30,
            Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow.clj"}));
    }
}
}
