/*
 * Loads the game-flow namespace by running its setup steps in a fixed order. design_expr_1 first
 * switches into the namespace, sets its doc and requires its libraries, then the var declarations
 * and handler bindings follow. The handlers bound by game_flow_expr_4 and game_flow_expr_5 look up
 * game-flow-control only when invoked. So that var needs a value before the first event arrives,
 * not before those two steps run.
 */
using clojure.lang;


public static class GameFlowBootstrap
{
    public static void Initialize()
    {
        a.integrated_client.design_expr_1.Evaluate();
        a.integrated_client.design.game.game_flow_expr_1.Evaluate();
        a.integrated_client.design.game.game_flow_expr_2.Evaluate();
        a.integrated_client.design.game.game_flow_expr_3.Evaluate();
        a.integrated_client.design.game.game_flow_expr_4.Evaluate();
        a.integrated_client.design.game.game_flow_expr_5.Evaluate();
        a.integrated_client.design.game.game_flow_expr_6.eval();
        a.integrated_client.design.game.game_flow_expr_7.eval();
        a.integrated_client.design.game.game_flow_expr_8.eval();
        a.integrated_client.design.game.game_flow_expr_9.eval();
        a.integrated_client.design.game.game_flow_expr_10.eval();
        a.integrated_client.design.game.game_flow_expr_11.eval();
        a.integrated_client.design.game.game_flow_expr_12.eval();
        a.integrated_client.design.game.game_flow_expr_13.eval();
        a.integrated_client.design.game.game_flow_expr_14.eval();
        a.integrated_client.design.game.game_flow_expr_15.eval();
        a.integrated_client.design.game.game_flow_expr_16.eval();
        a.integrated_client.design.game.game_flow_expr_17.eval();
        a.integrated_client.design.game.game_flow_expr_18.eval();
        a.integrated_client.design.game.game_flow_expr_19.eval();
        a.integrated_client.design.game.game_flow_expr_20.eval();
        a.integrated_client.design.game.game_flow_expr_21.eval();
        a.integrated_client.design.game.game_flow_expr_22.eval();
        a.integrated_client.design.game.game_flow_expr_23.eval();
    }
}
