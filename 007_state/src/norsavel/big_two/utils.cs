using clojure.lang;

/// <summary>
/// Namespace norsavel.big-two.utils.
/// </summary>
public static class BigTwoUtilsInitializer
{
    public static void Initialize()
    {
        global::a.big_two.utils_expr_0.eval();
        global::a.big_two.utils_expr_1.eval();
    }
}

/// <summary>
/// (datafy x): the data of a record by clojure.datafy/datafy (its datafy, a map with :ctor metadata
/// naming how to rebuild it, and the record's class as :clojure.datafy/class); any other value as it is.
/// </summary>
public class BigTwoDatafy : AFunction
{
    public override object invoke(object x) => ((IFn)RT.var("clojure.datafy", "datafy").getRawRoot()).invoke(x);

    public override bool HasArity(int n) => n == 1;
}

namespace a.big_two
{
    public static class utils_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "norsavel.big-two.utils"));
            ((IFn)RT.var("clojure.core", "refer").getRawRoot()).invoke(Symbol.intern(null, "clojure.core"));
        }
    }

    public static class utils_expr_1
    {
        public static void eval() => RT.var("norsavel.big-two.utils", "datafy").bindRoot(new BigTwoDatafy());
    }
}
