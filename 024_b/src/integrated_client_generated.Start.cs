using System;
using clojure.lang;

public partial class SystemRegistry
{
    /// <summary>
    /// (defn start! [& app-system-maps]): builds the client system from every part's system map and
    /// sync sources, then the app's own maps (its :effect-fns and context entries), and makes it the
    /// default system, which it returns.
    /// </summary>
    public Object invokeTyped(ISeq appSystemMaps)
    {
        object root(Var v) => v.getRawRoot();
        object parts = RT.vector(root(DbContextSystemMapVar), root(HyperlinkSystemMapVar), root(PerformSystemMapVar),
            root(CardGameSystemMapVar), root(DataSyncSystemMapVar), root(BasicSseSystemMapVar), root(GameSseSyncSourceVar),
            root(ReportSyncSourceVar), root(GameServerSyncSourceVar), root(EntityRenderSystemMapVar), root(RenderRootSystemMapVar),
            root(GamePerformSystemMapVar), root(LegacyGameSystemMapVar), root(DynamicUiSystemMapVar), root(IndexerSystemMapVar),
            RT.mapUniqueKeys(EventFnsKey, RT.mapUniqueKeys(LegacyGameActionId, ((IFn)ConstantlyVar.getRawRoot()).invoke(null))));
        object maps = ((IFn)ConcatVar.getRawRoot()).invoke(parts, root(DesignSystemMapsVar), root(GameServerListSyncSourcesVar),
            root(GameSyncSourcesVar), appSystemMaps);
        return ((IFn)SetDefaultSystemVar.getRawRoot()).invoke(((IFn)ApplyVar.getRawRoot()).invoke(MkSystemVar.getRawRoot(), maps));
    }
}

namespace a
{
    public static class integrated_client_expr_32
    {
        public static void eval()
        {
            Var v = RT.var("nornerio.integrated-client", "start!");
            v.bindRoot(new SystemRegistry());
            v.setMeta(RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "&"), Symbol.intern(null, "app-system-maps")) })));
        }
    }

    /// <summary>The namespace's closing (comment ...) form, which evaluates to nil.</summary>
    public static class integrated_client_expr_33
    {
        public static void eval()
        {
        }
    }
}
