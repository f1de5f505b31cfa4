using clojure.lang;

namespace a.gd
{
    /// <summary>
    /// Binds nornerio.gd.core/other-camp to OtherCampFn with arglist [camps camp]. The metadata is
    /// documentation only; callers depend on the var name, so renaming it here breaks every lookup
    /// such as RT.var elsewhere.
    /// </summary>
    public static class core_expr_9
    {
        public static void eval()
        {
            // The namespace string and function name must match exactly what other code resolves
            // with RT.var; FirstPlayOfTurn, for example, looks up a sibling var in this same
            // namespace by string.
            Var fnVar = RT.var("nornerio.gd.core","other-camp");
            fnVar.bindRoot((object)new OtherCampFn());
            fnVar.setMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys((object)Keyword.intern((string)null,"arglists"),(object)PersistentList.create((global::System.Collections.IList)new object[]{(APersistentVector)RT.vector((object)Symbol.intern((string)null,"camps"),(object)Symbol.intern((string)null,"camp"))}),(object)Keyword.intern((string)null,"doc"),(object)"另一方",(object)Keyword.intern((string)null,"source-span"),(object)(APersistentMap)RT.mapUniqueKeys((object)Keyword.intern((string)null,"start-line"),(object)63,(object)Keyword.intern((string)null,"start-column"),(object)2,(object)Keyword.intern((string)null,"end-line"),(object)66,(object)Keyword.intern((string)null,"end-column"),(object)29),(object)Keyword.intern((string)null,"column"),(object)2,(object)Keyword.intern((string)null,"line"),(object)63,(object)Keyword.intern((string)null,"file"),(object)"/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc"));
        }
    }
}
