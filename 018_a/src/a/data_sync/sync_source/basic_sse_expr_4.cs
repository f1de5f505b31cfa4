/*
 * Binds the open-when-received var's root to a new ExtractHyperlinkFn and sets the var's :file
 * metadata. RT.var finds or creates both the namespace and the var, so this binding does not
 * depend on the namespace having been loaded first.
 */
using clojure.lang;

namespace a.data_sync.sync_source {
    public static class basic_sse_expr_4 
    {
        /// <summary>
        /// (def open-when-received ...): an event's :event/when-received hyperlinks as the
        /// :hyperlink effect.
        /// </summary>
        public static void eval() 
        {
            Var var = RT.var("nornerio.data-sync.sync-source.basic-sse", "open-when-received");
            ((Var)var).bindRoot((object)new ExtractHyperlinkFn());
            ((Var)var).setMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys(new object[]
            {
            Keyword.intern((string)null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/data-sync-master/src/nornerio/data_sync/sync_source/basic_sse.clj"}));
        }
    }
}
