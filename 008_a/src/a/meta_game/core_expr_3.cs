/*
 * Adds CountDispatch to the mk-end? MultiFn under :count. The cast requires core_expr_2 to have
 * bound that MultiFn first.
 */
using System;
using Magic;

namespace a.meta_game
{
public static class core_expr_3
{
    public static void Evaluate()
    {
        ((clojure.lang.MultiFn) (Object) clojure.lang.RT.var("norsavel.meta-game.core", "mk-end?").getRawRoot()).addMethod((Object)
            clojure.lang.Keyword.intern((string) null, "count"),
            (clojure.lang.IFn) (Object) new CountDispatch());
    }
}
}
