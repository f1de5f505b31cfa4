/*
 * Binds Clojure runtime vars of the Big Two API to C# functions: the record's two constructors,
 * and bt-game with its arglists and doc metadata.
 */
using clojure.lang;

namespace a {
    /// <summary>
    /// (defrecord BTGame [state properties] ...): binds ->BTGame and map->BTGame.
    /// </summary>
    public static class big_two_api_expr_1 {
        public static void eval() {
            RT.var("norsavel.big-two-api", "->BTGame").bindRoot(new BTGameConstructor());
            RT.var("norsavel.big-two-api", "map->BTGame").bindRoot(new BTGameFromMap());
        }
    }

    public static class big_two_api_expr_2 {
        public static void eval() {
            Var v = RT.var("norsavel.big-two-api", "bt-game");
            v.bindRoot(new BTGameCtorFunction());
            // arglists is a list of one vector [state properties], the signature shown for
            // bt-game.
            v.setMeta((IPersistentMap) RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "state"), Symbol.intern(null, "properties")) }),
                Keyword.intern(null, "doc"), "A Big Two game (a BTGame) of a state and its properties."));
        }
    }
}
