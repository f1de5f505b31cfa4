/*
 * Defines the advance-new-version-move var. eval binds the var's root to a fresh
 * AdvanceNewVersionMoveFn and then sets the var's metadata.
 */
using clojure.lang;
using RT = clojure.lang.RT;
namespace a
{
    public static class gd_expr_79
    {
        public static void eval()
        {
            // RT.var interns the var in its namespace if it is absent, so this works even if
            // nothing defined the var before.
            Var def79 = RT.var("nornerio.gd", "advance-new-version-move");
            def79.bindRoot(new AdvanceNewVersionMoveFn());
            // setMeta replaces rather than merges the metadata. The new metadata holds arglists
            // that destructure both arguments by keys: rules, on-turn and players as state, and
            // act, pos and compatible-effects as move. It also holds a doc string saying
            // :next-acts is required while :new-turn?, :end? and :merge-players are optional,
            // which matches how invoke reads them.
            def79.setMeta(((IPersistentMap)RT.mapUniqueKeys(Keyword.intern((string)null, "arglists"), PersistentList.create((System.Collections.IList)new object[] { RT.vector(((IPersistentMap)RT.mapUniqueKeys(Keyword.intern((string)null, "keys"), RT.vector(Symbol.intern((string)null, "rules"), Symbol.intern((string)null, "on-turn"), Symbol.intern((string)null, "players")), Keyword.intern((string)null, "as"), Symbol.intern((string)null, "state"))), ((IPersistentMap)RT.mapUniqueKeys(Keyword.intern((string)null, "keys"), RT.vector(Symbol.intern((string)null, "act"), Symbol.intern((string)null, "pos"), Symbol.intern((string)null, "compatible-effects")), Keyword.intern((string)null, "as"), Symbol.intern((string)null, "move")))) }), Keyword.intern((string)null, "doc"), @"使用新版本的move去推进游戏
  这是一种版本升级的支持，允许旧版本的代码（如未及时更新的客户端上）执行新版本（如服务器上）生成的一些move
  旧版本代码（包括客户端）不可能完全支持到新的move，但这里做了支持以后，能允许该旧版本代码可以推进游戏而不卡死，允许用户继续体验原有的那部分流程
  允许的新版本move的 :act 必须在服务器生成的state中带着的rules中:allow-acts字段里声明为允许的动作。
  这样的新move应该带有兼容的 :compatible-effects 字段，至少要让旧逻辑知道该动作执行之后下一步轮到的位置及动作
  :compatible-effects 的结构为：
    {:next-acts     {0 [:play]}             ; 必选，表示这个动作之后下一步轮到的位置及动作
     :new-turn?     false                   ; 可选，表示是否要清空 on-turn 后作为这一圈的第一个动作，不提供则默认不是新的一圈的动作
     :end?          false                   ; 可选，表示这局是否结束
     :merge-players {pos1 player1-data ..}} ; 可选，指定位置的用户数据，可以merge进state中的用户数据里（并覆盖同名key下的值）", Keyword.intern((string)null, "source-span"), ((IPersistentMap)RT.mapUniqueKeys(Keyword.intern((string)null, "start-line"), 953, Keyword.intern((string)null, "start-column"), 2, Keyword.intern((string)null, "end-line"), 975, Keyword.intern((string)null, "end-column"), 65)), Keyword.intern((string)null, "column"), 2, Keyword.intern((string)null, "line"), 953, Keyword.intern((string)null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc")));
        }
    }
}
