/*
 * Registers AddVisibleFieldsFn for :event/type :add-visible-fields. The cast needs the MultiFn
 * root that basic_sse_expr_0 creates.
 */
using clojure.lang;

namespace a.data_sync.sync_source {
    public static class basic_sse_expr_2 
    {
        public static void eval() 
        {
            ((MultiFn)(object)RT.var("nornerio.data-sync.sync-source.basic-sse", "effect-as-data-sync").getRawRoot()).addMethod((object)Keyword.intern((string)null, "add-visible-fields"), 
            (IFn)new AddVisibleFieldsFn());
        }
    }
}
