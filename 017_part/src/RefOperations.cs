/// <summary>
/// Only the static vars for conj, commute and deref are resolved here; the instance has no invoke
/// body, so just arity zero is reported.
/// </summary>
public class RefOperations : clojure.lang.AFunction
{
    internal static clojure.lang.Var ConjVar;
    internal static clojure.lang.Var CommuteVar;
    internal static clojure.lang.Var DerefVar;
    static RefOperations()
    {
        ConjVar = clojure.lang.RT.var("clojure.core", "conj");
        CommuteVar = clojure.lang.RT.var("clojure.core", "commute");
        DerefVar = clojure.lang.RT.var("clojure.core", "deref");
    }
    public RefOperations()
    {
    }
    public override object invoke()
    {
        return ((clojure.lang.IFn) CommuteVar.getRawRoot()).invoke(((clojure.lang.IFn) DerefVar.getRawRoot()).invoke(clojure.lang.RT.var("clojure.core", "*loaded-libs*")), ConjVar.getRawRoot(), clojure.lang.Symbol.intern(null, "nornerio.data-sync.effect.request"));
    }
    public override bool HasArity(int arity)
    {
        if (arity != 0)
        {
            return false;
        }
        return true;
    }
}
