using System;
using clojure.lang;

/// <summary>
/// nornerio.loop-frame: the client system. A system joins system maps: their context entries
/// (fun-map resolvers read by key) make one context, their :event-fns (event id -> (fn [ctx event]
/// effects)) and :effect-fns (effect key -> (fn [ctx value] effects)) are gathered. Events are
/// queued and run in order; the effects a handler returns are applied before the next event runs.
/// </summary>
public static class LoopFrameBootstrap
{
    public static void Initialize()
    {
        a.loop_frame_expr_0.eval();
        a.loop_frame_expr_1.eval();
        a.loop_frame_expr_2.eval();
        a.loop_frame_expr_3.eval();
        a.loop_frame_expr_4.eval();
        a.loop_frame_expr_5.eval();
        a.loop_frame_expr_6.eval();
        a.loop_frame_expr_7.eval();
    }
}

/// <summary>
/// (defn set-default-system! [system] (reset! default-system system))
/// </summary>
public class SetDefaultSystemFn : AFunction
{
    public override object invoke(object system) =>
        ((Atom)RT.var("nornerio.loop-frame", "default-system").getRawRoot()).reset(system);

    public override bool HasArity(int arity) => arity == 1;
}

/// <summary>
/// (defn mk-system [& system-maps]): the context is the merge of the maps without their
/// :event-fns and :effect-fns, over an empty fun-map; every handler of an event id is kept, in the
/// order of the maps (a map may give an id a vector of handlers); the db, the listeners and the
/// event queue start empty.
/// </summary>
public class MkSystemFn : RestFn
{
    internal static Keyword EventFnsKey = Keyword.intern(null, "event-fns");
    internal static Keyword EffectFnsKey = Keyword.intern(null, "effect-fns");
    internal static Keyword ContextKey = Keyword.intern(null, "context");
    internal static Keyword DbKey = Keyword.intern(null, "db");
    internal static Keyword ListenersKey = Keyword.intern(null, "listeners");
    internal static Keyword QueueKey = Keyword.intern(null, "queue");
    internal static Keyword RunningKey = Keyword.intern(null, "running?");
    internal static Var FunMapVar = RT.var("robertluo.fun-map", "fun-map");
    internal static Var MergeVar = RT.var("clojure.core", "merge");

    public override object doInvoke(object args)
    {
        object context = ((IFn)FunMapVar.getRawRoot()).invoke(PersistentArrayMap.EMPTY);
        IPersistentMap eventFns = PersistentArrayMap.EMPTY;
        object effectFns = PersistentArrayMap.EMPTY;
        for (ISeq s = RT.seq(args); s != null; s = s.next())
        {
            object m = s.first();
            context = ((IFn)MergeVar.getRawRoot()).invoke(context, RT.dissoc(RT.dissoc(m, EventFnsKey), EffectFnsKey));
            effectFns = ((IFn)MergeVar.getRawRoot()).invoke(effectFns, RT.get(m, EffectFnsKey));
            for (ISeq e = RT.seq(RT.get(m, EventFnsKey)); e != null; e = e.next())
            {
                var entry = (IMapEntry)e.first();
                object fns = entry.val() is IPersistentVector several ? several : RT.vector(entry.val());
                eventFns = eventFns.assoc(entry.key(), ((IFn)RT.var("clojure.core", "into").getRawRoot()).invoke(RT.get(eventFns, entry.key(), PersistentVector.EMPTY), fns));
            }
        }
        return RT.mapUniqueKeys(ContextKey, context, EventFnsKey, eventFns, EffectFnsKey, effectFns,
            DbKey, new Atom(PersistentArrayMap.EMPTY), ListenersKey, new Atom(PersistentArrayMap.EMPTY),
            QueueKey, new Atom(PersistentVector.EMPTY), RunningKey, new Atom(false));
    }

    public override int getRequiredArity() => 0;

    public override bool HasArity(int arity) => arity >= 0;
}

/// <summary>
/// (defn context [system] (assoc (:context system) :db @(:db system) :dispatch-event (partial dispatch! system))):
/// the context entries see the current db, and work that ends later (a response) dispatches its
/// event into the same system.
/// </summary>
public class SystemContextFn : AFunction
{
    internal static Keyword DispatchEventKey = Keyword.intern(null, "dispatch-event");

