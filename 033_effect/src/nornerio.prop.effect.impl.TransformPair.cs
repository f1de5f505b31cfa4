/*
 * Closure holding a context and a user, which BuildDbEffect fills in before mapping it over a
 * user's entries. Each entry is split into key and value, and transform is dispatched with key,
 * value, context and user.
 */
using clojure.lang;

public class TransformPair : clojure.lang.AFunction
{
    static TransformPair()
    {
        NthVar = RT.var("clojure.core", "nth");
        TransformVar = RT.var("nornerio.prop.effect.impl", "transform");
    }

    internal static Var NthVar;
    internal static Var TransformVar;

    internal object context;
    internal object user;

    public override object invoke(object pair)
    {
        // nth is given a default of nil, so a short entry such as a one-element vector yields nil
        // instead of throwing.
        object k = ((IFn)NthVar.getRawRoot()).invoke(pair, 0L, null);
        
        object v = ((IFn)NthVar.getRawRoot()).invoke(pair, 1L, null);
        
        return ((IFn)TransformVar.getRawRoot()).invoke(k, v, context, user);
    }

    public override bool HasArity(int args)
    {
        if (args != 1)
        {
            return false;
        }
        return true;
    }
}
