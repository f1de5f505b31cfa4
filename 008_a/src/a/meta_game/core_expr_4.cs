/*
 * Adds ScoreDispatch to the mk-end? MultiFn under :score, which only works after core_expr_2 has
 * bound the MultiFn.
 */
using System;
using Magic;

namespace a.meta_game
{
public static class core_expr_4
{
    public static void Evaluate()
    {
        ((clojure.lang.MultiFn) (Object) clojure.lang.RT.var("norsavel.meta-game.core", "mk-end?").getRawRoot()).addMethod((Object)
            clojure.lang.Keyword.intern((string) null, "score"),
            (clojure.lang.IFn) (Object) new ScoreDispatch());
    }
}
}
