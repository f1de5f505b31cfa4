using clojure.lang;

namespace a.gd
{
    /// <summary>
    /// Binds nornerio.gd.core/turn-last-play to LastPlayInTurn with arglist [on-turn]. The doc
    /// string says the result is the most recent play in the trick, excluding passes; the filter in
    /// LastPlayInTurn is what enforces that exclusion.
    /// </summary>
    public static class core_expr_10
    {
        public static void eval()
        {
            Var fnVar = RT.var("nornerio.gd.core","turn-last-play");
            fnVar.bindRoot((object)new LastPlayInTurn());
            fnVar.setMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys((object)Keyword.intern((string)null,"arglists"),(object)PersistentList.create((global::System.Collections.IList)new object[]{(APersistentVector)RT.vector((object)Symbol.intern((string)null,"on-turn"))}),(object)Keyword.intern((string)null,"doc"),(object)"一圈里最近的一次打出牌，不包括pass",(object)Keyword.intern((string)null,"source-span"),(object)(APersistentMap)RT.mapUniqueKeys((object)Keyword.intern((string)null,"start-line"),(object)68,(object)Keyword.intern((string)null,"start-column"),(object)2,(object)Keyword.intern((string)null,"end-line"),(object)72,(object)Keyword.intern((string)null,"end-column"),(object)13),(object)Keyword.intern((string)null,"column"),(object)2,(object)Keyword.intern((string)null,"line"),(object)68,(object)Keyword.intern((string)null,"file"),(object)"/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc"));
        }
    }
}
