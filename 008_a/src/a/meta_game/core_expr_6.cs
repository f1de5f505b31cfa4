/*
 * Defines the mk-setup-next multimethod in the meta-game core namespace, following the same
 * defmulti pattern as core_expr_2. The Var gets doc and file metadata. A new MultiFn is bound only
 * if the Var lacks a root or holds something other than a MultiFn. Dispatch goes through
 * SetupNextTypeLookup, so the properties' :type picks the method, with :default as the default
 * dispatch value and the global hierarchy for isa? matching.
 */
using System;
using Magic;

namespace a.meta_game
{
public static class core_expr_6
{
    public static void Evaluate()
    {
        clojure.lang.Var setupNextVar = clojure.lang.RT.var("norsavel.meta-game.core", "mk-setup-next");
        setupNextVar.setMeta((clojure.lang.IPersistentMap) (Object) ((clojure.lang.APersistentMap) (Object) 
        clojure.lang.RT.mapUniqueKeys(new object[]
        { 
        clojure.lang.Keyword.intern((string) null, "doc"), "Return f-setup-next function.\n           f-setup-next takes one arg : last-sub-game.\n           f-setup-next returns a new sub-game.", clojure.lang.Keyword.intern((string) null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/meta-game-master/src/norsavel/meta_game/core.cljc" 
        })));
        bool hasRoot = setupNextVar.hasRoot();
        // With no root the condition is false without a deref. An existing MultiFn and its methods
        // survive a second evaluation.
        if (!(hasRoot ? ((clojure.lang.IDeref) (Object) setupNextVar).deref() is clojure.lang.MultiFn : hasRoot))
        {
            clojure.lang.Var multiVar = clojure.lang.RT.var("norsavel.meta-game.core", "mk-setup-next");
            // The dispatch function is given line, column and source-span metadata before being
            // handed to the MultiFn constructor.
            multiVar.bindRoot((Object)
            new clojure.lang.MultiFn("mk-setup-next", (clojure.lang.IFn)(Object)
            ((clojure.lang.IObj)(Object) 
            ((clojure.lang.IObj)(Object) new SetupNextTypeLookup())).withMeta((clojure.lang.IPersistentMap) (Object) ((clojure.lang.APersistentMap) (Object) 
            clojure.lang.RT.mapUniqueKeys(new object[] { clojure.lang.Keyword.intern((string) null, "line"), 65, clojure.lang.Keyword.intern((string) null, "column"), 12, clojure.lang.Keyword.intern((string) null, "source-span"), (clojure.lang.APersistentMap) (Object) ((clojure.lang.APersistentMap) (Object) 
                    clojure.lang.RT.mapUniqueKeys(new object[] 
                    { 
                    clojure.lang.Keyword.intern((string) null, "start-line"), 65, clojure.lang.Keyword.intern((string) null, "start-column"), 12, clojure.lang.Keyword.intern((string) null, "end-line"), 65, clojure.lang.Keyword.intern((string) null, "end-column"), 53 
                    }))
            }))), (Object) clojure.lang.Keyword.intern((string) null, "default"), (clojure.lang.IRef) (Object) clojure.lang.RT.var("clojure.core", "global-hierarchy")));
            // Doc and file metadata are reapplied after bindRoot, so the final Var carries them.
            multiVar.setMeta((clojure.lang.IPersistentMap) (Object) ((clojure.lang.APersistentMap) (Object) 
            clojure.lang.RT.mapUniqueKeys(new object[]
            { 
            clojure.lang.Keyword.intern((string) null, "doc"), "Return f-setup-next function.\n           f-setup-next takes one arg : last-sub-game.\n           f-setup-next returns a new sub-game.", clojure.lang.Keyword.intern((string) null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/meta-game-master/src/norsavel/meta_game/core.cljc" 
            })));
        }
    }
}
}