    public override object invoke(object system) =>
        RT.assoc(RT.assoc(RT.get(system, MkSystemFn.ContextKey), MkSystemFn.DbKey, ((IDeref)RT.get(system, MkSystemFn.DbKey)).deref()),
            DispatchEventKey, ((IFn)RT.var("clojure.core", "partial").getRawRoot()).invoke(RT.var("nornerio.loop-frame", "dispatch!").getRawRoot(), system));

    public override bool HasArity(int arity) => arity == 1;
}

/// <summary>
/// (defn apply-tx [db [op & args]]): one db write, [:db/assoc-in path v] or [:db/assoc k v & kvs].
/// </summary>
public class ApplyTxFn : AFunction
{
    internal static Keyword AssocInKey = Keyword.intern("db", "assoc-in");
    internal static Keyword AssocKey = Keyword.intern("db", "assoc");
    internal static Var AssocInVar = RT.var("clojure.core", "assoc-in");
    internal static Var AssocVar = RT.var("clojure.core", "assoc");

    public override object invoke(object db, object tx)
    {
        object op = RT.first(tx);
        if (op == AssocInKey)
            return ((IFn)AssocInVar.getRawRoot()).invoke(db, RT.nth(tx, 1), RT.nth(tx, 2));
        if (op == AssocKey)
            return ((IFn)AssocVar.getRawRoot()).applyTo(RT.cons(db, RT.next(tx)));
        throw new ArgumentException("No matching clause: " + RT.printString(op));
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// (defn apply-effects! [system effects]): writes :db-tx to the db, runs the effect fn of every
/// other key that has one and applies what it returns, then queues :events and an
/// :event-id/open-hyperlink event for :hyperlink (one, or each of a seq of them) and for each of
/// :hyperlinks.
/// </summary>
public class ApplyEffectsFn : AFunction
{
    internal static Keyword DbTxKey = Keyword.intern(null, "db-tx");
    internal static Keyword EventsKey = Keyword.intern(null, "events");
    internal static Keyword HyperlinkKey = Keyword.intern(null, "hyperlink");
    internal static Keyword HyperlinksKey = Keyword.intern(null, "hyperlinks");
    internal static Keyword EventIdKey = Keyword.intern(null, "event-id");
    internal static Keyword OpenHyperlinkKey = Keyword.intern("event-id", "open-hyperlink");
    internal static Var ReduceVar = RT.var("clojure.core", "reduce");
    internal static Var ApplyTxVar = RT.var("nornerio.loop-frame", "apply-tx");
    internal static Var ContextVar = RT.var("nornerio.loop-frame", "context");

    public override object invoke(object system, object effects)
    {
        if (effects == null) return null;
        object tx = RT.get(effects, DbTxKey);
        if (tx != null)
            ((Atom)RT.get(system, MkSystemFn.DbKey)).swap(new clojure.core.Fn { F1 = db => ((IFn)ReduceVar.getRawRoot()).invoke(ApplyTxVar.getRawRoot(), db, tx) });
        object effectFns = RT.get(system, MkSystemFn.EffectFnsKey);
        for (ISeq s = RT.seq(effects); s != null; s = s.next())
        {
            var entry = (IMapEntry)s.first();
            if (RT.get(effectFns, entry.key()) is IFn f)
                invoke(system, f.invoke(((IFn)ContextVar.getRawRoot()).invoke(system), entry.val()));
        }
        var queue = (Atom)RT.get(system, MkSystemFn.QueueKey);
        for (ISeq s = RT.seq(RT.get(effects, EventsKey)); s != null; s = s.next())
            queue.swap((IFn)RT.var("clojure.core", "conj").getRawRoot(), s.first());
        object hyperlink = RT.get(effects, HyperlinkKey);
        object hyperlinks = ((IFn)RT.var("clojure.core", "concat").getRawRoot()).invoke(hyperlink is IPersistentMap ? RT.list(hyperlink) : hyperlink, RT.get(effects, HyperlinksKey));
        for (ISeq s = RT.seq(hyperlinks); s != null; s = s.next())
            queue.swap((IFn)RT.var("clojure.core", "conj").getRawRoot(), RT.mapUniqueKeys(EventIdKey, OpenHyperlinkKey, HyperlinkKey, s.first()));
        return null;
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// (defn dispatch! [system event]): queues the event; unless the system is running events
/// already, runs the queue until it is empty. Each event goes to the handlers of its :event-id,
/// then to the listeners of that id, each with the context of the moment; their effects are
/// applied as they return.
/// </summary>
public class DispatchFn : AFunction
{
    internal static Var ApplyEffectsVar = RT.var("nornerio.loop-frame", "apply-effects!");
    internal static Var ContextVar = RT.var("nornerio.loop-frame", "context");

    public override object invoke(object system, object @event)
    {
        var queue = (Atom)RT.get(system, MkSystemFn.QueueKey);
        var running = (Atom)RT.get(system, MkSystemFn.RunningKey);
        queue.swap((IFn)RT.var("clojure.core", "conj").getRawRoot(), @event);
        lock (running)
        {
            if (RT.booleanCast(running.deref())) return null;
            running.reset(true);
            try
            {
                while (RT.count(queue.deref()) > 0)
                {
                    object e = RT.nth(queue.deref(), 0);
                    queue.swap(new clojure.core.Fn { F1 = q => ((IFn)RT.var("clojure.core", "vec").getRawRoot()).invoke(RT.next(q)) });
                    object id = RT.get(e, ApplyEffectsFn.EventIdKey);
                    for (ISeq s = RT.seq(RT.get(RT.get(system, MkSystemFn.EventFnsKey), id)); s != null; s = s.next())
                        Run((IFn)s.first(), system, e);
                    for (ISeq s = RT.seq(RT.get(((IDeref)RT.get(system, MkSystemFn.ListenersKey)).deref(), id)); s != null; s = s.next())
                        Run((IFn)s.first(), system, e);
                }
            }
            finally
            {
                running.reset(false);
            }
        }
        return null;
    }

    static void Run(IFn f, object system, object e) =>
        ((IFn)ApplyEffectsVar.getRawRoot()).invoke(system, f.invoke(((IFn)ContextVar.getRawRoot()).invoke(system), e));

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// (defn listen! [system event-id f]): f gets each event of that id with the context, after the
/// handlers; what it returns is applied as effects. Returns the fn of no arguments that stops it.
/// </summary>
public class ListenFn : AFunction
{
    public override object invoke(object system, object eventId, object f)
    {
        var listeners = (Atom)RT.get(system, MkSystemFn.ListenersKey);
        listeners.swap(new clojure.core.Fn { F1 = m => RT.assoc(m, eventId, RT.conj((IPersistentCollection)RT.get(m, eventId, PersistentVector.EMPTY), f)) });
        return new clojure.core.Fn
        {
            F0 = () => listeners.swap(new clojure.core.Fn
            {
                F1 = m => RT.assoc(m, eventId, ((IFn)RT.var("clojure.core", "filterv").getRawRoot()).invoke(new clojure.core.Fn { F1 = g => g != f }, RT.get(m, eventId))),
            }),
        };
    }

    public override bool HasArity(int arity) => arity == 3;
}

namespace a
{
    public static class loop_frame_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.loop-frame"));
            ((IFn)new GdNamespaceLoader { Requires = new object[] { RT.vector(Symbol.intern(null, "robertluo.fun-map"), Keyword.intern(null, "refer"), RT.vector(Symbol.intern(null, "fun-map"))) } }).invoke();
            LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = Symbol.intern(null, "nornerio.loop-frame") });
        }
    }

    /// <summary>(defonce default-system (atom nil))</summary>
    public static class loop_frame_expr_1
    {
        public static void eval()
        {
            Var v = RT.var("nornerio.loop-frame", "default-system");
            if (!v.hasRoot()) v.bindRoot(new Atom(null));
        }
    }

    public static class loop_frame_expr_2
    {
        public static void eval() => RT.var("nornerio.loop-frame", "set-default-system!").bindRoot(new SetDefaultSystemFn());
    }

    public static class loop_frame_expr_3
    {
        public static void eval() => RT.var("nornerio.loop-frame", "mk-system").bindRoot(new MkSystemFn());
    }

    public static class loop_frame_expr_4
    {
        public static void eval() => RT.var("nornerio.loop-frame", "context").bindRoot(new SystemContextFn());
    }

    public static class loop_frame_expr_5
    {
        public static void eval()
        {
            RT.var("nornerio.loop-frame", "apply-tx").bindRoot(new ApplyTxFn());
            RT.var("nornerio.loop-frame", "apply-effects!").bindRoot(new ApplyEffectsFn());
        }
    }

    public static class loop_frame_expr_6
    {
        public static void eval() => RT.var("nornerio.loop-frame", "dispatch!").bindRoot(new DispatchFn());
    }

    public static class loop_frame_expr_7
    {
        public static void eval() => RT.var("nornerio.loop-frame", "listen!").bindRoot(new ListenFn());
    }
}
