/// <summary>
/// Sets up the current namespace the way an ns form would. It refers the clojure.core vars except
/// send, then loads clojure.spec.alpha and five nornerio.prop libraries under short aliases. Both
/// steps act on whatever namespace is current, so in-ns must already have switched to
/// nornerio.prop.
/// </summary>
public class RequireLibs : clojure.lang.AFunction {
internal static clojure.lang.Keyword ExcludeKeyword;
internal static clojure.lang.Var RequireVar;
internal static clojure.lang.Var ReferVar;
static RequireLibs(){
 ExcludeKeyword = clojure.lang.Keyword.intern((string)null, "exclude");
 RequireVar = clojure.lang.RT.var("clojure.core", "require");
 ReferVar = clojure.lang.RT.var("clojure.core", "refer");
}
public RequireLibs() {
}

/// <summary>
/// (ns nornerio.prop (:refer-clojure :exclude [send]) (:require ...)): this namespace's send takes
/// the place of clojure.core's.
/// </summary>
public override object invoke() {
    ((clojure.lang.IFn)ReferVar.getRawRoot()).invoke(clojure.lang.Symbol.intern(null, "clojure.core"), ExcludeKeyword, clojure.lang.RT.vector(clojure.lang.Symbol.intern(null, "send")));
    // applyTo spreads the seq, so this is (require [clojure.spec.alpha :as s] [nornerio.prop.core
    // :as core] ...) with one vector per lib. Each alias, such as db for nornerio.prop.db, is set
    // in the current namespace, and whatever require returns is passed back.
    return ((clojure.lang.IFn)RequireVar.getRawRoot()).applyTo(clojure.lang.RT.seq(new object[] {
        clojure.lang.RT.vector(clojure.lang.Symbol.intern(null, "clojure.spec.alpha"), clojure.lang.Keyword.intern(null, "as"), clojure.lang.Symbol.intern(null, "s")),
        clojure.lang.RT.vector(clojure.lang.Symbol.intern(null, "nornerio.prop.core"), clojure.lang.Keyword.intern(null, "as"), clojure.lang.Symbol.intern(null, "core")),
        clojure.lang.RT.vector(clojure.lang.Symbol.intern(null, "nornerio.prop.db"), clojure.lang.Keyword.intern(null, "as"), clojure.lang.Symbol.intern(null, "db")),
        clojure.lang.RT.vector(clojure.lang.Symbol.intern(null, "nornerio.prop.model"), clojure.lang.Keyword.intern(null, "as"), clojure.lang.Symbol.intern(null, "model")),
        clojure.lang.RT.vector(clojure.lang.Symbol.intern(null, "nornerio.prop.effect.impl"), clojure.lang.Keyword.intern(null, "as"), clojure.lang.Symbol.intern(null, "impl")),
        clojure.lang.RT.vector(clojure.lang.Symbol.intern(null, "nornerio.prop.operations"), clojure.lang.Keyword.intern(null, "as"), clojure.lang.Symbol.intern(null, "ops")) }));
}

public override bool HasArity(int arity) {
    if (arity != 0) {
    return false;
    }
return true;
}}
