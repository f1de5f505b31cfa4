/*
 * Removes the watch stored under key from the given reference by delegating to
 * clojure.core/remove-watch, returning whatever that call returns.
 */
using clojure.lang;

public class RemoveWatchFunction : clojure.lang.AFunction
{
    static RemoveWatchFunction()
    {
        RemoveWatchVar = ((clojure.lang.Var) (RT.var("clojure.core", "remove-watch")));
    }
    public RemoveWatchFunction()
    {
    }

    public override object invoke(object agent, object key)
    {
        return ((clojure.lang.IFn)RemoveWatchVar.getRawRoot()).invoke(agent, key);
    }

    public override bool HasArity(int @as)
    {
        if (@as != 2)
            return false;
        return true;
    }

    internal static Var RemoveWatchVar;
}
