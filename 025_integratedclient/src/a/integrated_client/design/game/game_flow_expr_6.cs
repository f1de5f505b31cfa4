/*
 * Sets the root value of the game-flow-control var in the game-flow namespace and attaches its
 * metadata. All of it happens inside the static eval, and no fields or other state are kept.
 */
using clojure.lang;

namespace a.integrated_client.design.game
{
    public static class game_flow_expr_6
    {
        public static void eval()
        {
            // RT.var interns the var in that namespace and creates it when absent. Later calls
            // return the same Var, so running eval again targets the same var.
            Var v_17 = RT.var("nornerio.integrated-client.design.game.game-flow", "game-flow-control");
            // Each eval call binds a new GameFlowControl instance as the var's root.
            v_17.bindRoot(new GameFlowControl());
            // The arglists entry only records the expected call shape: a ctx map read through
            // :card-game/ keys, then :design/ keys, then game-id and trigger-event. Nothing checks
            // calls against it. The doc, source-span, line, column and file entries are likewise
            // descriptive only.
            v_17.setMeta((IPersistentMap)((APersistentMap)RT.mapUniqueKeys(new object[]{
                Keyword.intern(null, "arglists"), PersistentList.create(new []{
                    (APersistentVector)RT.vector(new object[]{
                        (APersistentMap)RT.mapUniqueKeys(new object[]{
                            (Keyword)Keyword.intern("card-game", "keys")
                            , (APersistentVector)RT.vector(new[]{
                                (Symbol)Symbol.intern(null, "f-game-by-id")
                                , (Symbol)Symbol.intern(null, "f-game-type")
                                , (Symbol)Symbol.intern(null, "f-field-id")
                                , (Symbol)Symbol.intern(null, "f-server-url")})
                            , (Keyword)Keyword.intern("design", "keys")
                            , (APersistentVector)RT.vector(new[]{
                                (Symbol)Symbol.intern(null, "showing-game-id")
                                , (Symbol)Symbol.intern(null, "showing-game-self-pos")
                                , (Symbol)Symbol.intern(null, "game-field-map")
                                , (Symbol)Symbol.intern(null, "new-games")
                                , (Symbol)Symbol.intern(null, "new-game-scene-ready")})
                            , (Keyword)Keyword.intern(null, "as")
                            , (Symbol)Symbol.intern(null, "ctx")})
                        , (Symbol)Symbol.intern(null, "game-id")
                        , (Symbol)Symbol.intern(null, "trigger-event")}),
                }), 
                Keyword.intern(null, "doc"), "标准流程控制", 
                Keyword.intern(null, "source-span"), (APersistentMap)RT.mapUniqueKeys(new object[]{
                    Keyword.intern(null, "start-line"), 50,
                    Keyword.intern(null, "start-column"), 2,
                    Keyword.intern(null, "end-line"), 139,
                    Keyword.intern(null, "end-column"), 71}),
                Keyword.intern(null, "column"), 2,
                Keyword.intern(null, "line"), 50,
                Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow.clj"
            })));
        }
    }
}
