/*
 * Initialize calls eval on fourteen expression objects reached through GameSync, one after another
 * in the listed order, starting with one under data_sync; an exception from any of them stops the
 * rest from running.
 */
using clojure.lang;

public static class GameSyncInitializer {
    public static void Initialize() {
        GameSync.data_sync.effect_expr_2.eval();
        GameSync.sync_game_expr_2.eval();
        GameSync.sync_game_expr_3.eval();
        GameSync.sync_game_expr_4.eval();
        GameSync.sync_game_expr_5.eval();
        GameSync.sync_game_expr_6.eval();
        GameSync.sync_game_expr_7.eval();
        GameSync.sync_game_expr_8.eval();
        GameSync.sync_game_expr_9.eval();
        GameSync.sync_game_expr_10.eval();
        GameSync.sync_game_expr_11.eval();
        GameSync.sync_game_expr_12.eval();
        GameSync.sync_game_expr_13.eval();
        GameSync.sync_game_expr_14.eval();
    }
}
