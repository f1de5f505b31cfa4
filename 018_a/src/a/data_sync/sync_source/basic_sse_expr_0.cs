/*
 * Defines the effect-as-data-sync multimethod, with EventTypeDispatchFn for dispatch, :default as
 * the default dispatch value and the global hierarchy. A root that is already a MultiFn is kept,
 * so evaluating this again keeps the methods already added. Only a var with no root, or with a
 * root of another kind, gets a fresh MultiFn.
 */
using clojure.lang;

namespace a.data_sync.sync_source {
    public static class basic_sse_expr_0 
    {
        public static void eval() 
        {
            // setMeta replaces the var's whole metadata with just :file.
            Var var = RT.var("nornerio.data-sync.sync-source.basic-sse", "effect-as-data-sync");
            ((Var)var).setMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys(new object[]
            {
            Keyword.intern((string)null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/data-sync-master/src/nornerio/data_sync/sync_source/basic_sse.clj"}));
            Var existing = var;
            bool hasRoot = existing.hasRoot();
            // When hasRoot is false, the check short-circuits to false, so deref is never tried on
            // an unbound var.
            if (!(hasRoot ? ((IDeref)(object)existing).deref() is MultiFn : hasRoot))
            {
                Var dispatchVar = RT.var("nornerio.data-sync.sync-source.basic-sse", "effect-as-data-sync");
                // The dispatch function carries its source position as metadata. The new var's
                // metadata is then reset to :file once more.
                dispatchVar.bindRoot((object)new MultiFn("effect-as-data-sync", (IFn)(object)((IObj)(object)(IObj)(object)new EventTypeDispatchFn()).
                withMeta((IPersistentMap)(object)(APersistentMap)RT.mapUniqueKeys(new object[]
                {
                Keyword.intern((string)null, "line"), (object)5, Keyword.intern((string)null, "column"), (object)32, Keyword.intern((string)null, "source-span"), (APersistentMap)(object)RT.mapUniqueKeys(new object[]
                {
                Keyword.intern((string)null, "start-line"), (object)5, Keyword.intern((string)null, "start-column"), (object)32, Keyword.intern((string)null, "end-line"), (object)5, Keyword.intern((string)null, "end-column"), (object)65})})), (object)Keyword.intern((string)null, "default"), (IRef)(object)RT.var("clojure.core", "global-hierarchy")));
                ((Var)dispatchVar).setMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys(new object[]
                {
                Keyword.intern((string)null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/data-sync-master/src/nornerio/data_sync/sync_source/basic_sse.clj"}));
            }
        }
    }
}
