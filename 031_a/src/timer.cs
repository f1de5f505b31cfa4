/*
 * Keeps timers in a nested map of time type to timer id to timer map, and turns timer operations
 * into result maps whose :db-tx holds a vector of [:db/assoc-in path value] operations. new-timer
 * builds the operation that stores a timer, and trigger-timer finds the timers that an event has
 * made due and builds operations that clear them, together with their :events and :hyperlink.
 * MergeTimerEvents builds clearing operations for one timer id across every time type. Initialize
 * first sets up the namespace (switch to it, load referred helpers, register it as a loaded lib)
 * and then binds the vars. Helper function objects get per-call values through instance fields,
 * which are set before the helpers are mapped over the timers.
 */
using clojure.lang;

public static class TimerBootstrap
{
    /// <summary>
    /// The namespace setup in perform_expr_2 runs before the steps that bind vars in that
    /// namespace.
    /// </summary>
    public static void Initialize()
    {
        a.perform_expr_2.eval();
        a.perform.timer_expr_0.eval();
        a.perform.timer_expr_1.eval();
        a.perform.timer_expr_2.eval();
        a.perform.timer_expr_3.eval();
    }
}

/// <summary>
/// A zero-argument function that refers clojure.core into the current namespace, then requires the
/// fun-map library namespace and refers its fun-map and fnk.
/// </summary>
public class TimerFunMapLoader : AFunction
{
    internal static Var RequireVar;
    internal static Var ReferVar;

    static TimerFunMapLoader()
    {
        RequireVar = RT.var("clojure.core", "require");
        ReferVar = RT.var("clojure.core", "refer");
    }

    public TimerFunMapLoader() { }

    public override object invoke()
    {
        // Paired with popThreadBindings in the finally block, so the frame is removed even when
        // refer or require throws.
        Var.pushThreadBindings((Associative)PersistentArrayMap.EMPTY);
        try
        {
            ((IFn)ReferVar.getRawRoot()).invoke(Symbol.intern(null, "clojure.core"));
            // Returns whatever require returns; the :refer vector limits which names become
            // visible unqualified.
            return ((IFn)RequireVar.getRawRoot()).invoke(RT.vector(new object[] { Symbol.intern(null, "robertluo.fun-map"), Keyword.intern(null, "refer"), RT.vector(new object[] { Symbol.intern(null, "fun-map"), Symbol.intern(null, "fnk") }) }));
        }
        finally
        {
            Var.popThreadBindings();
        }
    }

    public override bool HasArity(int @int)
    {
        if (@int != 0) return false;
        return true;
    }

}

/// <summary>
/// Adds the timer namespace symbol to *loaded-libs*. commute only works inside a running
/// transaction, which is why the caller wraps this in LockingTransaction.runInTransaction.
/// </summary>
public class TimerLibRegistrar : AFunction
{
    internal static Var ConjVar;
    internal static Var CommuteVar;
    internal static Var DerefVar;

    static TimerLibRegistrar()
    {
        ConjVar = RT.var("clojure.core", "conj");
        CommuteVar = RT.var("clojure.core", "commute");
        DerefVar = RT.var("clojure.core", "deref");
    }

    public TimerLibRegistrar() { }

    public override object invoke()
    {
        // deref of the var yields the ref that holds the set of loaded libs, and conj adds the
        // symbol to it. The ref holds a set, so running this again adds no duplicate.
        return ((IFn)CommuteVar.getRawRoot()).invoke(((IFn)DerefVar.getRawRoot()).invoke(RT.var("clojure.core", "*loaded-libs*")), ConjVar.getRawRoot(), Symbol.intern(null, "nornerio.perform.timer"));
    }

    public override bool HasArity(int @int)
    {
        if (@int != 0) return false;
        return true;
    }

}
namespace a
{
    /// <summary>
    /// Namespace setup, to run before the var definitions below.
    /// </summary>
    public static class perform_expr_2
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.perform.timer"));
            ((IFn)new TimerFunMapLoader()).invoke();
            // The two symbols compared here are fixed and differ, so registration runs on every
            // call.
            if (!Symbol.intern(null, "nornerio.perform.timer").Equals(Symbol.intern(null, "clojure.core"))) LockingTransaction.runInTransaction((IFn)new TimerLibRegistrar());
        }
    }

}

