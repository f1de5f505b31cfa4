/*
 * When eval runs, it registers ShowHandCardsAdvance as the advance multimethod's method for the
 * :show-hand-cards dispatch value.
 */
using clojure.lang;
using RT = clojure.lang.RT;
namespace a
{
    public static class gd_expr_77
    {
        public static void eval()
        {
            ((MultiFn)RT.var("nornerio.gd", "advance").getRawRoot()).addMethod(Keyword.intern((string)null, "show-hand-cards"), new ShowHandCardsAdvance());
        }
    }
}
