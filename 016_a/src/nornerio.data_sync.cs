using clojure.lang;

/// <summary>
/// nornerio.data-sync: the system map that runs the :data-sync effect. Each sync effect
/// {:op-id ..} is sent by the sync source that serves its op (the context entry
/// :sync-source/<op name>), and its outcome comes back as the event of its op id, carrying
/// :sync-result, :sync-data and :from-effect.
/// </summary>
public static class DataSyncBootstrap
{
    public static void Initialize()
    {
        a.data_sync_expr_1.eval();
        a.data_sync_expr_2.eval();
        a.data_sync_expr_3.eval();
    }
}

/// <summary>
/// :f-sync-source, (fnk [context] (fn [{:keys [op-id]}] (get context (keyword "sync-source" (name op-id))))).
/// </summary>
public class SyncSourceOfOp : AFunction
{
    internal static Keyword OpIdKey = Keyword.intern(null, "op-id");

    public override object invoke(object context, object k) =>
        new clojure.core.Fn { F1 = effect => RT.get(context, Keyword.intern("sync-source", ((Keyword)RT.get(effect, OpIdKey)).Name)) };

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// (defn on-data-sync-resp [{:keys [f-token]} {:keys [from-user from-effect] :as resp}]): the
/// outcome becomes the event of its op id, unless another user has signed in since it was asked.
/// </summary>
public class DataSyncRespToOpEvent : AFunction
{
    internal static Keyword FTokenKey = Keyword.intern(null, "f-token");
    internal static Keyword UsernameKey = Keyword.intern(null, "username");
    internal static Keyword FromUserKey = Keyword.intern(null, "from-user");
    internal static Keyword FromEffectKey = Keyword.intern(null, "from-effect");
    internal static Keyword EventIdKey = Keyword.intern(null, "event-id");

    public override object invoke(object ctx, object resp)
    {
        if (!Util.equiv(RT.get(resp, FromUserKey), ((IFn)RT.get(ctx, FTokenKey)).invoke(UsernameKey)))
            return null;
        object e = RT.assoc(RT.dissoc(resp, FromUserKey), EventIdKey, RT.get(RT.get(resp, FromEffectKey), SyncSourceOfOp.OpIdKey));
        return RT.mapUniqueKeys(Keyword.intern(null, "events"), RT.vector(e));
    }

    public override bool HasArity(int arity) => arity == 2;
}

namespace a
{
    public static class data_sync_expr_1
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.data-sync"));
            ((IFn)new GdNamespaceLoader
            {
                Requires = new object[]
                {
                    RT.vector(Symbol.intern(null, "nornerio.data-sync.effect"), Keyword.intern(null, "as"), Symbol.intern(null, "effect")),
                    RT.vector(Symbol.intern(null, "robertluo.fun-map"), Keyword.intern(null, "refer"), RT.vector(Symbol.intern(null, "fun-map"), Symbol.intern(null, "fw"))),
                },
            }).invoke();
            LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = Symbol.intern(null, "nornerio.data-sync") });
        }
    }

    public static class data_sync_expr_2
    {
        public static void eval() => RT.var("nornerio.data-sync", "on-data-sync-resp").bindRoot(new DataSyncRespToOpEvent());
    }

    public static class data_sync_expr_3
    {
        public static void eval() =>
            RT.var("nornerio.data-sync", "system-map").bindRoot(((IFn)RT.var("robertluo.fun-map", "fun-map").getRawRoot()).invoke(RT.mapUniqueKeys(
                Keyword.intern(null, "f-sync-source"), ((IFn)RT.var("robertluo.fun-map.wrapper", "fun-wrapper").getRawRoot()).invoke(new SyncSourceOfOp()),
                Keyword.intern(null, "effect-fns"), RT.mapUniqueKeys(Keyword.intern(null, "data-sync"), RT.var("nornerio.data-sync.effect", "sync-effects->db-tx").getRawRoot()),
                Keyword.intern(null, "event-fns"), RT.mapUniqueKeys(Keyword.intern("raw-op-id", "data-sync-resp"), RT.var("nornerio.data-sync", "on-data-sync-resp").getRawRoot()))));
    }
}
