using clojure.lang;

namespace a.gd
{
    /// <summary>
    /// Binds nornerio.gd.core/next-finish-order to NextFinishOrder with arglist [players]. The doc
    /// string names it the rank of the next player to finish; the metadata only documents and does
    /// not affect the computation.
    /// </summary>
    public static class core_expr_14
    {
        public static void eval()
        {
            Var fnVar = RT.var("nornerio.gd.core","next-finish-order");
            fnVar.bindRoot((object)new NextFinishOrder());
            fnVar.setMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys((object)Keyword.intern((string)null,"arglists"),(object)PersistentList.create((global::System.Collections.IList)new object[]{(APersistentVector)RT.vector((object)Symbol.intern((string)null,"players"))}),(object)Keyword.intern((string)null,"doc"),(object)"下一个出完牌玩家的游次",(object)Keyword.intern((string)null,"source-span"),(object)(APersistentMap)RT.mapUniqueKeys((object)Keyword.intern((string)null,"start-line"),(object)102,(object)Keyword.intern((string)null,"start-column"),(object)2,(object)Keyword.intern((string)null,"end-line"),(object)110,(object)Keyword.intern((string)null,"end-column"),(object)30),(object)Keyword.intern((string)null,"column"),(object)2,(object)Keyword.intern((string)null,"line"),(object)102,(object)Keyword.intern((string)null,"file"),(object)"/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc"));
        }
    }
}