/// <summary>
/// Implements new-timer: turns a timer description into a transaction that stores it under [:timers
/// time-type timer-id]. The first argument is ignored.
/// </summary>
public class NewTimerFn : AFunction
{
    internal static Keyword TimerIdKey;
    internal static Keyword TimeKey;
    internal static Keyword RealTimeKey;
    internal static Keyword TimersKey;
    internal static Keyword AssocInKey;
    internal static Keyword TimeTypeKey;
    internal static Keyword DbTxKey;
    internal static Var SeqVar;
    internal static Var IsSeqVar;

    static NewTimerFn()
    {
        TimerIdKey = Keyword.intern(null, "timer-id");
        TimeKey = Keyword.intern(null, "time");
        RealTimeKey = Keyword.intern(null, "real-time");
        TimersKey = Keyword.intern(null, "timers");
        AssocInKey = Keyword.intern("db", "assoc-in");
        TimeTypeKey = Keyword.intern(null, "time-type");
        DbTxKey = Keyword.intern(null, "db-tx");
        SeqVar = RT.var("clojure.core", "seq");
        IsSeqVar = RT.var("clojure.core", "seq?");
    }

    public NewTimerFn() { }

    public override object invoke(object ignored, object timerArg)
    {
        object isSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(timerArg);
        // Keyword arguments passed as a seq become a map; for example ('(:time 5 :timer-id :a))
        // gives {:time 5 :timer-id :a}. A map argument is used as given.
        object timer = (isSeq is bool ? (bool)isSeq : isSeq != null) ? (object)PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)timerArg)) : timerArg;
        object time = RT.get(timer, TimeKey);
        // Timers without :time-type are filed under :real-time.
        object timeType = RT.get(timer, TimeTypeKey, RealTimeKey);
        object timerId = RT.get(timer, TimerIdKey);
        // Only a null or false :time yields null; a time of 0 still counts. For example {:time 100
        // :timer-id :t1} gives {:db-tx [[:db/assoc-in [:timers :real-time :t1] {:time 100
        // :timer-id :t1}]]}. The stored value is the timer as passed, without the defaulted
        // :time-type.
        return (time is bool ? (bool)time : time != null) ? RT.mapUniqueKeys(DbTxKey, RT.vector(RT.vector(AssocInKey, RT.vector(TimersKey, timeType, timerId), timer))) : null;
    }

    public override bool HasArity(int @int)
    {
        if (@int != 2) return false;
        return true;
    }

}
namespace a.perform
{
    /// <summary>
    /// Binds new-timer to its function object. The metadata records the destructuring shape and the
    /// source position, and invocation does not read it.
    /// </summary>
    public static class timer_expr_0
    {
        public static void eval()
        {
            Var newTimerVar = RT.var("nornerio.perform.timer", "new-timer");
            newTimerVar.bindRoot(new NewTimerFn());
            newTimerVar.setMeta(RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create((System.Collections.IList)new object[] { RT.vector(new object[] { Symbol.intern(null, "_"), RT.mapUniqueKeys(Keyword.intern(null, "keys"), RT.vector(new object[] { Symbol.intern(null, "time"), Symbol.intern(null, "time-type"), Symbol.intern(null, "timer-id") }), Keyword.intern(null, "as"), Symbol.intern(null, "timer"), Keyword.intern(null, "or"), RT.mapUniqueKeys(Symbol.intern(null, "time-type"), Keyword.intern(null, "real-time"))) }) }), Keyword.intern(null, "source-span"), RT.mapUniqueKeys(Keyword.intern(null, "start-line"), 4, Keyword.intern(null, "start-column"), 2, Keyword.intern(null, "end-line"), 8, Keyword.intern(null, "end-column"), 67), Keyword.intern(null, "column"), 2, Keyword.intern(null, "line"), 4, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/perform-master/src/nornerio/perform/timer.clj"));
        }
    }

}

/// <summary>
/// Filter predicate over map entries. It returns the entry's value when that value is a non-empty
/// collection, and nil when it is nil or empty, so entries such as :events with no events get
/// dropped.
/// </summary>
public class NonEmptyTail : AFunction
{
    internal static Var NotEmptyVar;
    internal static Var NthVar;

