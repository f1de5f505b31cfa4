/*
 * Binds last-finish-pos to a LastFinishPosFn and defines ElementAtFn, a one-argument function
 * whose Collection field must be set by its creator before use. Each call returns nth of that
 * collection at the given index.
 */
using System;
using clojure.lang;

namespace a.gd
{
    public static class core_expr_18
{
public static void eval(){
RT.var("nornerio.gd.core", "last-finish-pos").bindRoot(new LastFinishPosFn());((Var)(object)RT.var("nornerio.gd.core", "last-finish-pos")).setMeta((IPersistentMap)(object)(APersistentMap)(object)RT.mapUniqueKeys(
/* :arglists */ Keyword.intern((string) null, "arglists"), PersistentList.create(new object[] {(object)RT.vector((object)Symbol.intern((string) null, "finish-orders"))}), 
/* :doc */ Keyword.intern((string) null, "doc"), "末游位置", 
/* :source-span */ Keyword.intern((string) null, "source-span"), (APersistentMap)(object)RT.mapUniqueKeys(
/* :start-line */ Keyword.intern((string) null, "start-line"), (object)(Object)
128, 
/* :start-column */ Keyword.intern((string) null, "start-column"), (object)(Object)
2, 
/* :end-line */ Keyword.intern((string) null, "end-line"), (object)(Object)
131, 
/* :end-column */ Keyword.intern((string) null, "end-column"), (object)(Object)
39), 
/* :column */ Keyword.intern((string) null, "column"), (object)(Object)
2, 
/* :line */ Keyword.intern((string) null, "line"), (object)(Object)
128, 
/* :file */ Keyword.intern((string) null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc"));
}
}
}
public class ElementAtFn : clojure.lang.AFunction {
#region <Var-Declarations>
internal static Var NthVar;
/// <summary>
/// Set from outside after construction, as DoubleDownCheck does; left null, nth on it returns nil.
/// </summary>
internal object Collection;
#endregion
#region <Constructors>
static ElementAtFn(){
NthVar = RT.var("clojure.core", "nth");
}
public ElementAtFn() {
}
#endregion
#region <Methods>
public override Object invoke(Object index) {
// nth with no default throws when the index is past the end of a vector, so every index passed in
// must lie within Collection.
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
