using System;

public class RegisterMetaGameNamespace : clojure.lang.AFunction
{
    internal static clojure.lang.Var ConjVar;
    internal static clojure.lang.Var CommuteVar;
    internal static clojure.lang.Var DerefVar;


    static RegisterMetaGameNamespace()
    {
        ConjVar = clojure.lang.RT.var("clojure.core", "conj");
        CommuteVar = clojure.lang.RT.var("clojure.core", "commute");
        DerefVar = clojure.lang.RT.var("clojure.core", "deref");
    }

    public RegisterMetaGameNamespace()
    {
    }

    public override Object invoke()
    {

        // Dereferencing the *loaded-libs* Var yields the Ref itself, and commute applies conj to
        // it. commute only works inside a running transaction, which is why the wrapper is needed.
        // Once the symbol is added, later require calls treat the namespace as already loaded.
        return ((clojure.lang.IFn) (Object) CommuteVar.getRawRoot()).invoke((Object) ((clojure.lang.IFn) (Object) DerefVar.getRawRoot()).invoke((Object) clojure.lang.RT.var("clojure.core", "*loaded-libs*")), (Object) ConjVar.getRawRoot(), (Object) 
        ((clojure.lang.Symbol) (Object) ((clojure.lang.IObj) (Object) clojure.lang.Symbol.intern((string) null, "norsavel.meta-game.core")).withMeta(
        (clojure.lang.IPersistentMap) (Object) (clojure.lang.APersistentMap) (Object) clojure.lang.RT.mapUniqueKeys(new Object[] { 
        clojure.lang.Keyword.intern((string) null, "doc"), "## Motivation\n\n  A `MetaGame` composes several `sub-games` (such as `BTGame` or `PdkGame`).\n  The `sub-game` must implement the `game/Game` protocol to be composed in a `MetaGame`.\n\n  `MetaGame` also implements the `Game` protocol.\n\n  ## API\n\n  `game/setup-game` is the API function to setup a game given some properties.\n  The `game/Game` protocol methods provide the meta-game logic API.\n\n  ## Naming convention\n\n  - `meta-game`: composition (wrapper) of sub-games\n  - `sub-game` : an internal game (round game)." }))));
    }


    /// <summary>
    /// Zero arity only, because the transaction runner calls the body with no arguments.
    /// </summary>
    public override bool HasArity(int arity)
    {
        if (arity != 0)
        {
            return false;
        }
        
        return true;
    }
}
