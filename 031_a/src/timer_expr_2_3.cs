using clojure.lang;

/// <summary>
/// The :timers entry of the timer system map: (fnk [db-kv] (db-kv :timers)).
/// </summary>
public class TimersFromDbFn : AFunction
{
    internal static Keyword DbKvKey = Keyword.intern(null, "db-kv");
    internal static Keyword TimersKey = Keyword.intern(null, "timers");

    public override object invoke(object deps, object args) => ((IFn)RT.get(deps, DbKvKey)).invoke(TimersKey);

    public override bool HasArity(int arity) => arity == 2;
}

namespace a.perform
{
    /// <summary>
    /// (defn stop-timer [{:keys [timers]} {:keys [timer-id]}] ...): removes the timer of that id
    /// from every time type that holds it.
    /// </summary>
    public static class timer_expr_2
    {
        public static void eval()
        {
            Var v = RT.var("nornerio.perform.timer", "stop-timer");
            v.bindRoot(new MergeTimerEvents());
            v.setMeta(RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(RT.mapUniqueKeys(Keyword.intern(null, "keys"), RT.vector(Symbol.intern(null, "timers"))), RT.mapUniqueKeys(Keyword.intern(null, "keys"), RT.vector(Symbol.intern(null, "timer-id")))) })));
        }
    }

    /// <summary>
    /// (def system-map (fun-map {:timers (fnk [db-kv] (db-kv :timers))})): the timers that
    /// trigger-timer and stop-timer read from the context.
    /// </summary>
    public static class timer_expr_3
    {
        public static void eval()
        {
            IFn wrapper(string name) => (IFn)RT.var("robertluo.fun-map.wrapper", name).getRawRoot();
            RT.var("nornerio.perform.timer", "system-map").bindRoot(((IFn)RT.var("robertluo.fun-map", "fun-map").getRawRoot()).invoke(RT.mapUniqueKeys(
                Keyword.intern(null, "timers"), wrapper("cache-wrapper").invoke(wrapper("trace-wrapper").invoke(wrapper("fun-wrapper").invoke(new TimersFromDbFn()), null), new DbKvVectorFn()))));
        }
    }
}
