using clojure.lang;

/// <summary>
/// Adds the symbol norsavel.big-two.combination.rank to the ref held in clojure.core *loaded-libs*
/// by conj-ing it through commute.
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

    /// <summary>
    /// Records norsavel.big-two.combination.rank in *loaded-libs*; runs inside a transaction.
    /// </summary>
    public override object invoke()
    {
        // The var is dereferenced to reach the ref itself, and commute is applied to that ref.
        // Outside a running transaction, commute throws, so this call has to be made inside a
        // dosync.
        return ((IFn)CommuteVar.getRawRoot()).invoke(((IFn)DerefVar.getRawRoot()).invoke(RT.var("clojure.core", "*loaded-libs*")), ConjVar.getRawRoot(), Symbol.intern(null, "norsavel.big-two.combination.rank"));
    }

    public override bool HasArity(int n)
    {
        if (n != 0)
            return false;
        return true;
    }
}
