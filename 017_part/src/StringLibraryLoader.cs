/// <summary>
/// Refers clojure.core into the current namespace, then requires clojure.string under the alias s
/// and returns what require returns. PathJoiner and UrlPathArgsApplier read clojure.string/join
/// through its var, so this load has to happen before they are invoked.
/// </summary>
public class StringLibraryLoader : clojure.lang.AFunction
{
    internal static clojure.lang.Var RequireVar;
    internal static clojure.lang.Var ReferVar;
    static StringLibraryLoader()
    {
        RequireVar = clojure.lang.RT.var("clojure.core", "require");
        ReferVar = clojure.lang.RT.var("clojure.core", "refer");
    }
    public StringLibraryLoader()
    {
    }
    public override object invoke()
    {
        clojure.lang.Var.pushThreadBindings(clojure.lang.PersistentArrayMap.EMPTY);
        try
        {
            ((clojure.lang.IFn) ReferVar.getRawRoot()).invoke(clojure.lang.Symbol.intern(null, "clojure.core"));
            return ((clojure.lang.IFn) RequireVar.getRawRoot()).invoke(clojure.lang.RT.vector(clojure.lang.Symbol.intern(null, "clojure.string"), clojure.lang.Keyword.intern(null, "as"), clojure.lang.Symbol.intern(null, "s")));
        }
        finally
        {
            // Runs in finally so that the frame pushed above is popped even when refer or require
            // throws, keeping pushes and pops balanced on this thread.
            clojure.lang.Var.popThreadBindings();
        }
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
