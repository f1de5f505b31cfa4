/*
 * Installs PlayTurnWin as the root value of the play-turn-win? var and attaches its metadata. The
 * doc string says the function tells whether a round of plays has decided the outcome.
 */
using clojure.lang;

namespace a.gd
{
    /// <summary>
    /// Binds nornerio.gd.core/play-turn-win? to PlayTurnWin with arglist [players on-turn].
    /// FirstPlayOfTurn resolves this var by name at run time, so the name must stay exactly as
    /// written.
    /// </summary>
    public static class core_expr_11
    {
        public static void eval()
        {
            Var fnVar = RT.var("nornerio.gd.core","play-turn-win?");
            // The root has to be bound before FirstPlayOfTurn runs, since it casts whatever
            // getRawRoot returns to IFn and calls it.
            fnVar.bindRoot((object)new PlayTurnWin());
            // The metadata holds the arglist, the doc string and the source position; calls do not
            // read any of it.
            fnVar.setMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys((object)Keyword.intern((string)null,"arglists"),(object)PersistentList.create((global::System.Collections.IList)new object[]{(APersistentVector)RT.vector((object)Symbol.intern((string)null,"players"),(object)Symbol.intern((string)null,"on-turn"))}),(object)Keyword.intern((string)null,"doc"),(object)"是否一圈出牌决出了胜负",(object)Keyword.intern((string)null,"source-span"),(object)(APersistentMap)RT.mapUniqueKeys((object)Keyword.intern((string)null,"start-line"),(object)74,(object)Keyword.intern((string)null,"start-column"),(object)2,(object)Keyword.intern((string)null,"end-line"),(object)84,(object)Keyword.intern((string)null,"end-column"),(object)47),(object)Keyword.intern((string)null,"column"),(object)2,(object)Keyword.intern((string)null,"line"),(object)74,(object)Keyword.intern((string)null,"file"),(object)"/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc"));
        }
    }
}
