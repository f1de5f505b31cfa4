// SCRATCH (not committed): placeholder namespaces until issues 11/12.
public static class ScratchPlaceholders
{
    public static void Register()
    {
        clojure.lang.RT.NamespaceInitializers["nornerio.integrated-client.design"] = () => { a.client_system_maps_expr.Define("nornerio.integrated-client.design", null); clojure.lang.RT.var("nornerio.integrated-client.design", "system-maps").bindRoot(clojure.lang.PersistentVector.EMPTY); };
    }
}
