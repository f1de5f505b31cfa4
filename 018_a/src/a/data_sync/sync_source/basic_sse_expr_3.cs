/*
 * Registers DeleteVisibleFieldsFn for :event/type :delete-visible-fields. The cast needs the
 * MultiFn root that basic_sse_expr_0 creates.
 */
using clojure.lang;

namespace a.data_sync.sync_source {
    public static class basic_sse_expr_3 
    {
        public static void eval() 
        {
            ((MultiFn)(object)RT.var("nornerio.data-sync.sync-source.basic-sse", "effect-as-data-sync").getRawRoot()).addMethod((object)Keyword.intern((string)null, "delete-visible-fields"), (IFn)new DeleteVisibleFieldsFn());
        }
    }
}
