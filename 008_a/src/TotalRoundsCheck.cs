/*
 * Predicate used as the :score end test. invoke reads the collection at [:rounds :total] in score
 * and compares its extreme value with target, which ScoreDispatch sets after construction. A
 * positive target asks whether the highest total has reached it. Any other target asks whether the
 * lowest total has fallen to it.
 */
using System;
using clojure.lang;
using Magic;

public class TotalRoundsCheck : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword TotalKeyword;
    internal static clojure.lang.Keyword RoundsKeyword;
    internal static clojure.lang.Var MaxVar;
    internal static clojure.lang.Var ApplyVar;
    internal static clojure.lang.Var MinVar;
    internal static clojure.lang.Var GetInVar;
    internal object target;


    static TotalRoundsCheck()
    {
        TotalKeyword = clojure.lang.Keyword.intern((string) null, "total");
        RoundsKeyword = clojure.lang.Keyword.intern((string) null, "rounds");
        MaxVar = clojure.lang.RT.var("clojure.core", "max");
        ApplyVar = clojure.lang.RT.var("clojure.core", "apply");
        MinVar = clojure.lang.RT.var("clojure.core", "min");
        GetInVar = clojure.lang.RT.var("clojure.core", "get-in");
    }

    public TotalRoundsCheck() { }

    public override Object invoke(Object game, Object score, Object summary)
    {

        // A missing path makes get-in return nil, and that nil is returned as the falsey result.
        Object totals = ((IFn) (Object) GetInVar.getRawRoot()).invoke(score,
            (Object) (APersistentVector) (Object) RT.vector(RoundsKeyword, TotalKeyword));
        // Totals [4 12] with target 10 give max 12 >= 10, which is true. Totals [-3 2] with target
        // -5 give min -3 <= -5, which is false. Target 0 uses the min branch. The bool is returned
        // boxed as Constants.True or Constants.False.
        return ((totals is bool ? (bool) totals : totals != null)
            ? (Numbers.isPos(target)
                ? Numbers.gte(
                    (Object) ((IFn) (Object) ApplyVar.getRawRoot()).invoke(
                        (Object) MaxVar.getRawRoot(), totals),
                    target)
                : Numbers.lte(
                    (Object) ((IFn) (Object) ApplyVar.getRawRoot()).invoke(
                        (Object) MinVar.getRawRoot(), totals),
                    target))
                ? (Object) Constants.True
                : (Object) Constants.False
            : totals);
    }

    public override bool HasArity(int arity)
    {
        if (arity != 3)
        {
            return false;
        }

        return true;
    }
}