    static NonEmptyTail()
    {
        NotEmptyVar = RT.var("clojure.core", "not-empty");
        NthVar = RT.var("clojure.core", "nth");
    }

    public NonEmptyTail() { }

    public override object invoke(object entry)
    {
        object key = ((IFn)NthVar.getRawRoot()).invoke(entry, 0L, null);
        object value = ((IFn)NthVar.getRawRoot()).invoke(entry, 1L, null);
        return ((IFn)NotEmptyVar.getRawRoot()).invoke(value);
    }

    public override bool HasArity(int @int)
    {
        if (@int != 1) return false;
        return true;
    }

}

/// <summary>
/// Turns one due timer into a result that clears its slot and carries its :events and :hyperlink.
/// </summary>
public class HyperlinkTimerUpdate : AFunction
{
    internal static Keyword TimerIdKey;
    internal static Keyword EventsKey;
    internal static Keyword TimersKey;
    internal static Keyword AssocInKey;
    internal static Keyword HyperlinkKey;
    internal static Keyword DbTxKey;
    internal static Var SeqVar;
    internal static Var IsSeqVar;
    /// <summary>
    /// Holds the time type, not a timer id. SourceSpanFilter sets it, and it becomes the path
    /// segment after :timers.
    /// </summary>
    internal object TimerId;

    static HyperlinkTimerUpdate()
    {
        TimerIdKey = Keyword.intern(null, "timer-id");
        EventsKey = Keyword.intern(null, "events");
        TimersKey = Keyword.intern(null, "timers");
        AssocInKey = Keyword.intern("db", "assoc-in");
        HyperlinkKey = Keyword.intern(null, "hyperlink");
        DbTxKey = Keyword.intern(null, "db-tx");
        SeqVar = RT.var("clojure.core", "seq");
        IsSeqVar = RT.var("clojure.core", "seq?");
    }

    public HyperlinkTimerUpdate() { }

    public APersistentMap invokeTyped(object timerArg)
    {
        object isSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(timerArg);
        object timer = (isSeq is bool ? (bool)isSeq : isSeq != null) ? (object)PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)timerArg)) : timerArg;
        object timerId = RT.get(timer, TimerIdKey);
        object events = RT.get(timer, EventsKey);
        object hyperlink = RT.get(timer, HyperlinkKey);
        // For example, with TimerId :real-time and timer {:timer-id :a :events [e1] :hyperlink h},
        // the result is {:db-tx [[:db/assoc-in [:timers :real-time :a] nil]] :events [e1]
        // :hyperlink h}. Writing nil is how the timer's slot is cleared.
        return (APersistentMap)RT.mapUniqueKeys(DbTxKey, RT.vector(RT.vector(AssocInKey, RT.vector(TimersKey, this.TimerId, timerId), null)), EventsKey, events, HyperlinkKey, hyperlink);
    }

    public override object invoke(object timerArg)
    {
        // The untyped entry point delegates so that both paths return the same map.
        return this.invokeTyped(timerArg);
    }

    public override bool HasArity(int @int)
    {
        if (@int != 1) return false;
        return true;
    }

}

/// <summary>
/// A boolean comparator for sort, putting timers with a smaller :time first.
/// </summary>
public class EarlierByTime : AFunction
{
    internal static Keyword TimeKey;
    internal static Var LessThanVar;

    static EarlierByTime()
    {
        TimeKey = Keyword.intern(null, "time");
        LessThanVar = RT.var("clojure.core", "<");
    }

    public EarlierByTime() { }

    public override object invoke(object left, object right)
    {
        return ((IFn)LessThanVar.getRawRoot()).invoke(((IFn)TimeKey).invoke(left), ((IFn)TimeKey).invoke(right));
    }

    public override bool HasArity(int @int)
    {
        if (@int != 2) return false;
        return true;
    }

}

/// <summary>
/// Filter predicate that marks a timer as due when its :time is at or before the current time held
/// in the field.
/// </summary>
public class NotAfterTime : AFunction
{
    internal static Keyword TimeKey;
    /// <summary>
    /// The current time for one time type; set by SourceSpanFilter before the predicate is used.
    /// </summary>
    internal object time;

