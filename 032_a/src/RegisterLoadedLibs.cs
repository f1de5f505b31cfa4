using System;

public class RegisterLoadedLibs : clojure.lang.AFunction {
internal static clojure.lang.Var ConjVar;
internal static clojure.lang.Var CommuteVar;
internal static clojure.lang.Var DerefVar;
static RegisterLoadedLibs(){
 ConjVar = clojure.lang.RT.var("clojure.core", "conj");
 CommuteVar = clojure.lang.RT.var("clojure.core", "commute");
 DerefVar = clojure.lang.RT.var("clojure.core", "deref");
}
public RegisterLoadedLibs() {
}

public override object invoke() {
    // commute needs a running transaction, so this zero-argument function is run through
    // LockingTransaction.runInTransaction. Conj onto the ref's set leaves the set unchanged when
    // the symbol is already present.
    return ((clojure.lang.IFn)(Object)CommuteVar.getRawRoot()).invoke((Object)((clojure.lang.IFn)(Object)DerefVar.getRawRoot()).invoke((Object)clojure.lang.RT.var("clojure.core",
        "*loaded-libs*")), (Object)ConjVar.getRawRoot(), (Object)clojure.lang.Symbol.intern((string)null, "nornerio.prop"));
}
public override bool HasArity(int arity) {
    if (arity != 0) {
    return false;
    }
return true;
}}
