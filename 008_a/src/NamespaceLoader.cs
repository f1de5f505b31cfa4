/*
 * Loads the dependencies of the meta-game core namespace into whatever namespace is current.
 * invoke refers clojure.core and then loads five namespaces with aliases or referred names in a
 * single require call, all inside a pushed thread-binding frame. integrated_client_expr_30 calls
 * it right after switching into the meta-game core namespace with in-ns, so the refers and aliases
 * land there. clojure.core is referred first because a namespace made by in-ns starts without it.
 */
using System;

public class MetaGameNamespaceLoader : clojure.lang.AFunction
{
    internal static clojure.lang.Var RequireVar;
    internal static clojure.lang.Var ReferVar;


    static MetaGameNamespaceLoader()
    {
        RequireVar = clojure.lang.RT.var("clojure.core", "require");
        ReferVar = clojure.lang.RT.var("clojure.core", "refer");
    }

    public MetaGameNamespaceLoader()
    {
    }

    public override Object invoke()
    {

        // An empty binding frame is pushed so the calls run inside their own frame. The matching
        // pop in finally restores the previous frame even when require throws.
        clojure.lang.Var.pushThreadBindings((clojure.lang.Associative)((clojure.lang.Associative)clojure.lang.PersistentArrayMap.EMPTY));
        try
        {
            ((clojure.lang.IFn)(Object)ReferVar.getRawRoot()).invoke((Object)clojure.lang.Symbol.intern((string)(null), (string)"clojure.core"));
            // Each vector is a libspec. clojure.core.protocols is loaded as proto and clojure.walk
            // as walk. The game protocols namespace is loaded as game, with setup-game referred.
            // The utils and score namespaces refer only datafy and mk-score. The method returns
            // whatever require returns.
            return ((clojure.lang.IFn)(Object)RequireVar.getRawRoot()).invoke(
                (Object)((clojure.lang.APersistentVector)(Object)clojure.lang.RT.vector(new Object[]
                { clojure.lang.Symbol.intern((string)null, (string)"clojure.core.protocols"), clojure.lang.Keyword.intern((string)null, (string)"as"), clojure.lang.Symbol.intern((string)null, (string)"proto") })),
                (Object)((clojure.lang.APersistentVector)(Object)clojure.lang.RT.vector(new Object[]
                { clojure.lang.Symbol.intern((string)null, (string)"clojure.walk"), clojure.lang.Keyword.intern((string)null, (string)"as"), clojure.lang.Symbol.intern((string)null, (string)"walk") })),
                (Object)((clojure.lang.APersistentVector)(Object)clojure.lang.RT.vector(new Object[]
                { clojure.lang.Symbol.intern((string)null, (string)"norsavel.game-protocols.game"), clojure.lang.Keyword.intern((string)null, (string)"as"), clojure.lang.Symbol.intern((string)null, (string)"game"), clojure.lang.Keyword.intern((string)null, (string)"refer"), (clojure.lang.APersistentVector)(Object)clojure.lang.RT.vector((Object[])new Object[]
                    { clojure.lang.Symbol.intern((string)null, (string)"setup-game") })
                })),
                (Object)((clojure.lang.APersistentVector)(Object)clojure.lang.RT.vector(new Object[]
                { clojure.lang.Symbol.intern((string)null, (string)"norsavel.meta-game.utils"), clojure.lang.Keyword.intern((string)null, (string)"refer"), (clojure.lang.APersistentVector)(Object)clojure.lang.RT.vector((Object[])new Object[]
                    { clojure.lang.Symbol.intern((string)null, (string)"datafy") })
                })),
                (Object)((clojure.lang.APersistentVector)(Object)clojure.lang.RT.vector(new Object[]
                { clojure.lang.Symbol.intern((string)null, (string)"norsavel.meta-game.score.core"), clojure.lang.Keyword.intern((string)null, (string)"refer"), (clojure.lang.APersistentVector)(Object)clojure.lang.RT.vector((Object[])new Object[]
                    { clojure.lang.Symbol.intern((string)null, (string)"mk-score") })
                })));
        }
        finally
        {
            clojure.lang.Var.popThreadBindings();
        }
    }


    /// <summary>
    /// Zero arity only, matching the no-argument invoke that loads everything.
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
