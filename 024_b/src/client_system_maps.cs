using clojure.lang;

/// <summary>
/// The client namespaces whose system maps carry nothing that the program's code reads beyond the
/// resource index: nornerio.indexer keeps the index the app dispatches; the render, perform,
/// legacy-game and dynamic-ui maps are empty.
/// </summary>
public static class ClientSystemMapsBootstrap
{
    public static void Indexer() => a.client_system_maps_expr.Define("nornerio.indexer",
        RT.mapUniqueKeys(Keyword.intern(null, "event-fns"), RT.mapUniqueKeys(Keyword.intern("event-id", "inner-index->db"), new InnerIndexToDb())));

    public static void EntityRender() => a.client_system_maps_expr.Define("nornerio.client.entity-render", PersistentArrayMap.EMPTY);

    public static void RenderRoot() => a.client_system_maps_expr.Define("nornerio.integrated-client.render-root", PersistentArrayMap.EMPTY);

    public static void GamePerform() => a.client_system_maps_expr.Define("nornerio.integrated-client.game-perform", PersistentArrayMap.EMPTY);

    public static void LegacyGame() => a.client_system_maps_expr.Define("nornerio.integrated-client.legacy-game", PersistentArrayMap.EMPTY);

    public static void DynamicUi() => a.client_system_maps_expr.Define("nornerio.dynamic-ui", PersistentArrayMap.EMPTY);
}

/// <summary>
/// (fn [_ {:keys [inner-index]}] {:db-tx [[:db/assoc :inner-index inner-index]]})
/// </summary>
public class InnerIndexToDb : AFunction
{
    internal static Keyword InnerIndexKey = Keyword.intern(null, "inner-index");

    public override object invoke(object ctx, object @event) =>
        RT.mapUniqueKeys(Keyword.intern(null, "db-tx"), RT.vector(RT.vector(Keyword.intern("db", "assoc"), InnerIndexKey, RT.get(@event, InnerIndexKey))));

    public override bool HasArity(int arity) => arity == 2;
}

namespace a
{
    public static class client_system_maps_expr
    {
        /// <summary>(ns ns) (def system-map systemMap)</summary>
        public static void Define(string ns, object systemMap) => Define(ns, "system-map", systemMap);

        /// <summary>(ns ns) (def name value)</summary>
        public static void Define(string ns, string name, object value)
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, ns));
            ((IFn)new GdNamespaceLoader()).invoke();
            LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = Symbol.intern(null, ns) });
            RT.var(ns, name).bindRoot(value);
        }
    }
}
