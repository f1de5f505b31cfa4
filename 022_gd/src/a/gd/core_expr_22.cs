/*
 * Provides the function bound as win-point and two lookup tables between level keywords and their
 * positions. ElementAtByIndex, like ElementAtFn, returns nth of a Collection field set by its
 * creator, and WinPoint's two-argument invoke hands win-camp and finish-orders to invokeTyped.
 * core_expr_24 and core_expr_25 build level->int and int->level once from the levels vector, so
 * levels must already be bound when they run.
 */
using System;
using clojure.lang;
using Magic;

public class ElementAtByIndex : clojure.lang.AFunction {
#region <Var-Declarations>
internal static Var NthVar;
/// <summary>
/// Must be assigned before invoke; nth without a default throws on an index outside a vector.
/// </summary>
internal object Collection;
#endregion
#region <Constructors>
static ElementAtByIndex(){
NthVar = RT.var("clojure.core", "nth");
}
public ElementAtByIndex() {
}
#endregion
#region <Methods>
/// <summary>
/// Example: with Collection [1 3 0 2], index 2 returns 0.
/// </summary>
public override Object invoke(Object index) {
return ((IFn)NthVar.getRawRoot()).invoke(Collection,index);
}
public override bool HasArity(int c) {
if (c != 1) {
return false;
}
return true;
}
#endregion
}
public partial class WinPoint : clojure.lang.AFunction , Function<long,Object,Object> {
#region <Var-Declarations>
internal static Var SetVar;
internal static Var MapVar;
internal static Var NthVar;
#endregion
#region <Constructors>
static WinPoint(){
SetVar = RT.var("clojure.core", "set");
MapVar = RT.var("clojure.core", "map");
NthVar = RT.var("clojure.core", "nth");
}
public WinPoint() {
}
#endregion
#region <Methods>
/// <summary>
/// Arguments go to invokeTyped in the order win-camp, finish-orders, the reverse of double-down?,
/// which takes finish-orders first.
/// </summary>
public override Object invoke(Object winCamp, Object finishOrders) {
  return invokeTyped(winCamp,finishOrders);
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
    public static class core_expr_22
{
public static void eval(){
// The doc string in this metadata states the scoring: first plus second place is 3, first plus
// third is 2, and first plus last is 1.
RT.var("nornerio.gd.core", "win-point").bindRoot(new WinPoint());((Var)(object)RT.var("nornerio.gd.core", "win-point")).setMeta((IPersistentMap)(object)(APersistentMap)(object)RT.mapUniqueKeys(
/* :arglists */ Keyword.intern((string) null, "arglists"), PersistentList.create(new object[] {(object)RT.vector((object)Symbol.intern((string) null, "win-camp"), (object)Symbol.intern((string) null, "finish-orders"))}), 
/* :doc */ Keyword.intern((string) null, "doc"), "赢的番数，头游加二游是3番，头游加三游是2番，头游加末游是1番", 
/* :source-span */ Keyword.intern((string) null, "source-span"), (APersistentMap)(object)RT.mapUniqueKeys(
/* :start-line */ Keyword.intern((string) null, "start-line"), (object)(Object)
158, 
/* :start-column */ Keyword.intern((string) null, "start-column"), (object)(Object)
2, 
/* :end-line */ Keyword.intern((string) null, "end-line"), (object)(Object)
164, 
/* :end-column */ Keyword.intern((string) null, "end-column"), (object)(Object)
8), 
/* :column */ Keyword.intern((string) null, "column"), (object)(Object)
2, 
/* :line */ Keyword.intern((string) null, "line"), (object)(Object)
158, 
/* :file */ Keyword.intern((string) null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc"));
}
}
    public static class core_expr_24
{
public static void eval(){
// zipmap pairs each level with its index, so with the 13 levels :2 maps to 0, :t to 8 and :a to
// 12. The map is computed once here, so rebinding levels later leaves it unchanged. A keyword not
// in levels looks up as nil.
RT.var("nornerio.gd.core", "level->int").bindRoot(((IFn)RT.var("clojure.core", "zipmap").getRawRoot()).invoke(RT.var("nornerio.gd.core", "levels").getRawRoot(),((IFn)RT.var("clojure.core", "range").getRawRoot()).invoke(RT.count(RT.var("nornerio.gd.core", "levels").getRawRoot()))));((Var)(object)RT.var("nornerio.gd.core", "level->int")).setMeta((IPersistentMap)(object)(APersistentMap)(object)RT.mapUniqueKeys(
/* :doc */ Keyword.intern((string) null, "doc"), "等级转换成可计算的数值", 
/* :source-span */ Keyword.intern((string) null, "source-span"), (APersistentMap)(object)RT.mapUniqueKeys(
/* :start-line */ Keyword.intern((string) null, "start-line"), (object)(Object)
170, 
/* :start-column */ Keyword.intern((string) null, "start-column"), (object)(Object)
2, 
/* :end-line */ Keyword.intern((string) null, "end-line"), (object)(Object)
172, 
/* :end-column */ Keyword.intern((string) null, "end-column"), (object)(Object)
42), 
/* :column */ Keyword.intern((string) null, "column"), (object)(Object)
2, 
/* :line */ Keyword.intern((string) null, "line"), (object)(Object)
170, 
/* :file */ Keyword.intern((string) null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc"));
}
}
    public static class core_expr_25
{
public static void eval(){
// The inverse of level->int: 0 maps to :2 and 12 to :a, and any integer outside 0 to 12 looks up
// as nil.
RT.var("nornerio.gd.core", "int->level").bindRoot(((IFn)RT.var("clojure.core", "zipmap").getRawRoot()).invoke(((IFn)RT.var("clojure.core", "range").getRawRoot()).invoke(RT.count(RT.var("nornerio.gd.core", "levels").getRawRoot())),RT.var("nornerio.gd.core", "levels").getRawRoot()));((Var)(object)RT.var("nornerio.gd.core", "int->level")).setMeta((IPersistentMap)(object)(APersistentMap)(object)RT.mapUniqueKeys(
/* :doc */ Keyword.intern((string) null, "doc"), "可计算的数值转换成等级", 
/* :source-span */ Keyword.intern((string) null, "source-span"), (APersistentMap)(object)RT.mapUniqueKeys(
/* :start-line */ Keyword.intern((string) null, "start-line"), (object)(Object)
174, 
/* :start-column */ Keyword.intern((string) null, "start-column"), (object)(Object)
2, 
/* :end-line */ Keyword.intern((string) null, "end-line"), (object)(Object)
176, 
/* :end-column */ Keyword.intern((string) null, "end-column"), (object)(Object)
42), 
/* :column */ Keyword.intern((string) null, "column"), (object)(Object)
2, 
/* :line */ Keyword.intern((string) null, "line"), (object)(Object)
174, 
/* :file */ Keyword.intern((string) null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc"));
}
}
}
