/*
 * Adapts compare-num into a two-argument comparator by always passing the value held in ExtraArg
 * as its third argument, so one number map can be fixed per instance.
 */
using clojure.lang;

public class BoundNumComparer : AFunction
{
    internal static Var CompareNumVar;

    /// <summary>
    /// Set through an object initializer after construction; if it is never set, null is what
    /// compare-num receives.
    /// </summary>
    internal object ExtraArg;

    static BoundNumComparer()
    {
        CompareNumVar = RT.var("norsavel.big-two.combination.rank", "compare-num");
    }

    public BoundNumComparer()
    {
    }

    public override object invoke(object num1, object num2)
    {
        return ((IFn)(object)CompareNumVar.getRawRoot()).invoke(num1, num2, ExtraArg);
    }

    public override bool HasArity(int n)
    {
        if (n != 2)
            return false;
        return true;
    }
}
