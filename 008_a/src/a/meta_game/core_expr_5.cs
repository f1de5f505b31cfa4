/*
 * Registers SubGameSuggestDispatch as the mk-end? method for :sub-game-suggest. core_expr_2 must
 * have bound the MultiFn for this cast to succeed.
 */
using System;
using Magic;

namespace a.meta_game
{
public static class core_expr_5
{
    public static void Evaluate()
    {
        ((clojure.lang.MultiFn) (Object) clojure.lang.RT.var("norsavel.meta-game.core", "mk-end?").getRawRoot()).addMethod((Object)
            clojure.lang.Keyword.intern((string) null, "sub-game-suggest"),
            (clojure.lang.IFn) (Object) new SubGameSuggestDispatch());
    }
}
}
