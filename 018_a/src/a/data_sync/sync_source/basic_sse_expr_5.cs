using clojure.lang;

namespace a.data_sync.sync_source {
    public static class basic_sse_expr_5 
    {
        /// <summary>
        /// (def new-sse-event ...): the handler of an event read from the channel's :raw-str.
        /// </summary>
        public static void eval() 
        {
            Var var = RT.var("nornerio.data-sync.sync-source.basic-sse", "new-sse-event");
            ((Var)var).bindRoot((object)new ReceiveDirectEventFn());
            ((Var)var).setMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys(new object[]
            {
            Keyword.intern((string)null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/data-sync-master/src/nornerio/data_sync/sync_source/basic_sse.clj"}));
        }
    }
}
