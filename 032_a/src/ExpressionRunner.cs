public static class ExpressionRunner {
public static void Initialize() {
    // Namespace setup must run before the prop expressions, since they resolve vars in
    // nornerio.prop.
    b.core_expr_29.Evaluate();
    a.prop_expr_3.eval();
    a.prop_expr_4.eval();
    a.prop_expr_5.eval();
    a.prop_expr_6.eval();
    a.prop_expr_7.eval();
    a.prop_expr_8.eval();
    a.prop_expr_9.eval();
    a.prop_expr_10.eval();
    a.prop_expr_11.eval();
    a.prop_expr_12.eval();
    // Last step; its body is currently empty.
    a.prop_expr_13.Evaluate();
}
};
