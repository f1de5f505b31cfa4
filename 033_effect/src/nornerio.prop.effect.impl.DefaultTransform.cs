/*
 * Handles transform calls whose dispatch value has no specific method. invoke passes its four
 * arguments (key, value, context and user) unchanged to invokeTyped.
 */
using clojure.lang;

public partial class DefaultTransform : clojure.lang.AFunction
{
    static DefaultTransform()
    {
        SeqVar = RT.var("clojure.core", "seq");
        SeqPredicateVar = RT.var("clojure.core", "seq?");
        DbKey = Keyword.intern(null, "db");
        UserNameKey = Keyword.intern("user", "name");
    }

    internal static Keyword DbKey;
    internal static Keyword UserNameKey;
    internal static Var SeqVar;
    internal static Var SeqPredicateVar;

    public override object invoke(object k, object v, object context, object user)
    {
        return invokeTyped(k, v, context, user);
    }

    /// <summary>
    /// Only four arguments are accepted, the same count the transform multimethod is called with.
    /// </summary>
    public override bool HasArity(int args)
    {
        if (args != 4)
        {
            return false;
        }
        return true;
    }
}
