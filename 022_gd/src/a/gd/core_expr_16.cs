/*
 * Registers the function held by the finish-order->pos var in the core namespace and defines
 * FirstFinishPosFn, a one-argument function that calls that var with a fixed second argument of 0.
 * The var's metadata gives its two arguments (finish-orders and finish-order), a doc string and a
 * source span.
 */
using System;
using clojure.lang;

namespace a.gd
{
    public static class core_expr_16
{
public static void eval(){
// bindRoot installs a new SeatLookup as the var's root, and setMeta then replaces the var's
// metadata. This eval must run before any function here is invoked.
RT.var("nornerio.gd.core", "finish-order->pos").bindRoot(new SeatLookup());((Var)(object)RT.var("nornerio.gd.core", "finish-order->pos")).setMeta((IPersistentMap)(object)(APersistentMap)(object)RT.mapUniqueKeys(
/* :arglists */ Keyword.intern((string) null, "arglists"), PersistentList.create(new object[] {(object)RT.vector((object)Symbol.intern((string) null, "finish-orders"), (object)Symbol.intern((string) null, "finish-order"))}), 
/* :doc */ Keyword.intern((string) null, "doc"), "从游次获取座位号", 
/* :source-span */ Keyword.intern((string) null, "source-span"), (APersistentMap)(object)RT.mapUniqueKeys(
/* :start-line */ Keyword.intern((string) null, "start-line"), (object)(Object)
117, 
/* :start-column */ Keyword.intern((string) null, "start-column"), (object)(Object)
2, 
/* :end-line */ Keyword.intern((string) null, "end-line"), (object)(Object)
121, 
/* :end-column */ Keyword.intern((string) null, "end-column"), (object)(Object)
27), 
/* :column */ Keyword.intern((string) null, "column"), (object)(Object)
2, 
/* :line */ Keyword.intern((string) null, "line"), (object)(Object)
117, 
/* :file */ Keyword.intern((string) null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc"));
}
}
}
public class FirstFinishPosFn : clojure.lang.AFunction {
#region <Var-Declarations>
internal static Var FirstFinishPosVar;
#endregion
#region <Constructors>
static FirstFinishPosFn(){
FirstFinishPosVar = RT.var("nornerio.gd.core", "finish-order->pos");
}
public FirstFinishPosFn() {
}
#endregion
#region <Methods>
public override Object invoke(Object finishOrders) {
// The var's root is read on every call rather than captured, so whatever finish-order->pos holds
// at call time is used; an unbound var makes the call fail.
return ((IFn)FirstFinishPosVar.getRawRoot()).invoke(finishOrders,0L);
}
public override bool HasArity(int c) {
if (c != 1) {
return false;
}
return true;
}
#endregion
}
