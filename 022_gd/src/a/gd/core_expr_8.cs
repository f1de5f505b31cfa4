using clojure.lang;

namespace a.gd
{
    /// <summary>
    /// Registers the WinCamp function object as the root of nornerio.gd.core/win-camp, so Clojure
    /// callers resolving that var reach it. Its body is not shown here; the metadata below only
    /// declares the arglist [players camps] and a doc string, and changes no behaviour.
    /// </summary>
    public static class core_expr_8
    {
        public static void eval()
        {
            // RT.var interns the var if it does not exist yet, so this eval can run before any
            // caller looks the name up; running it again just rebinds the root to a fresh
            // instance.
            Var fnVar = RT.var("nornerio.gd.core","win-camp");
            fnVar.bindRoot((object)new WinCamp());
            fnVar.setMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys((object)Keyword.intern((string)null,"arglists"),(object)PersistentList.create((global::System.Collections.IList)new object[]{(APersistentVector)RT.vector((object)Symbol.intern((string)null,"players"),(object)Symbol.intern((string)null,"camps"))}),(object)Keyword.intern((string)null,"doc"),(object)"先出完牌的一方",(object)Keyword.intern((string)null,"source-span"),(object)(APersistentMap)RT.mapUniqueKeys((object)Keyword.intern((string)null,"start-line"),(object)55,(object)Keyword.intern((string)null,"start-column"),(object)2,(object)Keyword.intern((string)null,"end-line"),(object)61,(object)Keyword.intern((string)null,"end-column"),(object)51),(object)Keyword.intern((string)null,"column"),(object)2,(object)Keyword.intern((string)null,"line"),(object)55,(object)Keyword.intern((string)null,"file"),(object)"/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc"));
        }
    }
}
