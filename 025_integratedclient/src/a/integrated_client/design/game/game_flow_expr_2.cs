/*
 * Declares the game-flow-content var through metadata only, :declared true plus the source file,
 * replacing earlier metadata without binding a value.
 */
using System;
using clojure.lang;


namespace a.integrated_client.design.game {
public static class game_flow_expr_2
{
    public static void Evaluate()
    {
        RT.var("nornerio.integrated-client.design.game.game-flow", "game-flow-content")
          .setMeta((IPersistentMap)RT.mapUniqueKeys(new Object[]{Keyword.intern(null, "declared"), Magic.Constants.True, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow.clj"}));
    }
}
}
