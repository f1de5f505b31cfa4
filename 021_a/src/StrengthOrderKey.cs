/*
 * Computes the sort key SortCombisFn passes to sort-by. For each combination it calls the
 * -strength Var's root, then feeds that strength to strength-order-point's root to get the score.
 */
using System;
using System.Dynamic;
using clojure.lang;
using Object = System.Object;

public class StrengthOrderKey : AFunction
{
    internal static Var StrengthVar;
    internal static Var StrengthOrderPointVar;

    static StrengthOrderKey()
    {
        StrengthVar = RT.var("nornerio.gd.combination" , "-strength");
        StrengthOrderPointVar = RT.var("nornerio.gd.combination" , "strength-order-point");
    }

    public StrengthOrderKey()
    {
    }

    public override Object invoke(Object combi)
    {
        return ((IFn) StrengthOrderPointVar.getRawRoot())
            .invoke(((IFn) StrengthVar.getRawRoot()).invoke(combi));
    }

    public override bool HasArity(int n)
    {
        if (n != 1) return false;
        else return true;
    }
}