    static NotAfterTime()
    {
        TimeKey = Keyword.intern(null, "time");
    }

    public NotAfterTime() { }

    public override object invoke(object timer)
    {
        object timerTime = ((IFn)TimeKey).invoke(timer);
        // A timer without :time yields nil, so filter drops it rather than comparing.
        if (!(timerTime is bool ? (bool)timerTime : timerTime != null))
        {
            return null;
        }
        // With time 100, timers at 100 or 99 are due, and a timer at 101 is not.
        return Numbers.lte(timerTime, this.time) ? (object)Magic.Constants.True : (object)Magic.Constants.False;
    }

    public override bool HasArity(int @int)
    {
        if (@int != 1) return false;
        return true;
    }

}

/// <summary>
/// Mapped over the entries of the :timers map. For each time type it returns the update maps for
/// the timers that the event has made due.
/// </summary>
public class SourceSpanFilter : AFunction
{
    internal static Keyword StartLineKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword TimerIdKey;
    internal static Keyword EventsKey;
    internal static Keyword TimeKey;
    internal static Keyword EndColumnKey;
    internal static Keyword TimersKey;
    internal static Keyword ColumnKey;
    internal static Keyword AssocInKey;
    internal static Keyword LineKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;
    internal static Keyword HyperlinkKey;
    internal static Keyword DbTxKey;
    internal static Var LessThanVar;
    internal static Var ValsVar;
    internal static Var SeqVar;
    internal static Var FilterVar;
    internal static Var SortVar;
    internal static Var MapVar;
    internal static Var NthVar;
    internal static Var IsSeqVar;
    /// <summary>
    /// The triggering event; set by TriggerTimerFn before mapping.
    /// </summary>
    internal object @event;

    static SourceSpanFilter()
    {
        StartLineKey = Keyword.intern(null, "start-line");
        SourceSpanKey = Keyword.intern(null, "source-span");
        TimerIdKey = Keyword.intern(null, "timer-id");
        EventsKey = Keyword.intern(null, "events");
        TimeKey = Keyword.intern(null, "time");
        EndColumnKey = Keyword.intern(null, "end-column");
        TimersKey = Keyword.intern(null, "timers");
        ColumnKey = Keyword.intern(null, "column");
        AssocInKey = Keyword.intern("db", "assoc-in");
        LineKey = Keyword.intern(null, "line");
        EndLineKey = Keyword.intern(null, "end-line");
        StartColumnKey = Keyword.intern(null, "start-column");
        HyperlinkKey = Keyword.intern(null, "hyperlink");
        DbTxKey = Keyword.intern(null, "db-tx");
        LessThanVar = RT.var("clojure.core", "<");
        ValsVar = RT.var("clojure.core", "vals");
        SeqVar = RT.var("clojure.core", "seq");
        FilterVar = RT.var("clojure.core", "filter");
        SortVar = RT.var("clojure.core", "sort");
        MapVar = RT.var("clojure.core", "map");
        NthVar = RT.var("clojure.core", "nth");
        IsSeqVar = RT.var("clojure.core", "seq?");
    }

    public SourceSpanFilter() { }

    public override object invoke(object entry)
    {
        object timeType = ((IFn)NthVar.getRawRoot()).invoke(entry, 0L, null);
        object timersOfType = ((IFn)NthVar.getRawRoot()).invoke(entry, 1L, null);
        // The event is looked up by the time type itself. For example, event {:real-time 100} with
        // entry key :real-time gives 100.
        object currentTime = RT.get(this.@event, timeType);
        // An event with no value for this time type fires none of its timers, and the nil result
        // contributes nothing downstream.
        if (!(currentTime is bool ? (bool)currentTime : currentTime != null))
        {
            return null;
        }
        HyperlinkTimerUpdate update = new HyperlinkTimerUpdate();
        update.TimerId = timeType;
        NotAfterTime isDue = new NotAfterTime();
        isDue.time = currentTime;
        // The metadata-carrying object returned here, not update itself, is what map calls below.
        IObj updateWithMeta = update.withMeta(RT.mapUniqueKeys(LineKey, 18, ColumnKey, 28, SourceSpanKey, RT.mapUniqueKeys(StartLineKey, 18, StartColumnKey, 28, EndLineKey, 21, EndColumnKey, 52)));
        // Takes only the timer maps (the ids are dropped) and keeps those due at currentTime.
        object dueTimers = ((IFn)FilterVar.getRawRoot()).invoke(isDue, ((IFn)ValsVar.getRawRoot()).invoke(timersOfType));
        // Due timers are sorted earliest first, so their events concatenate in time order. For
        // example, timers at 50 and 30 with currentTime 100 give the update for 30 and then the
        // one for 50; a timer at 150 is excluded.
        return ((IFn)MapVar.getRawRoot()).invoke(updateWithMeta, ((IFn)SortVar.getRawRoot()).invoke(new EarlierByTime(), dueTimers));
    }

