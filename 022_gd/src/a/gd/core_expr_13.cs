/*
 * Binds the on-hand? var to a CardsOnHand instance and sets metadata holding the arglist [cards
 * hand-cards], a doc string and the source position.
 */
using clojure.lang;

namespace a.gd
{
    public static class core_expr_13
    {
        public static void eval()
        {
            Var fnVar = RT.var("nornerio.gd.core","on-hand?");
            // Callers that resolve on-hand? get the id-only comparison in CardsOnHand. The doc
            // string explains why: on a client, other players' hidden cards have their suit and
            // rank replaced by :x, so only card ids can be compared.
            fnVar.bindRoot((object)new CardsOnHand());
            fnVar.setMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys((object)Keyword.intern((string)null,"arglists"),(object)PersistentList.create((global::System.Collections.IList)new object[]{(APersistentVector)RT.vector((object)Symbol.intern((string)null,"cards"),(object)Symbol.intern((string)null,"hand-cards"))}),(object)Keyword.intern((string)null,"doc"),(object)"判断一把牌是不是属于手上的牌\n  只判断牌ID，不判断花色点数，因为在客户端上别人出牌时，别人手上的牌是隐藏牌，花色点数已经替换成 :x",(object)Keyword.intern((string)null,"source-span"),(object)(APersistentMap)RT.mapUniqueKeys((object)Keyword.intern((string)null,"start-line"),(object)94,(object)Keyword.intern((string)null,"start-column"),(object)2,(object)Keyword.intern((string)null,"end-line"),(object)100,(object)Keyword.intern((string)null,"end-column"),(object)63),(object)Keyword.intern((string)null,"column"),(object)2,(object)Keyword.intern((string)null,"line"),(object)94,(object)Keyword.intern((string)null,"file"),(object)"/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc"));
        }
    }
}
