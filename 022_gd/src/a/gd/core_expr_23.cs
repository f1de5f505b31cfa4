/*
 * Binds levels to the vector of the 13 level keywords from :2 up to :a, and defines IncLevels.
 * IncLevels raises a level by a count through level->int and int->level, caps it at :a, and
 * reports how many steps were actually taken.
 */
using System;
using clojure.lang;
using Magic;

namespace a.gd
{
    public static class core_expr_23
{
public static void eval(){
// The order of this vector is the level order. level->int and int->level derive positions from it,
// so reordering or adding keywords changes every level number and the :a cap.
RT.var("nornerio.gd.core", "levels").bindRoot(RT.vector((object)Keyword.intern((string) null, "2"), (object)Keyword.intern((string) null, "3"), (object)Keyword.intern((string) null, "4"), (object)Keyword.intern((string) null, "5"), (object)Keyword.intern((string) null, "6"), (object)Keyword.intern((string) null, "7"), (object)Keyword.intern((string) null, "8"), (object)Keyword.intern((string) null, "9"), (object)Keyword.intern((string) null, "t"), (object)Keyword.intern((string) null, "j"), (object)Keyword.intern((string) null, "q"), (object)Keyword.intern((string) null, "k"), (object)Keyword.intern((string) null, "a")));((Var)(object)RT.var("nornerio.gd.core", "levels")).setMeta((IPersistentMap)(object)(APersistentMap)(object)RT.mapUniqueKeys(
/* :doc */ Keyword.intern((string) null, "doc"), "级牌的:num", 
/* :source-span */ Keyword.intern((string) null, "source-span"), (APersistentMap)(object)RT.mapUniqueKeys(
/* :start-line */ Keyword.intern((string) null, "start-line"), (object)(Object)
166, 
/* :start-column */ Keyword.intern((string) null, "start-column"), (object)(Object)
2, 
/* :end-line */ Keyword.intern((string) null, "end-line"), (object)(Object)
168, 
/* :end-column */ Keyword.intern((string) null, "end-column"), (object)(Object)
44), 
/* :column */ Keyword.intern((string) null, "column"), (object)(Object)
2, 
/* :line */ Keyword.intern((string) null, "line"), (object)(Object)
166, 
/* :file */ Keyword.intern((string) null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc"));
}
}
}
public class IncLevels : clojure.lang.AFunction {
#region <Var-Declarations>
internal static Keyword LevelNumKey;
internal static Keyword ActualIncKey;
internal static Keyword ALevelKey;
internal static Var IntToLevelVar;
internal static Var PlusVar;
internal static Var LevelToIntVar;
internal static Var MinusVar;
#endregion
#region <Constructors>
static IncLevels(){
LevelNumKey = Keyword.intern((string) null, "level-num");
ActualIncKey = Keyword.intern((string) null, "actual-inc");
ALevelKey = Keyword.intern((string) null, "a");
IntToLevelVar = RT.var("nornerio.gd.core", "int->level");
PlusVar = RT.var("clojure.core", "+");
LevelToIntVar = RT.var("nornerio.gd.core", "level->int");
MinusVar = RT.var("clojure.core", "-");
}
public IncLevels() {
}
#endregion
#region <Methods>
/// <summary>
/// Example: :q is 10, and adding 3 gives 13, capped to 12, so the result is {:level-num :a
/// :actual-inc 2}; :5 plus 2 gives {:level-num :7 :actual-inc 2}. Only the top is capped: a
/// negative count can go below 0, where int-&gt;level gives nil for :level-num.
/// </summary>
public clojure.lang.APersistentMap invokeTyped(Object currLevel, object incCnt)
{
// A current level missing from levels maps to nil here, and the following addition fails.
var levelInt = ((IFn)LevelToIntVar.getRawRoot()).invoke(currLevel);
var sum = ((IFn)PlusVar.getRawRoot()).invoke(levelInt, incCnt);
// The cap is looked up through level->int on every call, so it follows whatever position :a holds.
var capped = Numbers.min(((IFn)LevelToIntVar.getRawRoot()).invoke(ALevelKey), sum);
var newLevel = ((IFn)IntToLevelVar.getRawRoot()).invoke(capped);
return (clojure.lang.APersistentMap)(object)RT.mapUniqueKeys(LevelNumKey, newLevel, ActualIncKey, ((IFn)MinusVar.getRawRoot()).invoke(capped, levelInt));
}
public override Object invoke(Object currLevel, Object incCnt) {
  return invokeTyped(currLevel,incCnt);
}
public override bool HasArity(int c) {
if (c != 2) {
return false;
}
return true;
}
#endregion
}
