using clojure.lang;

/// <summary>
/// Zero-arity function resolving conj, commute and deref, which together update a shared ref inside
/// a transaction.
/// </summary>
public class StateUpdater : AFunction
{
    internal static Var ConjVar;
    internal static Var CommuteVar;
    internal static Var DerefVar;

    static StateUpdater()
    {
        ConjVar = RT.var("clojure.core", "conj");
        CommuteVar = RT.var("clojure.core", "commute");
        DerefVar = RT.var("clojure.core", "deref");
    }

    public StateUpdater()
    {
    }

    public override bool HasArity(int n)
    {
        if (n != 0)
            return false;
        return true;
    }
}
