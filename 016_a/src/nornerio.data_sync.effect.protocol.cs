using clojure.lang;

/// <summary>
/// nornerio.data-sync.effect.protocol: execute-sync-req runs a request map, calling f-resp with
/// {:status :body} or f-exp with an ex-info. It dispatches on the request's :network; the app adds
/// the method of each network it serves (its HTTP and SSE delegates).
/// </summary>
public static class SyncProtocolBootstrap
{
    public static void Initialize()
    {
        a.data_sync.effect.protocol_expr_0.eval();
        a.data_sync.effect.protocol_expr_1.eval();
    }
}

/// <summary>(fn [req f-resp f-exp] (:network req))</summary>
public class RequestNetworkDispatch : AFunction
{
    internal static Keyword NetworkKey = Keyword.intern(null, "network");

    public override object invoke(object req, object fResp, object fExp) => RT.get(req, NetworkKey);

    public override bool HasArity(int arity) => arity == 3;
}

namespace a.data_sync.effect
{
    public static class protocol_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.data-sync.effect.protocol"));
            ((IFn)new GdNamespaceLoader()).invoke();
            LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = Symbol.intern(null, "nornerio.data-sync.effect.protocol") });
        }
    }

    public static class protocol_expr_1
    {
        public static void eval()
        {
            Var v = RT.var("nornerio.data-sync.effect.protocol", "execute-sync-req");
            if (!(v.getRawRoot() is MultiFn))
                v.bindRoot(new MultiFn("execute-sync-req", new RequestNetworkDispatch(), Keyword.intern(null, "default"), RT.var("clojure.core", "global-hierarchy")));
        }
    }
}
