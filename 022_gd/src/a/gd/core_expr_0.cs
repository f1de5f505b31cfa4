/*
 * Binds the nornerio.gd.core vars have-camp-finish? and down-unfinished-pos to their function
 * objects and attaches an arglist and doc string to each.
 */
using System;
using clojure.lang;

namespace a.gd
{
    public static class core_expr_0
    {
        public static void eval()
        {
            // RT.var interns the var when it does not exist yet, so binding works on first load.
            Var fnVar = RT.var("nornerio.gd.core", "have-camp-finish?");
            fnVar.bindRoot(new HaveCampFinish());
            fnVar.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "players"), Symbol.intern(null, "camps")) }), Keyword.intern(null, "doc"), "是否有一方都出完了牌"));
        }
    }
    public static class core_expr_1
    {
        public static void eval()
        {
            Var fnVar = RT.var("nornerio.gd.core", "down-unfinished-pos");
            fnVar.bindRoot(new DownUnfinishedPos());
            fnVar.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "players"), Symbol.intern(null, "pos")) }), Keyword.intern(null, "doc"), "下家中第一个没有出完牌的位置"));
        }
    }
}
