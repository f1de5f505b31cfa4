// SCRATCH (not committed): placeholder namespaces until issues 11/12.
public static class ScratchPlaceholders
{
    public static void Register()
    {
        foreach (var ns in new[] { "nornerio.card-game", "nornerio.data-sync" })
        { var n = ns; clojure.lang.RT.NamespaceInitializers[n] = () => a.client_system_maps_expr.Define(n, clojure.lang.PersistentArrayMap.EMPTY); }
        foreach (var ns in new[] { "nornerio.data-sync.sync-source.game-sse", "nornerio.data-sync.sync-source.report", "nornerio.data-sync.sync-source.game-server" })
        { var n = ns; clojure.lang.RT.NamespaceInitializers[n] = () => { a.client_system_maps_expr.Define(n, null); clojure.lang.RT.var(n, "sync-source").bindRoot(clojure.lang.PersistentArrayMap.EMPTY); }; }
        foreach (var ns in new[] { "nornerio.data-sync.sync-source.game-server-list", "nornerio.data-sync.sync-source.game" })
        { var n = ns; clojure.lang.RT.NamespaceInitializers[n] = () => { a.client_system_maps_expr.Define(n, null); clojure.lang.RT.var(n, "sync-sources").bindRoot(clojure.lang.PersistentVector.EMPTY); }; }
        clojure.lang.RT.NamespaceInitializers["nornerio.integrated-client.design"] = () => { a.client_system_maps_expr.Define("nornerio.integrated-client.design", null); clojure.lang.RT.var("nornerio.integrated-client.design", "system-maps").bindRoot(clojure.lang.PersistentVector.EMPTY); };
    }
}
