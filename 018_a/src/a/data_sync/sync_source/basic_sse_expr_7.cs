/*
 * Binds the basic-sse system-map var to {:event-fns {:new-sse-event f, :hyperlink-synced g}},
 * where f and g are the current roots of the new-sse-event and hyperlink-synced vars.
 */
using clojure.lang;

namespace a.data_sync.sync_source {
    public static class basic_sse_expr_7 
    {
        public static void eval() 
        {
            // The roots are read once, here. The map holds function values rather than vars, so
            // both vars must be defined before this runs, and rebinding them later does not change
            // system-map.
            Var var = RT.var("nornerio.data-sync.sync-source.basic-sse", "system-map");

            ((Var)var).bindRoot((object)(APersistentMap)(object)RT.mapUniqueKeys(new object[]{
            Keyword.intern((string)null, "event-fns"),
            (APersistentMap)(object)RT.mapUniqueKeys(new object[]{
            Keyword.intern((string)null, "new-sse-event"),
            RT.var("nornerio.data-sync.sync-source.basic-sse", "new-sse-event").getRawRoot(),
            Keyword.intern((string)null, "hyperlink-synced"),
            RT.var("nornerio.data-sync.sync-source.basic-sse", "hyperlink-synced").getRawRoot()})}));

            ((Var)var).setMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys(new object[]
            {Keyword.intern((string)null, "source-span"),
            (APersistentMap)(object)RT.mapUniqueKeys(new object[]{
            Keyword.intern((string)null, "start-line"), (object)63, Keyword.intern((string)null, "start-column"), (object)2, Keyword.intern((string)null, "end-line"), (object)65, Keyword.intern((string)null, "end-column"), (object)53}), Keyword.intern((string)null, "column"), (object)2, Keyword.intern((string)null, "line"), (object)63, Keyword.intern((string)null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/data-sync-master/src/nornerio/data_sync/sync_source/basic_sse.clj"}));
        }
    }
}
