/*
 * Gives the sync-game-full var declared-only metadata with its source file, so the name exists
 * before anything binds it; the var's value is untouched.
 */
using System;
using clojure.lang;


namespace a.integrated_client.design.game {
public static class game_flow_expr_3
{
    public static void Evaluate()
    {
        RT.var("nornerio.integrated-client.design.game.game-flow", "sync-game-full")
          .setMeta((IPersistentMap)RT.mapUniqueKeys(new Object[]{Keyword.intern(null, "declared"), Magic.Constants.True, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow.clj"}));
    }
}
}
