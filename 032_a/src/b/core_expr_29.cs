/*
 * Switches to the nornerio.prop namespace and runs RequireLibs there. It then records
 * nornerio.prop as loaded inside a transaction, which the commute in RegisterLoadedLibs requires.
 */
using System;

namespace b {
public static class core_expr_29 {
public static void Evaluate() {
     ((clojure.lang.IFn)(Object)clojure.lang.RT.var("clojure.core", "in-ns") .getRawRoot()).invoke((Object)clojure.lang.Symbol.intern((string)null, "nornerio.prop"));((clojure.lang.IFn)(Object)(new RequireLibs())).invoke();{
     if (!clojure.lang.Symbol.intern((string)null, "nornerio.prop").Equals(
     (Object)clojure.lang.Symbol.intern((string)null, "clojure.core"))){
     clojure.lang.LockingTransaction.runInTransaction((clojure.lang.IFn)(new RegisterLoadedLibs()));
}
}
}
};
}
