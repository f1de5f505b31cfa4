using clojure.lang;

/// <summary>
/// Takes no arguments; HasArity admits only zero, and it only resolves require and refer for
/// loading the namespace.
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

    public override bool HasArity(int n)
    {
        if (n != 0)
            return false;
        return true;
    }
}
