/*
 * Marks the game-flow-control var as declared and records its source file in the var's metadata;
 * setMeta replaces any metadata the var had and leaves its value alone.
 */
using System;
using clojure.lang;


namespace a.integrated_client.design.game {
public static class game_flow_expr_1
{
    public static void Evaluate()
    {
        RT.var("nornerio.integrated-client.design.game.game-flow", "game-flow-control")
          .setMeta((IPersistentMap)RT.mapUniqueKeys(new Object[]{Keyword.intern(null, "declared"), Magic.Constants.True, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow.clj"}));
    }
}
}
