using clojure.lang;

namespace a.gd
{
    /// <summary>
    /// Binds nornerio.gd.core/turn-first-play? with arglist [players on-turn]. Per the doc string,
    /// the caller must already know the next action is a play, because this function does not check
    /// it.
    /// </summary>
    public static class core_expr_12
    {
        public static void eval()
        {
            Var fnVar = RT.var("nornerio.gd.core","turn-first-play?");
            fnVar.bindRoot((object)new FirstPlayOfTurn());
            fnVar.setMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys((object)Keyword.intern((string)null,"arglists"),(object)PersistentList.create((global::System.Collections.IList)new object[]{(APersistentVector)RT.vector((object)Symbol.intern((string)null,"players"),(object)Symbol.intern((string)null,"on-turn"))}),(object)Keyword.intern((string)null,"doc"),(object)"是否是一圈的首次出牌，也就是一局首次出牌或者打出牌后别家都pass了\n  此处约定下一步已经确定是要出牌了,不用检查下一步动作是否是:play",(object)Keyword.intern((string)null,"source-span"),(object)(APersistentMap)RT.mapUniqueKeys((object)Keyword.intern((string)null,"start-line"),(object)86,(object)Keyword.intern((string)null,"start-column"),(object)2,(object)Keyword.intern((string)null,"end-line"),(object)92,(object)Keyword.intern((string)null,"end-column"),(object)44),(object)Keyword.intern((string)null,"column"),(object)2,(object)Keyword.intern((string)null,"line"),(object)86,(object)Keyword.intern((string)null,"file"),(object)"/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc"));
        }
    }
}
