/*
 * Registers DefaultTransform as the method of the transform multimethod for the :default dispatch
 * value.
 */
using clojure.lang;

namespace a.prop.effect
{
    public static class impl_expr_11
    {
        public static void Register()
        {
            ((MultiFn)(object)RT.var("nornerio.prop.effect.impl", "transform").getRawRoot()).addMethod((object)Keyword.intern(null, "default"), (IFn)new DefaultTransform());
        }
    }
}
