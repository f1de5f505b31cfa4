/*
 * Installs the root of norsavel.meta-game.core/normal-advance and its metadata at load time.
 */
using System;
using clojure.lang;

namespace a.meta_game
{
    public static class core_expr_19
    {
        public static void eval()
        {
            // Binds normal-advance, declared by core_expr_10, to the advance of a move inside a
            // running round. MetaGame._advance reaches it through the var.
            Var v = ((Var)(RT.var("norsavel.meta-game.core", "normal-advance")));
            // Replaces the root for all threads; any caller that derefs the var after this runs
            // AdvanceMetaGameFunction.
            v.bindRoot(new AdvanceMetaGameFunction());
            // setMeta replaces the var's whole metadata map. The arglists destructure the
            // meta-game map by :sub-game, :properties and :history, followed by a move argument.
            v.setMeta(((IPersistentMap)(RT.mapUniqueKeys(new object[6]
            {
                RT.keyword(null, "arglists"), PersistentList.create((System.Collections.IList)new object[1]
                {
                    RT.vector(RT.mapUniqueKeys(new object[4]
                    {
                        RT.keyword(null, "keys"), RT.vector(Symbol.intern(null, "sub-game"), Symbol.intern(null, "properties"), Symbol.intern(null, "history")), RT.keyword(null, "as"), Symbol.intern(null, "meta-game")
                    }), Symbol.intern(null, "move"))
                }), RT.keyword(null, "doc"), "advance sub-game by move, then update summary, score and winner data", RT.keyword(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/meta-game-master/src/norsavel/meta_game/core.cljc"
            }))));
        }
    }
}
