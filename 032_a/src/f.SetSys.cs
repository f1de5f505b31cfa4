public partial class SourceLocationKeys {
/// <summary>
/// (defn set-sys! [system] (def ^:dynamic sys system)): system becomes the one the one-argument
/// send uses.
/// </summary>
public clojure.lang.Var invokeTyped(object system) {
    clojure.lang.Var sys = clojure.lang.RT.var("nornerio.prop", "sys");
    sys.setMeta(clojure.lang.RT.mapUniqueKeys(DynamicKeyword, true));
    sys.bindRoot(system);
    return sys;
}
}