    public override bool HasArity(int @int)
    {
        if (@int != 1) return false;
        return true;
    }

}

/// <summary>
/// Implements trigger-timer. For an event it gathers every due timer across time types into one map
/// of clearing operations, events and hyperlinks.
/// </summary>
public class TriggerTimerFn : AFunction
{
    internal static Keyword StartLineKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword TimerIdKey;
    internal static Keyword EventsKey;
    internal static Keyword TimeKey;
    internal static Keyword EndColumnKey;
    internal static Keyword TimersKey;
    internal static Keyword ColumnKey;
    internal static Keyword AssocInKey;
    internal static Keyword LineKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;
    internal static Keyword HyperlinkKey;
    internal static Keyword DbTxKey;
    internal static Var NotEmptyVar;
    internal static Var ConcatVar;
    internal static Var IntoVar;
    internal static Var LessThanVar;
    internal static Var ValsVar;
    internal static Var SeqVar;
    internal static Var FilterVar;
    internal static Var SortVar;
    internal static Var MapVar;
    internal static Var NthVar;
    internal static Var IsSeqVar;
    internal static Var ApplyVar;
    internal static Var FlattenVar;
    internal static Var MergeWithVar;

    static TriggerTimerFn()
    {
        StartLineKey = Keyword.intern(null, "start-line");
        SourceSpanKey = Keyword.intern(null, "source-span");
        TimerIdKey = Keyword.intern(null, "timer-id");
        EventsKey = Keyword.intern(null, "events");
        TimeKey = Keyword.intern(null, "time");
        EndColumnKey = Keyword.intern(null, "end-column");
        TimersKey = Keyword.intern(null, "timers");
        ColumnKey = Keyword.intern(null, "column");
        AssocInKey = Keyword.intern("db", "assoc-in");
        LineKey = Keyword.intern(null, "line");
        EndLineKey = Keyword.intern(null, "end-line");
        StartColumnKey = Keyword.intern(null, "start-column");
        HyperlinkKey = Keyword.intern(null, "hyperlink");
        DbTxKey = Keyword.intern(null, "db-tx");
        NotEmptyVar = RT.var("clojure.core", "not-empty");
        ConcatVar = RT.var("clojure.core", "concat");
        IntoVar = RT.var("clojure.core", "into");
        LessThanVar = RT.var("clojure.core", "<");
        ValsVar = RT.var("clojure.core", "vals");
        SeqVar = RT.var("clojure.core", "seq");
        FilterVar = RT.var("clojure.core", "filter");
        SortVar = RT.var("clojure.core", "sort");
        MapVar = RT.var("clojure.core", "map");
        NthVar = RT.var("clojure.core", "nth");
        IsSeqVar = RT.var("clojure.core", "seq?");
        ApplyVar = RT.var("clojure.core", "apply");
        FlattenVar = RT.var("clojure.core", "flatten");
        MergeWithVar = RT.var("clojure.core", "merge-with");
    }

    public TriggerTimerFn() { }

