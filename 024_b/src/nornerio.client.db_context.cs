using clojure.lang;

/// <summary>
/// nornerio.client.db-context: the context entries over the system's db that handlers read:
/// :db-kv (a lookup into the db by a path of keys), the clocks of the last frame and the signed-in
/// user's token; the frame event keeps the clocks in the db, the sign-in event the token.
/// </summary>
public static class DbContextBootstrap
{
    public static void Initialize()
    {
        a.db_context_expr_0.eval();
        a.db_context_expr_1.eval();
    }
}

/// <summary>
/// (fnk [db] (fn [& ks] (get-in db ks))): (db-kv :perform), (db-kv :user-session :home-entrance).
/// </summary>
public class DbKvOfDb : AFunction
{
    internal static Keyword DbKey = Keyword.intern(null, "db");

    public override object invoke(object deps, object k)
    {
        object db = RT.get(deps, DbKey);
        return new clojure.core.Fn { V = ks => ((IFn)RT.var("clojure.core", "get-in").getRawRoot()).invoke(db, RT.vector(ks)) };
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// (fnk [db] (fn [] (get-in db [:time time-type] 0))): the :real-time or :game-time of the last
/// frame, in milliseconds.
/// </summary>
public class FrameTimeOfDb : AFunction
{
    internal static Keyword TimeKey = Keyword.intern(null, "time");
    internal Keyword TimeType;

    public override object invoke(object deps, object k)
    {
        object db = RT.get(deps, DbKvOfDb.DbKey);
        return new clojure.core.Fn { F0 = () => RT.get(RT.get(db, TimeKey), TimeType, 0L) };
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// (fnk [db] (fn [k] (get-in db [:token k]))): (f-token :username), (f-token :oauth).
/// </summary>
public class TokenOfDb : AFunction
{
    internal static Keyword TokenKey = Keyword.intern(null, "token");

    public override object invoke(object deps, object k)
    {
        object db = RT.get(deps, DbKvOfDb.DbKey);
        return new clojure.core.Fn { F1 = key => RT.get(RT.get(db, TokenKey), key) };
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// (fn [_ {:keys [real-time game-time]}] {:db-tx [[:db/assoc :time {:real-time real-time :game-time game-time}]]})
/// </summary>
public class KeepFrameTime : AFunction
{
    internal static Keyword RealTimeKey = Keyword.intern(null, "real-time");
    internal static Keyword GameTimeKey = Keyword.intern(null, "game-time");

    public override object invoke(object ctx, object @event) =>
        RT.mapUniqueKeys(Keyword.intern(null, "db-tx"), RT.vector(RT.vector(Keyword.intern("db", "assoc"), FrameTimeOfDb.TimeKey,
            RT.mapUniqueKeys(RealTimeKey, RT.get(@event, RealTimeKey), GameTimeKey, RT.get(@event, GameTimeKey)))));

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// (fn [_ e] {:db-tx [[:db/assoc :token (select-keys e [:username :oauth])]]})
/// </summary>
public class KeepToken : AFunction
{
    public override object invoke(object ctx, object @event) =>
        RT.mapUniqueKeys(Keyword.intern(null, "db-tx"), RT.vector(RT.vector(Keyword.intern("db", "assoc"), TokenOfDb.TokenKey,
            ((IFn)RT.var("clojure.core", "select-keys").getRawRoot()).invoke(@event, RT.vector(Keyword.intern(null, "username"), Keyword.intern(null, "oauth"))))));

    public override bool HasArity(int arity) => arity == 2;
}

namespace a
{
    public static class db_context_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.client.db-context"));
            ((IFn)new GdNamespaceLoader { Requires = new object[] { RT.vector(Symbol.intern(null, "robertluo.fun-map"), Keyword.intern(null, "refer"), RT.vector(Symbol.intern(null, "fun-map"), Symbol.intern(null, "fnk"))) } }).invoke();
            LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = Symbol.intern(null, "nornerio.client.db-context") });
        }
    }

    public static class db_context_expr_1
    {
        public static void eval()
        {
            object fw(IFn f) => ((IFn)RT.var("robertluo.fun-map.wrapper", "fun-wrapper").getRawRoot()).invoke(f);
            RT.var("nornerio.client.db-context", "system-map").bindRoot(((IFn)RT.var("robertluo.fun-map", "fun-map").getRawRoot()).invoke(RT.mapUniqueKeys(
                Keyword.intern(null, "db-kv"), fw(new DbKvOfDb()),
                Keyword.intern(null, "f-real-time"), fw(new FrameTimeOfDb { TimeType = KeepFrameTime.RealTimeKey }),
                Keyword.intern(null, "f-game-time"), fw(new FrameTimeOfDb { TimeType = KeepFrameTime.GameTimeKey }),
                Keyword.intern(null, "f-token"), fw(new TokenOfDb()),
                Keyword.intern(null, "event-fns"), RT.mapUniqueKeys(Keyword.intern("event-id", "frame"), new KeepFrameTime(), Keyword.intern("event-id", "sign-in"), new KeepToken()))));
        }
    }
}
