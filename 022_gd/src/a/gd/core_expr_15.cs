/*
 * Makes FinishOrders the callable value behind the finish-orders var and attaches descriptive
 * metadata. Code that resolves that var by name then receives a vector of :finish-order values,
 * one per player in input order.
 */
using clojure.lang;

namespace a.gd
{
    /// <summary>
    /// Binds nornerio.gd.core/finish-orders to FinishOrders with arglist [players]. The doc string
    /// describes it as the finishing rank for each seat, in position order.
    /// </summary>
    public static class core_expr_15
    {
        public static void eval()
        {
            Var fnVar = RT.var("nornerio.gd.core","finish-orders");
            // FinishOrders keeps no instance state, so this one shared object serves every caller.
            fnVar.bindRoot((object)new FinishOrders());
            // The metadata only documents the var; FinishOrders reads none of it, so editing the
            // arglist or the doc string changes no results.
            fnVar.setMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys((object)Keyword.intern((string)null,"arglists"),(object)PersistentList.create((global::System.Collections.IList)new object[]{(APersistentVector)RT.vector((object)Symbol.intern((string)null,"players"))}),(object)Keyword.intern((string)null,"doc"),(object)"各位置的出完牌游次",(object)Keyword.intern((string)null,"source-span"),(object)(APersistentMap)RT.mapUniqueKeys((object)Keyword.intern((string)null,"start-line"),(object)112,(object)Keyword.intern((string)null,"start-column"),(object)2,(object)Keyword.intern((string)null,"end-line"),(object)115,(object)Keyword.intern((string)null,"end-column"),(object)32),(object)Keyword.intern((string)null,"column"),(object)2,(object)Keyword.intern((string)null,"line"),(object)112,(object)Keyword.intern((string)null,"file"),(object)"/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc"));
        }
    }
}
