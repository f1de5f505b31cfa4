namespace a.integrated_client.design.game {
    /// <summary>(defn position-&gt;view-index [count self-pos position]): the view index at which a seat is shown.</summary>
    public static class position_expr_0 {
        public static void eval() {
            clojure.lang.RT.var("nornerio.integrated-client.design.game.position", "position->view-index").bindRoot(new WrapPositionBackward());
        }
    }
    /// <summary>(defn view-index-&gt;position [count self-pos view-idx]): the seat shown at a view index; view 0 is self-pos.</summary>
    public static class position_expr_1 {
        public static void eval() {
            clojure.lang.RT.var("nornerio.integrated-client.design.game.position", "view-index->position").bindRoot(new WrapPositionForward());
        }
    }
    /// <summary>(defn game-player-view-indexes [players username]): [view-idx position player] for each view index.</summary>
    public static class position_expr_2 {
        public static void eval() {
            clojure.lang.RT.var("nornerio.integrated-client.design.game.position", "game-player-view-indexes").bindRoot(new PlayerIndexFinder());
        }
    }
    /// <summary>(defn self-position [players username]): username's seat, or -1.</summary>
    public static class position_expr_3 {
        public static void eval() {
            clojure.lang.RT.var("nornerio.integrated-client.design.game.position", "self-position").bindRoot(new FirstMatchingIndex());
        }
    }
    /// <summary>
    /// (def system-map {...}): the seat entries of the client context, each a fnk over the
    /// signed-in user's :f-token and the shown game's :design/showing-game-players, and
    /// :design/f-game-player-view-indexes, the fn itself.
    /// </summary>
    public static class position_expr_4 {
        public static void eval() {
            // (fnk [...] ...): the fn wrapped, traced and cached on the inputs its focus fn picks.
            object fnk(clojure.lang.IFn f, clojure.lang.IFn focus) => ((clojure.lang.IFn)clojure.lang.RT.var("robertluo.fun-map.wrapper", "cache-wrapper").getRawRoot()).invoke(((clojure.lang.IFn)clojure.lang.RT.var("robertluo.fun-map.wrapper", "trace-wrapper").getRawRoot()).invoke(((clojure.lang.IFn)clojure.lang.RT.var("robertluo.fun-map.wrapper", "fun-wrapper").getRawRoot()).invoke(f), null), focus);
            clojure.lang.RT.var("nornerio.integrated-client.design.game.position", "system-map").bindRoot(clojure.lang.RT.mapUniqueKeys(new object[] {
                clojure.lang.Keyword.intern("design", "self-username"), fnk(new UsernameOf(), new FTokenOf()),
                clojure.lang.Keyword.intern("design", "showing-game-self-pos"), fnk(new SelfPositionOf(), new ShowingPlayersAndUsername()),
                clojure.lang.Keyword.intern("design", "game-player-view-indexes"), fnk(new GamePlayerViewIndexesOf(), new PlayersAndUsernamePair()),
                clojure.lang.Keyword.intern("design", "f-game-player-view-indexes"), clojure.lang.RT.var("nornerio.integrated-client.design.game.position", "game-player-view-indexes").getRawRoot(),
                clojure.lang.Keyword.intern("design", "f-username->view-idx"), fnk(new ViewIndexesIntoTransform(), new ViewIndexesOnly()),
                clojure.lang.Keyword.intern("design", "f-pos->view-idx"), fnk(new IndexesIntoMapping(), new ViewIndexesKeyOnly()),
                clojure.lang.Keyword.intern("design", "f-view-idx->username"), fnk(new IndexesMappingPair(), new PlayerIndexesKey())}));
        }
    }
}
