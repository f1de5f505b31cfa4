/*
 * Evaluate has an empty body, so calling it changes no state.
 */
namespace a {
public static class prop_expr_13 {
public static void Evaluate() {

}
};
}