    public override object invoke(object stateArg, object @event)
    {
        object isSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(stateArg);
        // Keyword arguments passed as a seq become a map before :timers is read.
        object state = (isSeq is bool ? (bool)isSeq : isSeq != null) ? (object)PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)stateArg)) : stateArg;
        object timers = RT.get(state, TimersKey);
        IObj nonEmpty = new NonEmptyTail().withMeta(RT.mapUniqueKeys(LineKey, 24, ColumnKey, 17, SourceSpanKey, RT.mapUniqueKeys(StartLineKey, 24, StartColumnKey, 17, EndLineKey, 24, EndColumnKey, 42)));
        SourceSpanFilter dueByType = new SourceSpanFilter();
        dueByType.@event = @event;
        IObj dueByTypeWithMeta = dueByType.withMeta(RT.mapUniqueKeys(LineKey, 13, ColumnKey, 14, SourceSpanKey, RT.mapUniqueKeys(StartLineKey, 13, StartColumnKey, 14, EndLineKey, 21, EndColumnKey, 56)));
        // map gives one item per time type, either nil or a seq of update maps. flatten turns
        // these into one flat seq, leaving the maps whole because maps are not sequential.
        // merge-with concat then joins equal keys: two updates give a :db-tx that is a seq of two
        // operations and an :events that joins both event lists. A single update map comes back
        // with its values as they were, and with no updates the result is nil.
        object merged = ((IFn)ApplyVar.getRawRoot()).invoke(MergeWithVar.getRawRoot(), ConcatVar.getRawRoot(), ((IFn)FlattenVar.getRawRoot()).invoke(((IFn)MapVar.getRawRoot()).invoke(dueByTypeWithMeta, timers)));
        // into {} over a nil merge gives an empty map, so an event with nothing due yields {}.
        // Keys whose merged value is nil or empty are dropped.
        return ((IFn)IntoVar.getRawRoot()).invoke(PersistentArrayMap.EMPTY, ((IFn)FilterVar.getRawRoot()).invoke(nonEmpty, merged));
    }

    public override bool HasArity(int @int)
    {
        if (@int != 2) return false;
        return true;
    }

}
namespace a.perform
{
    /// <summary>
    /// Binds trigger-timer to its function object. The metadata records the arglist [{:keys
    /// [timers]} event] and the source position.
    /// </summary>
    public static class timer_expr_1
    {
        public static void eval()
        {
            Var triggerTimerVar = RT.var("nornerio.perform.timer", "trigger-timer");
            triggerTimerVar.bindRoot(new TriggerTimerFn());
            triggerTimerVar.setMeta(RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create((System.Collections.IList)new object[] { RT.vector(new object[] { RT.mapUniqueKeys(Keyword.intern(null, "keys"), RT.vector(new object[] { Symbol.intern(null, "timers") })), Symbol.intern(null, "event") }) }), Keyword.intern(null, "source-span"), RT.mapUniqueKeys(Keyword.intern(null, "start-line"), 10, Keyword.intern(null, "start-column"), 2, Keyword.intern(null, "end-line"), 25, Keyword.intern(null, "end-column"), 19), Keyword.intern(null, "column"), 2, Keyword.intern(null, "line"), 10, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/perform-master/src/nornerio/perform/timer.clj"));
        }
    }

}

/// <summary>
/// Mapped over the entries of the :timers map. It builds a clearing operation for one timer id
/// under each time type that holds it.
/// </summary>
public class RemoveTimerFn : AFunction
{
    internal static Keyword TimersKey;
    internal static Keyword AssocInKey;
    internal static Keyword DbTxKey;
    internal static Var ContainsVar;
    internal static Var NthVar;
    /// <summary>
    /// The timer id to clear; set by MergeTimerEvents before mapping.
    /// </summary>
    internal object TimerKey;

    static RemoveTimerFn()
    {
        TimersKey = Keyword.intern(null, "timers");
        AssocInKey = Keyword.intern("db", "assoc-in");
        DbTxKey = Keyword.intern(null, "db-tx");
        ContainsVar = RT.var("clojure.core", "contains?");
        NthVar = RT.var("clojure.core", "nth");
    }

    public RemoveTimerFn() { }

    public override object invoke(object entry)
    {
        object timeType = ((IFn)NthVar.getRawRoot()).invoke(entry, 0L, null);
        object timersOfType = ((IFn)NthVar.getRawRoot()).invoke(entry, 1L, null);
        // contains? checks whether the key is present, so an id whose stored value is nil still
        // matches.
        object found = ((IFn)ContainsVar.getRawRoot()).invoke(timersOfType, this.TimerKey);
        // For example, TimerKey :a under :real-time gives {:db-tx [[:db/assoc-in [:timers
        // :real-time :a] nil]]}. A time type without :a gives nil.
        return (found is bool ? (bool)found : found != null) ? RT.mapUniqueKeys(DbTxKey, RT.vector(RT.vector(AssocInKey, RT.vector(TimersKey, timeType, this.TimerKey), null))) : null;
    }

