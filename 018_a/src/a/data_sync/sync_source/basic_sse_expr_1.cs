/*
 * Registers DefaultEffectFn under :default, so events whose :event/type has no method of its own
 * get nil.
 */
using clojure.lang;

namespace a.data_sync.sync_source {
    public static class basic_sse_expr_1 
    {
        public static void eval() 
        {
            ((MultiFn)(object)RT.var("nornerio.data-sync.sync-source.basic-sse", "effect-as-data-sync").getRawRoot()).addMethod((object)Keyword.intern((string)null, "default"), (IFn)new DefaultEffectFn());
        }
    }
}
