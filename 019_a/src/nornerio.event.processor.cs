using System;
using clojure.lang;

/// <summary>
/// nornerio.event.processor: the config spec of each app type. An :aggregate app folds the
/// records of its :input-topics into its state with (aggregator state record context).
/// </summary>
public static class EventProcessorBootstrap
{
    public static void Initialize()
    {
        a.event_processor_expr_0.eval();
        a.event_processor_expr_1.eval();
    }
}

/// <summary>
/// The spec of an :aggregate config: a map with an :app-id, a collection of :input-topics and an
/// :aggregator.
/// </summary>
public class AggregateConfigSpec : AFunction
{
    internal static Keyword InputTopicsKeyword = Keyword.intern(null, "input-topics");

    public override object invoke(object config)
    {
        return config is IPersistentMap && RT.get(config, Keyword.intern(null, "app-id")) != null
            && RT.get(config, InputTopicsKeyword) is IPersistentCollection && RT.get(config, MkRecordHandlerFn.AggregatorKeyword) != null;
    }

    public override bool HasArity(int arity) => arity == 1;
}

namespace a
{
    public static class event_processor_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.event.processor"));
            ((IFn)new GdNamespaceLoader()).invoke();
            LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = Symbol.intern(null, "nornerio.event.processor") });
        }
    }

    /// <summary>(def spec {:aggregate aggregate-config?}): app type -> config spec.</summary>
    public static class event_processor_expr_1
    {
        public static void eval() =>
            RT.var("nornerio.event.processor", "spec").bindRoot(RT.mapUniqueKeys(Keyword.intern(null, "aggregate"), new AggregateConfigSpec()));
    }
}
