/*
 * Loads nornerio.sync-game.utils. It switches into the namespace, runs a loader that is given no
 * Requires, records the namespace as loaded, and then binds datafy to a new
 * MetaGameDatafyFunction.
 */
using clojure.lang;

/// <summary>
/// Namespace nornerio.sync-game.utils: datafy, the same fn as norsavel.meta-game.utils/datafy.
/// </summary>
public static class SyncGameUtilsInitializer
{
    /// <summary>
    /// The header runs first, so the namespace is current and recorded before its one definition.
    /// </summary>
    public static void Initialize()
    {
        a.sync_game.utils_expr_0.eval();
        a.sync_game.utils_expr_1.eval();
    }
}

namespace a.sync_game
{
    public static class utils_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.sync-game.utils"));
            ((IFn)new GdNamespaceLoader()).invoke();
            LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = Symbol.intern(null, "nornerio.sync-game.utils") });
        }
    }

    public static class utils_expr_1
    {
        public static void eval()
        {
            // datafy takes one argument, x, as its :arglists says.
            Var v = RT.var("nornerio.sync-game.utils", "datafy");
            v.bindRoot(new MetaGameDatafyFunction());
            v.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "x")) })));
        }
    }
}
