/*
 * When eval runs, it registers DeclareEndAdvance under :declare-end in the advance multimethod,
 * replacing any earlier method for that value.
 */
using clojure.lang;
using RT = clojure.lang.RT;
namespace a
{
    public static class gd_expr_78
    {
        public static void eval()
        {
            ((MultiFn)RT.var("nornerio.gd", "advance").getRawRoot()).addMethod(Keyword.intern((string)null, "declare-end"), new DeclareEndAdvance());
        }
    }
}
