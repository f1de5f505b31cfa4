/*
 * eval does nothing when called; only loading the class happens.
 */
using clojure.lang;
using RT = clojure.lang.RT;
namespace a
{
    public static class gd_expr_80
    {
        public static void eval()
        {
        }
    }
}
