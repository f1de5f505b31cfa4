/*
 * Creates and enters the meta-game core namespace, much as an ns form would. Evaluate switches
 * *ns* with in-ns and sets the namespace's doc metadata. It then loads the dependencies through
 * MetaGameNamespaceLoader and finally records the namespace in *loaded-libs* inside a transaction.
 * GameBootstrap runs this before every other step, so later steps find the namespace already
 * current and its aliases and referred names in place.
 */
using System;

namespace b
{
public static class integrated_client_expr_30
{
    /// <summary>
    /// The steps depend on their order. in-ns creates the namespace if it is absent and makes it
    /// current, so the Namespace.find that follows finds it, and resetMeta replaces its metadata
    /// with the doc map. The loader then refers and requires into the now-current namespace.
    /// </summary>
    public static void Evaluate()
    {
        ((clojure.lang.IFn)(Object)clojure.lang.RT.var("clojure.core", "in-ns").getRawRoot()).invoke((Object)(clojure.lang.Symbol) (Object) ((clojure.lang.IObj) (Object) clojure.lang.Symbol.intern((string) null, "norsavel.meta-game.core")).withMeta((clojure.lang.IPersistentMap) (Object) ((clojure.lang.APersistentMap) (Object) clojure.lang.RT.mapUniqueKeys(new Object[] { clojure.lang.Keyword.intern((string) null, "doc"), "## Motivation\n\n  A `MetaGame` composes several `sub-games` (such as `BTGame` or `PdkGame`).\n  The `sub-game` must implement the `game/Game` protocol to be composed in a `MetaGame`.\n\n  `MetaGame` also implements the `Game` protocol.\n\n  ## API\n\n  `game/setup-game` is the API function to setup a game given some properties.\n  The `game/Game` protocol methods provide the meta-game logic API.\n\n  ## Naming convention\n\n  - `meta-game`: composition (wrapper) of sub-games\n  - `sub-game` : an internal game (round game)." }))));
        ((clojure.lang.AReference) clojure.lang.Namespace.find((clojure.lang.Symbol) (Object) ((clojure.lang.IObj) (Object) clojure.lang.Symbol.intern((string) null, "norsavel.meta-game.core")).withMeta((clojure.lang.IPersistentMap) (Object) ((clojure.lang.APersistentMap) (Object) clojure.lang.RT.mapUniqueKeys(new Object[] { clojure.lang.Keyword.intern((string) null, "doc"), "## Motivation\n\n  A `MetaGame` composes several `sub-games` (such as `BTGame` or `PdkGame`).\n  The `sub-game` must implement the `game/Game` protocol to be composed in a `MetaGame`.\n\n  `MetaGame` also implements the `Game` protocol.\n\n  ## API\n\n  `game/setup-game` is the API function to setup a game given some properties.\n  The `game/Game` protocol methods provide the meta-game logic API.\n\n  ## Naming convention\n\n  - `meta-game`: composition (wrapper) of sub-games\n  - `sub-game` : an internal game (round game)." }))))).resetMeta((clojure.lang.IPersistentMap) (Object) ((clojure.lang.APersistentMap) (Object) clojure.lang.RT.mapUniqueKeys(new Object[] { clojure.lang.Keyword.intern((string) null, "doc"), "## Motivation\n\n  A `MetaGame` composes several `sub-games` (such as `BTGame` or `PdkGame`).\n  The `sub-game` must implement the `game/Game` protocol to be composed in a `MetaGame`.\n\n  `MetaGame` also implements the `Game` protocol.\n\n  ## API\n\n  `game/setup-game` is the API function to setup a game given some properties.\n  The `game/Game` protocol methods provide the meta-game logic API.\n\n  ## Naming convention\n\n  - `meta-game`: composition (wrapper) of sub-games\n  - `sub-game` : an internal game (round game)." })));
        ((clojure.lang.IFn)(Object)new MetaGameNamespaceLoader()).invoke();
        // Symbol equality compares only namespace and name, so the doc metadata on the symbol does
        // not matter. For this symbol the test against clojure.core passes, and the registration
        // runs.
        if (!((clojure.lang.Symbol) (Object) ((clojure.lang.IObj) (Object) clojure.lang.Symbol.intern((string) null, "norsavel.meta-game.core")).withMeta((clojure.lang.IPersistentMap) (Object) ((clojure.lang.APersistentMap) (Object) clojure.lang.RT.mapUniqueKeys(new Object[] { clojure.lang.Keyword.intern((string) null, "doc"), "## Motivation\n\n  A `MetaGame` composes several `sub-games` (such as `BTGame` or `PdkGame`).\n  The `sub-game` must implement the `game/Game` protocol to be composed in a `MetaGame`.\n\n  `MetaGame` also implements the `Game` protocol.\n\n  ## API\n\n  `game/setup-game` is the API function to setup a game given some properties.\n  The `game/Game` protocol methods provide the meta-game logic API.\n\n  ## Naming convention\n\n  - `meta-game`: composition (wrapper) of sub-games\n  - `sub-game` : an internal game (round game)." })))).Equals((object) clojure.lang.Symbol.intern((string) null, "clojure.core")))
        {
            // runInTransaction supplies the transaction that the commute in
            // RegisterMetaGameNamespace needs.
            clojure.lang.LockingTransaction.runInTransaction((clojure.lang.IFn)new RegisterMetaGameNamespace());
        }
    }
}
}