    public override bool HasArity(int @int)
    {
        if (@int != 1) return false;
        return true;
    }

}

/// <summary>
/// Builds clearing operations for the timer id given in timerArg, across every time type in the
/// state's :timers.
/// </summary>
public class MergeTimerEvents : AFunction
{
    internal static Keyword StartLineKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword TimerIdKey;
    internal static Keyword EndColumnKey;
    internal static Keyword TimersKey;
    internal static Keyword ColumnKey;
    internal static Keyword AssocInKey;
    internal static Keyword LineKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;
    internal static Keyword DbTxKey;
    internal static Var ConcatVar;
    internal static Var ContainsVar;
    internal static Var SeqVar;
    internal static Var MapVar;
    internal static Var NthVar;
    internal static Var IsSeqVar;
    internal static Var ApplyVar;
    internal static Var FlattenVar;
    internal static Var MergeWithVar;

    static MergeTimerEvents()
    {
        StartLineKey = Keyword.intern(null, "start-line");
        SourceSpanKey = Keyword.intern(null, "source-span");
        TimerIdKey = Keyword.intern(null, "timer-id");
        EndColumnKey = Keyword.intern(null, "end-column");
        TimersKey = Keyword.intern(null, "timers");
        ColumnKey = Keyword.intern(null, "column");
        AssocInKey = Keyword.intern("db", "assoc-in");
        LineKey = Keyword.intern(null, "line");
        EndLineKey = Keyword.intern(null, "end-line");
        StartColumnKey = Keyword.intern(null, "start-column");
        DbTxKey = Keyword.intern(null, "db-tx");
        ConcatVar = RT.var("clojure.core", "concat");
        ContainsVar = RT.var("clojure.core", "contains?");
        SeqVar = RT.var("clojure.core", "seq");
        MapVar = RT.var("clojure.core", "map");
        NthVar = RT.var("clojure.core", "nth");
        IsSeqVar = RT.var("clojure.core", "seq?");
        ApplyVar = RT.var("clojure.core", "apply");
        FlattenVar = RT.var("clojure.core", "flatten");
        MergeWithVar = RT.var("clojure.core", "merge-with");
    }

    public MergeTimerEvents() { }

    public override object invoke(object stateArg, object timerArg)
    {
        object stateIsSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(stateArg);
        object state = (stateIsSeq is bool ? (bool)stateIsSeq : stateIsSeq != null) ? (object)PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)stateArg)) : stateArg;
        object timers = RT.get(state, TimersKey);
        object timerIsSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(timerArg);
        // Keyword arguments in either argument are turned into maps before their keys are read.
        object timer = (timerIsSeq is bool ? (bool)timerIsSeq : timerIsSeq != null) ? (object)PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)timerArg)) : timerArg;
        object timerId = RT.get(timer, TimerIdKey);
        RemoveTimerFn removeTimer = new RemoveTimerFn();
        removeTimer.TimerKey = timerId;
        IObj removeTimerWithMeta = removeTimer.withMeta(RT.mapUniqueKeys(LineKey, 30, ColumnKey, 14, SourceSpanKey, RT.mapUniqueKeys(StartLineKey, 30, StartColumnKey, 14, EndLineKey, 32, EndColumnKey, 77)));
        // The result is nil when no time type holds the id. With one matching type it is that
        // type's map with a one-element vector. With two it has a :db-tx that joins both
        // operations. Unlike trigger-timer, the result is not passed through into and filter, so
        // callers can receive nil.
        return ((IFn)ApplyVar.getRawRoot()).invoke(MergeWithVar.getRawRoot(), ConcatVar.getRawRoot(), ((IFn)FlattenVar.getRawRoot()).invoke(((IFn)MapVar.getRawRoot()).invoke(removeTimerWithMeta, timers)));
    }

    public override bool HasArity(int @int)
    {
        if (@int != 2) return false;
        return true;
    }

}
