/*
 * Runs user-effect for every user with one shared context, using a UserEffectMapper that carries
 * ctx. The resulting maps are combined with merge-with into, so values under the same key are
 * poured together; for example, {:db [a]} and {:db [b]} become {:db [a b]}. With no users, the
 * result is nil.
 */
using clojure.lang;

public class MergeUserEffects : clojure.lang.AFunction
{
    static MergeUserEffects()
    {
        IntoVar = RT.var("clojure.core", "into");
        UserEffectVar = RT.var("nornerio.prop.effect.impl", "user-effect");
        MapVar = RT.var("clojure.core", "map");
        ApplyVar = RT.var("clojure.core", "apply");
        MergeWithVar = RT.var("clojure.core", "merge-with");
    }

    internal static Var IntoVar;
    internal static Var UserEffectVar;
    internal static Var MapVar;
    internal static Var ApplyVar;
    internal static Var MergeWithVar;

    public override object invoke(object ctx, object users)
    {
        UserEffectMapper mapper = new UserEffectMapper();
        mapper.ctx = ctx;
        return ((IFn)(object)ApplyVar.getRawRoot()).invoke((object)MergeWithVar.getRawRoot(), (object)IntoVar.getRawRoot(), (object)((IFn)(object)MapVar.getRawRoot()).invoke((object)mapper, users));
    }

    public override bool HasArity(int args)
    {
        if (args != 2)
        {
            return false;
        }
        return true;
    }
}
