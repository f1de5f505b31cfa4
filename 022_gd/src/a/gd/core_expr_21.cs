/*
 * Answers whether any card in a collection has :num equal to :x. RankIsX tests one card, and
 * IncludesUnknownCard runs it through some and turns the result into a strict boolean.
 * core_expr_21 binds include-unknown-card? to IncludesUnknownCard with one-argument metadata.
 */
using System;
using clojure.lang;
using Magic;

public class RankIsX : clojure.lang.AFunction {
#region <Var-Declarations>
internal static Keyword NumKey;
internal static Keyword XKey;
internal static Var EqualsVar;
#endregion
#region <Constructors>
static RankIsX(){
NumKey = Keyword.intern((string) null, "num");
XKey = Keyword.intern((string) null, "x");
EqualsVar = RT.var("clojure.core", "=");
}
public RankIsX() {
}
#endregion
#region <Methods>
public override Object invoke(Object card) {
// The keyword is invoked on the card, so a map without :num, a nil card or a non-map card yields
// nil. That is not equal to :x and counts as false.
return ((IFn)EqualsVar.getRawRoot()).invoke(XKey,((IFn)NumKey).invoke(card));
}
public override bool HasArity(int c) {
if (c != 1) {
return false;
}
return true;
}
#endregion
}
public class IncludesUnknownCard : clojure.lang.AFunction , Function<bool,Object> {
#region <Var-Declarations>
internal static Keyword NumKey;
internal static Keyword XKey;
internal static Var EqualsVar;
internal static Var SomeVar;
#endregion
#region <Constructors>
static IncludesUnknownCard(){
NumKey = Keyword.intern((string) null, "num");
XKey = Keyword.intern((string) null, "x");
EqualsVar = RT.var("clojure.core", "=");
SomeVar = RT.var("clojure.core", "some");
}
public IncludesUnknownCard() {
}
#endregion
#region <Methods>
public bool invokeTyped(Object cards) {
// some stops at the first card that matches and returns the predicate's true. With no match, an
// empty collection or nil it returns nil, which booleanCast turns into false. A new RankIsX is
// made on every call.
return RT.booleanCast(((IFn)SomeVar.getRawRoot()).invoke(new RankIsX(),cards));
}
public override Object invoke(Object cards) {
// Boxes to the shared Constants.True and Constants.False, so the boxed result is always one of
// those two values.
return invokeTyped(cards)? Constants.True: Constants.False;
}
public override bool HasArity(int c) {
if (c != 1) {
return false;
}
return true;
}
#endregion
}
namespace a.gd
{
    public static class core_expr_21
{
public static void eval(){
RT.var("nornerio.gd.core", "include-unknown-card?").bindRoot(new IncludesUnknownCard());((Var)(object)RT.var("nornerio.gd.core", "include-unknown-card?")).setMeta((IPersistentMap)(object)(APersistentMap)(object)RT.mapUniqueKeys(
/* :arglists */ Keyword.intern((string) null, "arglists"), PersistentList.create(new object[] {(object)RT.vector((object)Symbol.intern((string) null, "cards"))}), 
/* :doc */ Keyword.intern((string) null, "doc"), "一组牌是否包含隐藏牌", 
/* :source-span */ Keyword.intern((string) null, "source-span"), (APersistentMap)(object)RT.mapUniqueKeys(
/* :start-line */ Keyword.intern((string) null, "start-line"), (object)(Object)
152, 
/* :start-column */ Keyword.intern((string) null, "start-column"), (object)(Object)
2, 
/* :end-line */ Keyword.intern((string) null, "end-line"), (object)(Object)
156, 
/* :end-column */ Keyword.intern((string) null, "end-column"), (object)(Object)
36), 
/* :column */ Keyword.intern((string) null, "column"), (object)(Object)
2, 
/* :line */ Keyword.intern((string) null, "line"), (object)(Object)
152, 
/* :file */ Keyword.intern((string) null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc"));
}
}
}
