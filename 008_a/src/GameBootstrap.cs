/// <summary>
/// Runs the meta-game namespace setup in a fixed order. The namespace is created and its requires
/// are loaded first. core_expr_2 must bind the mk-end? multimethod before core_expr_3 to 5 add
/// methods to it. Then mk-setup-next is defined and the remaining steps run.
/// </summary>
public static class GameBootstrap
{
    public static void Initialize()
    {
        b.integrated_client_expr_30.Evaluate();
        a.meta_game.core_expr_2.Evaluate();
        a.meta_game.core_expr_3.Evaluate();
        a.meta_game.core_expr_4.Evaluate();
        a.meta_game.core_expr_5.Evaluate();
        a.meta_game.core_expr_6.Evaluate();
        a.meta_game.core_expr_7.Register();

        a.meta_game.core_expr_8.Register();
        a.meta_game.core_expr_9.Register();
        a.meta_game.core_expr_10.Register();
        a.meta_game.core_expr_11.eval();
        a.meta_game.core_expr_12.eval();
        a.meta_game.core_expr_13.eval();


        a.meta_game.core_expr_14.eval();
        a.meta_game.core_expr_15.eval();
        a.meta_game.core_expr_16.eval();
        a.meta_game.core_expr_17.eval();
        a.meta_game.core_expr_18.eval();
        a.meta_game.core_expr_19.eval();
    }
}
