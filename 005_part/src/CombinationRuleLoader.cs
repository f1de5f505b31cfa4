using clojure.lang;
/// <summary>
/// Runs a fixed sequence of eval calls, one combination_expr_2 followed by rank_expr_0 through
/// rank_expr_11, in numeric order.
/// </summary>
public static class CombinationRuleLoader
{
    public static void Initialize()
    {
        // The calls run strictly in this order; if one of them throws, none of the later ones run.
        a.big_two.combination_expr_2.eval();
        a.big_two.combination.rank_expr_0.eval();
        a.big_two.combination.rank_expr_1.eval();
        a.big_two.combination.rank_expr_2.eval();
        a.big_two.combination.rank_expr_3.eval();
        a.big_two.combination.rank_expr_4.eval();
        a.big_two.combination.rank_expr_5.eval();
        a.big_two.combination.rank_expr_6.eval();
        a.big_two.combination.rank_expr_7.eval();
        a.big_two.combination.rank_expr_8.eval();
        a.big_two.combination.rank_expr_9.eval();
        a.big_two.combination.rank_expr_10.eval();
        a.big_two.combination.rank_expr_11.eval();
    }
}
