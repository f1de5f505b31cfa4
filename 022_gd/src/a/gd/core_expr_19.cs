/*
 * DoubleDownCheck tests whether the members of a camp hold the entries 0 and 1 in finish-orders.
 * It builds an ElementAtFn bound to finish-orders, maps it over win-camp to look up each member's
 * entry, and compares the resulting set with #{0 1}. core_expr_19 binds double-down? to it with
 * two-argument metadata.
 */
using System;

using clojure.lang;
using Magic;

public class DoubleDownCheck : clojure.lang.AFunction {
#region <Var-Declarations>
internal static Var SetVar;
internal static Var EqualsVar;
internal static Var MapVar;
internal static Var NthVar;
#endregion
#region <Constructors>
static DoubleDownCheck(){
SetVar = RT.var("clojure.core", "set");
EqualsVar = RT.var("clojure.core", "=");
MapVar = RT.var("clojure.core", "map");
NthVar = RT.var("clojure.core", "nth");
}
public DoubleDownCheck() {
}
#endregion
#region <Methods>
/// <summary>
/// Example: finish-orders [1 3 0 2] and win-camp [0 2] give entries 1 and 0, the set #{0 1}, so the
/// result is true; win-camp [1 3] gives #{3 2} and false. An empty win-camp gives an empty set and
/// false, and members with equal entries collapse into a one-element set, also false.
/// </summary>
public override Object invoke(Object finishOrders, Object winCamp) {
// The winners' places as a set: places 0 and 1 mean the winners finished first and second.
ElementAtFn placeOf = new ElementAtFn();
// A fresh ElementAtFn is made per call, so each call's finish-orders lives in its own instance.
placeOf.Collection = finishOrders;
return ((IFn)EqualsVar.getRawRoot()).invoke(PersistentHashSet.create(0L, 1L), ((IFn)SetVar.getRawRoot()).invoke(((IFn)MapVar.getRawRoot()).invoke(placeOf, winCamp)));
}
public override bool HasArity(int c) {
if (c != 2) {
return false;
}
return true;
}
#endregion
}
namespace a.gd
{
    public static class core_expr_19
{
public static void eval(){
RT.var("nornerio.gd.core", "double-down?").bindRoot(new DoubleDownCheck());((Var)(object)RT.var("nornerio.gd.core", "double-down?")).setMeta((IPersistentMap)(object)(APersistentMap)(object)RT.mapUniqueKeys(
/* :arglists */ Keyword.intern((string) null, "arglists"), PersistentList.create(new object[] {(object)RT.vector((object)Symbol.intern((string) null, "finish-orders"), (object)Symbol.intern((string) null, "win-camp"))}), 
/* :doc */ Keyword.intern((string) null, "doc"), "是否双下", 
/* :source-span */ Keyword.intern((string) null, "source-span"), (APersistentMap)(object)RT.mapUniqueKeys(
/* :start-line */ Keyword.intern((string) null, "start-line"), (object)(Object)
133, 
/* :start-column */ Keyword.intern((string) null, "start-column"), (object)(Object)
2, 
/* :end-line */ Keyword.intern((string) null, "end-line"), (object)(Object)
138, 
/* :end-column */ Keyword.intern((string) null, "end-column"), (object)(Object)
20), 
/* :column */ Keyword.intern((string) null, "column"), (object)(Object)
2, 
/* :line */ Keyword.intern((string) null, "line"), (object)(Object)
133, 
/* :file */ Keyword.intern((string) null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc"));
}
}
}
