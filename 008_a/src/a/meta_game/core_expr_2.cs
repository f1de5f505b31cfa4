/*
 * Defines the mk-end? multimethod in the meta-game core namespace the way defmulti does. The Var
 * is interned and given doc and file metadata. A new MultiFn is bound only when the Var has no
 * root or its root is not a MultiFn. That MultiFn dispatches through EndTypeLookup on :type, with
 * :default as the default dispatch value and the global hierarchy. core_expr_3 to 5 then add
 * methods to this MultiFn, so this must run first.
 */
using System;
using Magic;

namespace a.meta_game
{
public static class core_expr_2
{
    public static void Evaluate()
    {
        clojure.lang.Var endVar = clojure.lang.RT.var("norsavel.meta-game.core", "mk-end?");
        endVar.setMeta((clojure.lang.IPersistentMap) (Object) ((clojure.lang.APersistentMap) (Object) 
        clojure.lang.RT.mapUniqueKeys(new Object[] { 
        clojure.lang.Keyword.intern((string) null, "doc"), "Return f-end? function. f-end? is a predicate that checks if a meta-game is over.\n           f-end? takes 3 args: game and score and summary.", clojure.lang.Keyword.intern((string) null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/meta-game-master/src/norsavel/meta_game/core.cljc" })));
        bool hasRoot = endVar.hasRoot();
        // hasRoot guards the deref. An existing MultiFn is kept, so evaluating this again does not
        // drop methods already added.
        if (!(hasRoot ? ((clojure.lang.IDeref) (Object) endVar).deref() is clojure.lang.MultiFn : hasRoot))
        {
            clojure.lang.Var multiVar = clojure.lang.RT.var("norsavel.meta-game.core", "mk-end?");
            // The dispatch function carries line, column and source-span metadata. :default names
            // the dispatch value used when no method matches. global-hierarchy is passed as the
            // Var itself, as an IRef, for isa? matching.
            multiVar.bindRoot((Object)
            new clojure.lang.MultiFn("mk-end?", (clojure.lang.IFn)(Object)
            ((clojure.lang.IObj)(Object) 
            ((clojure.lang.IObj)(Object) new EndTypeLookup())).withMeta((clojure.lang.IPersistentMap) (Object) ((clojure.lang.APersistentMap) (Object) 
            clojure.lang.RT.mapUniqueKeys(new Object[] { clojure.lang.Keyword.intern((string) null, "line"), 31, clojure.lang.Keyword.intern((string) null, "column"), 12, clojure.lang.Keyword.intern((string) null, "source-span"), (clojure.lang.APersistentMap) (Object) ((clojure.lang.APersistentMap) (Object) 
                    clojure.lang.RT.mapUniqueKeys(new Object[] { 
                    clojure.lang.Keyword.intern((string) null, "start-line"), 31, clojure.lang.Keyword.intern((string) null, "start-column"), 12, clojure.lang.Keyword.intern((string) null, "end-line"), 31, clojure.lang.Keyword.intern((string) null, "end-column"), 51 }))
            }))), (Object) clojure.lang.Keyword.intern((string) null, "default"), (clojure.lang.IRef) (Object) clojure.lang.RT.var("clojure.core", "global-hierarchy")));
            // The doc and file metadata are set again after bindRoot, so the Var ends up carrying
            // them.
            multiVar.setMeta((clojure.lang.IPersistentMap) (Object) ((clojure.lang.APersistentMap) (Object) 
            clojure.lang.RT.mapUniqueKeys(new Object[]
            { 
            clojure.lang.Keyword.intern((string) null, "doc"), "Return f-end? function. f-end? is a predicate that checks if a meta-game is over.\n           f-end? takes 3 args: game and score and summary.", clojure.lang.Keyword.intern((string) null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/meta-game-master/src/norsavel/meta_game/core.cljc"
            })));
        }
    }
}
}
