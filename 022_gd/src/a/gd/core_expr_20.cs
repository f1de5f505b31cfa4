/*
 * Computes hint info after a play from the cards just played, the cards left in hand and a hint
 * threshold. It returns a map of how many cards remain and whether the hand held more than the
 * threshold before this play, or nil when no hint applies. core_expr_20 binds it as
 * hint-cards-count.
 */
using System;
using clojure.lang;
using Magic;

public class HintCardsCount : clojure.lang.AFunction {
#region <Var-Declarations>
internal static Keyword CardsCountKey;
internal static Keyword FirstHintKey;
internal static Var NotEqualsVar;
internal static Var CountVar;
internal static Var PlusVar;
internal static Var GreaterVar;
#endregion
#region <Constructors>
static HintCardsCount(){
CardsCountKey = Keyword.intern((string) null, "cards-count");
FirstHintKey = Keyword.intern((string) null, "first-hint?");
NotEqualsVar = RT.var("clojure.core", "not=");
CountVar = RT.var("clojure.core", "count");
PlusVar = RT.var("clojure.core", "+");
GreaterVar = RT.var("clojure.core", ">");
}
public HintCardsCount() {
}
#endregion
#region <Methods>
public override Object invoke(Object cards, Object handCards, Object hintCount) {
// RT.count returns an int, and counting nil gives 0.
int handCount = RT.count(handCards);
int totalCount = handCount + RT.count(cards);
// A hint applies only when the remaining count is at most hint-count and not zero; an emptied
// hand, or one still above the threshold, yields nil.
bool inRange = Numbers.lte((long)handCount, hintCount) && 0L != handCount;
// totalCount is the hand size before the play. Example: 3 played and 8 left with hint-count 10
// gives a total of 11 > 10, so :first-hint? is true; with 5 left the total of 8 is not above 10,
// so it is false.
object firstHint = inRange ? ((IFn)GreaterVar.getRawRoot()).invoke(totalCount, hintCount) : (object)Constants.False;
if (inRange){
return (APersistentMap)(object)RT.mapUniqueKeys(CardsCountKey, (object)(Object)
handCount, FirstHintKey,
firstHint);
}
return null;
}
public override bool HasArity(int c) {
if (c != 3) {
return false;
}
return true;
}
#endregion
}
namespace a.gd
{
    public static class core_expr_20
{
public static void eval(){
RT.var("nornerio.gd.core", "hint-cards-count").bindRoot(new HintCardsCount());((Var)(object)RT.var("nornerio.gd.core", "hint-cards-count")).setMeta((IPersistentMap)(object)(APersistentMap)(object)RT.mapUniqueKeys(
/* :arglists */ Keyword.intern((string) null, "arglists"), PersistentList.create(new object[] {(object)RT.vector((object)Symbol.intern((string) null, "cards"), (object)Symbol.intern((string) null, "hand-cards"), (object)Symbol.intern((string) null, "hint-count"))}), 
/* :doc */ Keyword.intern((string) null, "doc"), "报牌信息\n  cards为打出的牌，hand-cards为打出牌之后剩下的手牌,hint-count为需要报牌的张数", 
/* :source-span */ Keyword.intern((string) null, "source-span"), (APersistentMap)(object)RT.mapUniqueKeys(
/* :start-line */ Keyword.intern((string) null, "start-line"), (object)(Object)
140, 
/* :start-column */ Keyword.intern((string) null, "start-column"), (object)(Object)
2, 
/* :end-line */ Keyword.intern((string) null, "end-line"), (object)(Object)
150, 
/* :end-column */ Keyword.intern((string) null, "end-column"), (object)(Object)
59), 
/* :column */ Keyword.intern((string) null, "column"), (object)(Object)
2, 
/* :line */ Keyword.intern((string) null, "line"), (object)(Object)
140, 
/* :file */ Keyword.intern((string) null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc"));
}
}
}
