/*
 * Registers ItemsTransform as the method of the transform multimethod for the :user/items dispatch
 * value.
 */
using clojure.lang;

namespace a.prop.effect
{
    public static class impl_expr_9
    {
        public static void Register()
        {
            ((MultiFn)(object)RT.var("nornerio.prop.effect.impl", "transform").getRawRoot()).addMethod((object)Keyword.intern("user", "items"), (IFn)new ItemsTransform());
        }
    }
}
