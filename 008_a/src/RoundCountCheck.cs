/*
 * Predicate used as the :count end test of a meta-game. invoke returns whether target equals the
 * number of entries at [:rounds :records] in score. CountDispatch sets target right after
 * construction, and every call reads it.
 */
using System;
using clojure.lang;

public class RoundCountCheck : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword RecordsKeyword;
    internal static clojure.lang.Keyword RoundsKeyword;
    internal static clojure.lang.Var EqualsVar;
    internal static clojure.lang.Var CountVar;
    internal static clojure.lang.Var GetInVar;
    internal object target;


    static RoundCountCheck()
    {
        RecordsKeyword = clojure.lang.Keyword.intern((string) null, "records");
        RoundsKeyword = clojure.lang.Keyword.intern((string) null, "rounds");
        EqualsVar = clojure.lang.RT.var("clojure.core", "=");
        CountVar = clojure.lang.RT.var("clojure.core", "count");
        GetInVar = clojure.lang.RT.var("clojure.core", "get-in");
    }

    public RoundCountCheck() { }

    public override object invoke(object game, object score, object summary)
    {
        // get-in yields nil when the path is missing, and count of nil is 0. So target 0 with no
        // records gives true, and target 3 with three records also gives true.
        return ((IFn) (Object) EqualsVar.getRawRoot()).invoke(target,
            (Object) RT.count(
                (Object) ((IFn) (Object) GetInVar.getRawRoot()).invoke(score,
                    (Object) (APersistentVector) (Object) RT.vector(RoundsKeyword, RecordsKeyword))));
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
