using clojure.lang;

/// <summary>
/// A zero-argument function that refers clojure.core into the current namespace and then requires
/// the onmap and rank namespaces under the aliases om and rank.
/// </summary>
public class RankNamespaceLoader : AFunction
{
    internal static Var RequireVar;
    internal static Var ReferVar;

    static RankNamespaceLoader()
    {
        RequireVar = RT.var("clojure.core", "require");
        ReferVar = RT.var("clojure.core", "refer");
    }

    public RankNamespaceLoader()
    {
    }

    public override object invoke()
    {
        // Pushes a fresh, empty frame of thread bindings so any dynamic bindings made during refer
        // and require stay local to this call.
        Var.pushThreadBindings(PersistentArrayMap.EMPTY);
        try
        {
            ((IFn)ReferVar.getRawRoot()).invoke(Symbol.intern(null, "clojure.core"));
            // Both libraries are loaded in a single require call; the value returned is whatever
            // require itself returns.
            return ((IFn)RequireVar.getRawRoot()).invoke(
                RT.vector(Symbol.intern(null, "norsavel.poker-utils.combination.onmap"), Keyword.intern(null, "as"), Symbol.intern(null, "om")),
                RT.vector(Symbol.intern(null, "norsavel.poker-utils.combination.rank"), Keyword.intern(null, "as"), Symbol.intern(null, "rank")));
        }
        finally
        {
            // Runs in finally so the pop always matches the push above, even when refer or require
            // throws.
            Var.popThreadBindings();
        }
    }

    public override bool HasArity(int n)
    {
        if (n != 0)
            return false;
        return true;
    }
}
