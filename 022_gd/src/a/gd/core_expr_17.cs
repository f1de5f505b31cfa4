/*
 * Binds first-finish-pos in the core namespace to a FirstFinishPosFn, with arglist metadata naming
 * one finish-orders argument. Also defines LastFinishPosFn, which forwards its argument to
 * finish-order->pos with a fixed second argument of 3 instead of 0.
 */
using System;
using clojure.lang;

namespace a.gd
{
    public static class core_expr_17
{
public static void eval(){
RT.var("nornerio.gd.core", "first-finish-pos").bindRoot(new FirstFinishPosFn());((Var)(object)RT.var("nornerio.gd.core", "first-finish-pos")).setMeta((IPersistentMap)(object)(APersistentMap)(object)RT.mapUniqueKeys(
/* :arglists */ Keyword.intern((string) null, "arglists"), PersistentList.create(new object[] {(object)RT.vector((object)Symbol.intern((string) null, "finish-orders"))}), 
/* :doc */ Keyword.intern((string) null, "doc"), "头游位置", 
/* :source-span */ Keyword.intern((string) null, "source-span"), (APersistentMap)(object)RT.mapUniqueKeys(
/* :start-line */ Keyword.intern((string) null, "start-line"), (object)(Object)
123, 
/* :start-column */ Keyword.intern((string) null, "start-column"), (object)(Object)
2, 
/* :end-line */ Keyword.intern((string) null, "end-line"), (object)(Object)
126, 
/* :end-column */ Keyword.intern((string) null, "end-column"), (object)(Object)
39), 
/* :column */ Keyword.intern((string) null, "column"), (object)(Object)
2, 
/* :line */ Keyword.intern((string) null, "line"), (object)(Object)
123, 
/* :file */ Keyword.intern((string) null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc"));
}
}
}
public class LastFinishPosFn : clojure.lang.AFunction {
#region <Var-Declarations>
internal static Var FinishOrderPosVar;
#endregion
#region <Constructors>
static LastFinishPosFn(){
FinishOrderPosVar = RT.var("nornerio.gd.core", "finish-order->pos");
}
public LastFinishPosFn() {
}
#endregion
#region <Methods>
public override Object invoke(Object finishOrders) {
// 3L is a long, like the 0L passed by FirstFinishPosFn. The var root is looked up at call time, so
// finish-order->pos must be bound before the first call.
return ((IFn)FinishOrderPosVar.getRawRoot()).invoke(finishOrders,3L);
}
public override bool HasArity(int c) {
// Only a count of one is reported, matching the single invoke overload defined here.
if (c != 1) {
return false;
}
return true;
}
#endregion
}
