/*
 * One-argument closure that calls user-effect with the ctx it carries and the given user.
 * MergeUserEffects sets ctx before mapping this closure over the users.
 */
using clojure.lang;

public class UserEffectMapper : clojure.lang.AFunction
{
    static UserEffectMapper()
    {
        UserEffectVar = RT.var("nornerio.prop.effect.impl", "user-effect");
    }

    internal static Var UserEffectVar;

    internal object ctx;

    public override object invoke(object user)
    {
        return ((IFn)(object)UserEffectVar.getRawRoot()).invoke(ctx, user);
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
