using System;
using clojure.lang;

/// <summary>
/// nornerio.event: stream apps run in process. One agent carries every published record
/// ({:topic :record}); each app registered from a config watches the agent, takes the records of
/// its :input-topics and folds them into its state, which is queried by the app's key.
/// </summary>
public static class EventBootstrap
{
    public static void Initialize()
    {
        a.event_expr_0.eval();
        a.event_expr_1.eval();
        a.event_expr_2.eval();
        a.event_expr_3.eval();
        a.event_expr_4.eval();
        a.event_expr_5.eval();
        a.event_expr_6.eval();
        a.event_expr_7.eval();
        a.event_expr_8.eval();
        a.event_expr_9.eval();
        a.event_expr_10.eval();
        a.event_expr_11.eval();
        a.event_expr_12.eval();
        a.event_expr_13.eval();
        a.event_expr_14.eval();
        a.event_expr_19.eval();
    }
}

/// <summary>
/// (defn consume-topic [handler topics]): the watch handler of an app; it gives handler the
/// record of each published {:topic :record} whose topic is one of topics.
/// </summary>
public class ConsumeTopicFn : AFunction
{
    internal static Keyword TopicKeyword = Keyword.intern(null, "topic");
    internal static Keyword RecordKeyword = Keyword.intern(null, "record");

    public override object invoke(object handler, object topics)
    {
        var inputs = PersistentHashSet.create(RT.seq(topics));
        return new clojure.core.Fn
        {
            F1 = published => inputs.contains(RT.get(published, TopicKeyword)) ? ((IFn)handler).invoke(RT.get(published, RecordKeyword)) : null,
        };
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// (defn mk-record-handler [{:keys [state config context-fn]}]): folds each record into the
/// app's state with the config's (aggregator state record context).
/// </summary>
public class MkRecordHandlerFn : AFunction
{
    internal static Keyword StateKeyword = Keyword.intern(null, "state");
    internal static Keyword AggregatorKeyword = Keyword.intern(null, "aggregator");

    public override object invoke(object system)
    {
        var state = (Atom)RT.get(system, StateKeyword);
        var aggregator = RT.get(RT.get(system, TopicSubscriber.ConfigKeyword), AggregatorKeyword);
        var contextFn = (IFn)RT.get(system, TopicSubscriber.ContextFnKeyword);
        return new clojure.core.Fn { F1 = record => state.swap((IFn)aggregator, record, contextFn.invoke()) };
    }

    public override bool HasArity(int arity) => arity == 1;
}

/// <summary>
/// (defn query-state [apps uri]): the state of the app among apps whose key is uri, nil when
/// there is none.
/// </summary>
public class QueryStateFn : AFunction
{
    internal static Keyword AppKeyKeyword = Keyword.intern(null, "app-key");

    public override object invoke(object apps, object uri)
    {
        for (ISeq s = RT.seq(apps); s != null; s = s.next())
            if (Util.equiv(uri, RT.get(s.first(), AppKeyKeyword)))
                return ((IDeref)RT.get(s.first(), MkRecordHandlerFn.StateKeyword)).deref();
        return null;
    }

    public override bool HasArity(int arity) => arity == 2;
}

namespace a
{
    public static class event_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.event"));
            ((IFn)new GdNamespaceLoader { Requires = new object[] { RT.vector(Symbol.intern(null, "clojure.spec.alpha"), Keyword.intern(null, "as"), Symbol.intern(null, "s")),
                Symbol.intern(null, "nornerio.event.processor"), Symbol.intern(null, "nornerio.event.state") } }).invoke();
            LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = Symbol.intern(null, "nornerio.event") });
        }
    }

    public static class event_expr_1
    {
        public static void eval() => RT.var("nornerio.event", "now").bindRoot(new UnixMillisClock());
    }

    public static class event_expr_2
    {
        public static void eval() => RT.var("nornerio.event", "register").bindRoot(new AddWatchFunction());
    }

    public static class event_expr_3
    {
        public static void eval() => RT.var("nornerio.event", "unregister").bindRoot(new RemoveWatchFunction());
    }

    public static class event_expr_4
    {
        public static void eval() => RT.var("nornerio.event", "publish").bindRoot(new SendRecordToAgent());
    }

    /// <summary>(def register-key :app-id): an app is registered under its config's :app-id.</summary>
    public static class event_expr_5
    {
        public static void eval() => RT.var("nornerio.event", "register-key").bindRoot(Keyword.intern(null, "app-id"));
    }

    public static class event_expr_6
    {
        public static void eval() => RT.var("nornerio.event", "consume-topic").bindRoot(new ConsumeTopicFn());
    }

    public static class event_expr_7
    {
        public static void eval() => RT.var("nornerio.event", "mk-record-handler").bindRoot(new MkRecordHandlerFn());
    }

    public static class event_expr_8
    {
        public static void eval() => RT.var("nornerio.event", "stream-app").bindRoot(new TopicSubscriber());
    }

    public static class event_expr_9
    {
        public static void eval() => RT.var("nornerio.event", "query-state").bindRoot(new QueryStateFn());
    }

    /// <summary>(defn mk-apps []): the map the app functions below take.</summary>
    public static class event_expr_10
    {
        public static void eval() => RT.var("nornerio.event", "mk-apps").bindRoot(new StreamAppFactory());
    }

    /// <summary>(defn register-app! [apps config]): checks config, starts its app.</summary>
    public static class event_expr_11
    {
        public static void eval() => RT.var("nornerio.event", "register-app!").bindRoot(new StartStreamApp());
    }

    public static class event_expr_12
    {
        public static void eval() => RT.var("nornerio.event", "unregister-app!").bindRoot(new UnregisterFunction());
    }

    public static class event_expr_13
    {
        public static void eval() => RT.var("nornerio.event", "publish!").bindRoot(new PublishFunction());
    }

    /// <summary>(defn query [apps uri]): the state of the app registered under uri.</summary>
    public static class event_expr_14
    {
        public static void eval() => RT.var("nornerio.event", "query").bindRoot(new QueryStateFunction());
    }
}
