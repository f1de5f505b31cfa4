/*
 * Binds inc-levels to IncLevels and can-pass-a? to CanPassA, and defines GameProgress, which reads
 * a camp's level out of a progress map. CanPassA is true only when the level being played is :a,
 * the winning camp is the current camp and win-point is at least 2. GameProgress returns the
 * default level when a camp has no entry.
 */
using System;
using clojure.lang;
using Magic;

namespace a.gd
{
    public static class core_expr_26
{
public static void eval(){
RT.var("nornerio.gd.core", "inc-levels").bindRoot(new IncLevels());((Var)(object)RT.var("nornerio.gd.core", "inc-levels")).setMeta((IPersistentMap)(object)(APersistentMap)(object)RT.mapUniqueKeys(
/* :arglists */ Keyword.intern((string) null, "arglists"), PersistentList.create(new object[] {(object)RT.vector((object)Symbol.intern((string) null, "curr-level"), (object)Symbol.intern((string) null, "inc-cnt"))}), 
/* :doc */ Keyword.intern((string) null, "doc"), "增加指定数量之后的等级，A封顶", 
/* :source-span */ Keyword.intern((string) null, "source-span"), (APersistentMap)(object)RT.mapUniqueKeys(
/* :start-line */ Keyword.intern((string) null, "start-line"), (object)(Object)
178, 
/* :start-column */ Keyword.intern((string) null, "start-column"), (object)(Object)
2, 
/* :end-line */ Keyword.intern((string) null, "end-line"), (object)(Object)
185, 
/* :end-column */ Keyword.intern((string) null, "end-column"), (object)(Object)
61), 
/* :column */ Keyword.intern((string) null, "column"), (object)(Object)
2, 
/* :line */ Keyword.intern((string) null, "line"), (object)(Object)
178, 
/* :file */ Keyword.intern((string) null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc"));
}
}
    public static class core_expr_27
{
public static void eval(){
RT.var("nornerio.gd.core", "can-pass-a?").bindRoot(new CanPassA());((Var)(object)RT.var("nornerio.gd.core", "can-pass-a?")).setMeta((IPersistentMap)(object)(APersistentMap)(object)RT.mapUniqueKeys(
/* :arglists */ Keyword.intern((string) null, "arglists"), PersistentList.create(new object[] {(object)RT.vector((object)Symbol.intern((string) null, "curr-camp"), (object)Symbol.intern((string) null, "level-card-num"), (object)Symbol.intern((string) null, "curr-win-camp"), (object)Symbol.intern((string) null, "win-point"))}), 
/* :doc */ Keyword.intern((string) null, "doc"), "是否可以过A，条件是正在打自己一方A的那方赢牌，且这一方没有末游，即得分至少为2分", 
/* :source-span */ Keyword.intern((string) null, "source-span"), (APersistentMap)(object)RT.mapUniqueKeys(
/* :start-line */ Keyword.intern((string) null, "start-line"), (object)(Object)
187, 
/* :start-column */ Keyword.intern((string) null, "start-column"), (object)(Object)
2, 
/* :end-line */ Keyword.intern((string) null, "end-line"), (object)(Object)
192, 
/* :end-column */ Keyword.intern((string) null, "end-column"), (object)(Object)
26), 
/* :column */ Keyword.intern((string) null, "column"), (object)(Object)
2, 
/* :line */ Keyword.intern((string) null, "line"), (object)(Object)
187, 
/* :file */ Keyword.intern((string) null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc"));
}
}
}
public class CanPassA : clojure.lang.AFunction {
#region <Var-Declarations>
internal static Keyword AFlagKey;
internal static Var EqualsVar;
#endregion
#region <Constructors>
static CanPassA(){
AFlagKey = Keyword.intern((string) null, "a");
EqualsVar = RT.var("clojure.core", "=");
}
public CanPassA() {
}
#endregion
#region <Methods>
/// <summary>
/// The tests short-circuit like and: if levelCardNum is not :a, or currWinCamp differs from
/// currCamp, the false from = is returned and winPoint is never read. Example: level :a with the
/// same camp gives true for win-point 3 and false for 1.
/// </summary>
public override Object invoke(Object currCamp, Object levelCardNum, Object currWinCamp, Object winPoint) {
var isALevel = ((IFn)EqualsVar.getRawRoot()).invoke(AFlagKey,levelCardNum);
Object result;
// The Boolean-or-non-null test is Clojure truthiness; = returns a Boolean, so this reduces to
// checking its value.
if (!((isALevel is  Boolean)?(Boolean)isALevel: isALevel != null)) {
result = isALevel;
} else {
var sameCamp = ((IFn)EqualsVar.getRawRoot()).invoke(currWinCamp,currCamp);
if (((sameCamp is  Boolean)?(Boolean)sameCamp: sameCamp != null)) {
result = Numbers.gte(winPoint,2L)? Constants.True: Constants.False;
} else {
result = sameCamp;
}
}
return result;
}
public override bool HasArity(int c) {
if (c != 4) {
return false;
}
return true;
}
#endregion
}
public class GameProgress : clojure.lang.AFunction {
#region <Var-Declarations>
internal static Keyword CampsLevelKey;
internal static Var GetInVar;
/// <summary>
/// progress and DefaultLevel are assigned by whoever creates the instance, before it is invoked.
/// They hold the progress map and the fallback level used on every call.
/// </summary>
internal object progress;
internal object DefaultLevel;
#endregion
#region <Constructors>
static GameProgress(){
CampsLevelKey = Keyword.intern((string) null, "camps-level");
GetInVar = RT.var("clojure.core", "get-in");
}
public GameProgress() {
}
#endregion
#region <Methods>
public override Object invoke(Object camp) {
// get-in returns DefaultLevel only when the [:camps-level camp] path is absent, and a null
// progress also yields DefaultLevel. A camp that is present with a nil level returns nil.
return ((IFn)GetInVar.getRawRoot()).invoke(progress,RT.vector((object)CampsLevelKey, (object)camp),DefaultLevel);
}
public override bool HasArity(int c) {
if (c != 1) {
return false;
}
return true;
}
#endregion
}
