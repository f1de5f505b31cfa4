/*
 * Sets up a Clojure namespace for timelines on the CLR and binds its start-timeline and
 * stop-timeline vars to hand-built AFunction subclasses. TimelineLoader.Initialize runs the
 * namespace preamble first (switch namespace, require fun-map, record the namespace in
 * *loaded-libs*), then the var-binding expressions in sequence. Start and stop take a context map
 * and an argument map, destructure each, and return plain data: a :db-tx vector holding one
 * assoc-in operation on [:timeline id], plus an :events collection of event maps. Start stores the
 * timer ids it generates on the timeline under :timer-ids, and stop reads them back to emit a
 * stop-timer event for each. Small helpers near the end read :db-kv and :timelines out of a deps
 * map.
 */
using System;
using System.Collections;
using clojure.lang;

public static class TimelineLoader
{
    /// <summary>
    /// Runs the namespace preamble before the expressions that bind vars, one static eval call
    /// after another with no return values.
    /// </summary>
    public static void Initialize()
    {
        a.perform_expr_1.eval();
        a.perform.timeline_expr_0.eval();
        a.perform.timeline_expr_1.eval();
        a.perform.timeline_expr_2.eval();
    }
}

/// <summary>
/// Zero-argument function that refers clojure.core into the current namespace and then requires the
/// fun-map namespace with :refer [fun-map fnk], returning whatever require returns.
/// </summary>
public class RequireFunMapFn : AFunction
{
    /// <summary>
    /// Resolved once in the static constructor; each call reads getRawRoot at call time, so a later
    /// change to the root binding is still picked up.
    /// </summary>
    internal static Var RequireVar;
    internal static Var ReferVar;
    static RequireFunMapFn()
    {
        RequireVar = RT.var("clojure.core", "require");
        ReferVar = RT.var("clojure.core", "refer");
    }

    public RequireFunMapFn()
    {
    }

    public override object invoke()
    {
        // Pushes an empty binding frame; the matching pop in the finally block keeps the thread's
        // binding stack balanced even when refer or require throws.
        Var.pushThreadBindings(PersistentArrayMap.EMPTY);
        try
        {
            ((IFn)ReferVar.getRawRoot()).invoke(Symbol.intern(null, "clojure.core"));
            // require receives a single libspec vector of the form [namespace :refer [fun-map
            // fnk]].
            return
                ((IFn)RequireVar.getRawRoot()).invoke
                    (RT.vector
                     (new object[]
                      {
                          Symbol.intern(null, "robertluo.fun-map"),
                          Keyword.intern(null, "refer"),
                          RT.vector(new object[]{Symbol.intern(null, "fun-map"), Symbol.intern(null, "fnk")})
                      }));
        }
        finally
        {
            Var.popThreadBindings();
        }
    }

    /// <summary>
    /// Reports true only for arity 0, matching the single invoke overload this class overrides.
    /// </summary>
    public override bool HasArity(int arity)
    {
        if (arity != 0)
        {
            return false;
        }

        return true;
    }
}

/// <summary>
/// Zero-argument function that adds the timeline namespace symbol to the set held by *loaded-libs*,
/// so that a later require of that namespace finds it already recorded. It uses commute, so it has
/// to run inside a transaction.
/// </summary>
public class RegisterTimelineLibFn : AFunction
{
    internal static Var ConjVar;
    internal static Var CommuteVar;
    internal static Var DerefVar;

    static RegisterTimelineLibFn()
    {
        ConjVar = RT.var("clojure.core", "conj");
        CommuteVar = RT.var("clojure.core", "commute");
        DerefVar = RT.var("clojure.core", "deref");
    }

    public RegisterTimelineLibFn()
    {
    }

    public override object invoke()
    {
        // Equivalent to (commute @#'*loaded-libs* conj 'namespace): deref on the var yields the
        // ref it holds, and conj into the set leaves the set unchanged if the symbol is already
        // present.
        return ((IFn)CommuteVar.getRawRoot()).invoke
            (((IFn)DerefVar.getRawRoot()).invoke(RT.var("clojure.core", "*loaded-libs*")), ConjVar.getRawRoot(),
             Symbol.intern(null, "nornerio.perform.timeline"));
    }

    /// <summary>
    /// Reports true only for arity 0.
    /// </summary>
    public override bool HasArity(int arity)
    {
        if (arity != 0)
        {
            return false;
        }

        return true;
    }
}

namespace a
{
    /// <summary>
    /// Namespace preamble: makes the timeline namespace current, pulls in fun-map, and records the
    /// namespace as loaded.
    /// </summary>
    public static class perform_expr_1
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.perform.timeline"));
            ((IFn)new RequireFunMapFn()).invoke();
            // Compares the namespace symbol with clojure.core, so registration is skipped only for
            // the core namespace itself.
            if (!Symbol.intern(null, "nornerio.perform.timeline").Equals(Symbol.intern(null, "clojure.core")))
            {
                // commute throws unless a transaction is running, so the registration function is
                // handed to runInTransaction rather than invoked directly.
                LockingTransaction.runInTransaction(new RegisterTimelineLibFn());
            }
        }
    }
}

/// <summary>
/// One-argument function that turns a hyperlink value into an open-hyperlink event map.
/// TimelineEventBuilderFn maps it over a trigger's hyperlinks.
/// </summary>
public class HyperlinkEventFn : AFunction
{
    internal static Keyword EventIdKey;
    internal static Keyword OpenHyperlinkEventKey;
    internal static Keyword HyperlinkKey;

    static HyperlinkEventFn()
    {
        EventIdKey = Keyword.intern(null, "event-id");
        OpenHyperlinkEventKey = Keyword.intern("event-id", "open-hyperlink");
        HyperlinkKey = Keyword.intern(null, "hyperlink");
    }

    public HyperlinkEventFn()
    {
    }

    /// <summary>
    /// Example: link "x" gives {:event-id :event-id/open-hyperlink, :hyperlink "x"}; a nil link
    /// still gives a map, with :hyperlink nil.
    /// </summary>
    public APersistentMap invokeTyped(object link)
    {
        return (APersistentMap)
            RT.mapUniqueKeys
                (new object[]
                 {
                     EventIdKey,
                     OpenHyperlinkEventKey,
                     HyperlinkKey,
                     link
                 });
    }

    public override object invoke(object link)
    {
        return invokeTyped(link);
    }

    /// <summary>
    /// Reports true only for arity 1, the single link argument.
    /// </summary>
    public override bool HasArity(int arity)
    {
        if (arity != 1)
        {
            return false;
        }

        return true;
    }
}

/// <summary>
/// Per-trigger builder used by StartTimelineFn through map-indexed, which calls it with (index,
/// trigger). It behaves as a closure: the TimelineId and GameTime instance fields carry the
/// enclosing call's timeline id and start time, and must be set before the first invoke.
/// </summary>
public class TimelineEventBuilderFn : AFunction
{
    internal static Keyword EventIdKey;
    internal static Keyword StartLineKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword TimerIdKey;
    internal static Keyword EventsKey;
    internal static Keyword TimeKey;
    internal static Keyword EndColumnKey;
    internal static Keyword StartTimerEvent;
    internal static Keyword TriggersKey;
    internal static Keyword OpenHyperlinkEvent;
    internal static Keyword ColumnKey;
    internal static Keyword LineKey;
    internal static Keyword TimeTypeKey;
    internal static Keyword StartOffsetKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;
    internal static Keyword HyperlinkKey;
    internal static Keyword HyperlinksKey;
    internal static Keyword TimelineKey;
    internal static Keyword GameTimeKey;
    internal static Var SeqFn;
    internal static Var MapFn;
    internal static Var IsSeqFn;
    internal static Var PlusFn;
    /// <summary>
    /// Left unset, both fields are null and show up as nil inside the generated timer id.
    /// </summary>
    internal object TimelineId;
    internal object GameTime;

    static TimelineEventBuilderFn()
    {
        EventIdKey = Keyword.intern(null, "event-id");
        StartLineKey = Keyword.intern(null, "start-line");
        SourceSpanKey = Keyword.intern(null, "source-span");
        TimerIdKey = Keyword.intern(null, "timer-id");
        EventsKey = Keyword.intern(null, "events");
        TimeKey = Keyword.intern(null, "time");
        EndColumnKey = Keyword.intern(null, "end-column");
        StartTimerEvent = Keyword.intern("event-id", "start-timer");
        TriggersKey = Keyword.intern(null, "triggers");
        OpenHyperlinkEvent = Keyword.intern("event-id", "open-hyperlink");
        ColumnKey = Keyword.intern(null, "column");
        LineKey = Keyword.intern(null, "line");
        TimeTypeKey = Keyword.intern(null, "time-type");
        StartOffsetKey = Keyword.intern(null, "start-offset");
        EndLineKey = Keyword.intern(null, "end-line");
        StartColumnKey = Keyword.intern(null, "start-column");
        HyperlinkKey = Keyword.intern(null, "hyperlink");
        HyperlinksKey = Keyword.intern(null, "hyperlinks");
        TimelineKey = Keyword.intern(null, "timeline");
        GameTimeKey = Keyword.intern(null, "game-time");
        SeqFn = RT.var("clojure.core", "seq");
        MapFn = RT.var("clojure.core", "map");
        IsSeqFn = RT.var("clojure.core", "seq?");
        PlusFn = RT.var("clojure.core", "+");
    }

    public TimelineEventBuilderFn()
    {
    }

    public APersistentMap invokeTyped(object idx, object trigger)
    {
        // A trigger that is a seq, such as a keyword-argument list, is rebuilt into a hash map to
        // mirror map destructuring. A map or nil passes through unchanged, and RT.get on nil
        // yields nil.
        object triggerMap =
            RT.booleanCast(((IFn)IsSeqFn.getRawRoot()).invoke(trigger))
                ? PersistentHashMap.create((ISeq)((IFn)SeqFn.getRawRoot()).invoke((ISeq)trigger))
                : trigger;
        // start-offset is optional; when it is nil or false the event fires at GameTime itself.
        object startOffset = RT.get(triggerMap, StartOffsetKey);
        // hyperlinks is optional; map over nil gives an empty seq, and the open-hyperlink events
        // are built lazily when a consumer walks :events.
        object hyperlinks = RT.get(triggerMap, HyperlinksKey);
        // Example: GameTime 100, start-offset 5, idx 2 gives {:event-id :event-id/start-timer,
        // :timer-id [:timeline id 100 :triggers 2], :time-type :game-time, :time 105, :events
        // (...)}. Without start-offset, :time is 100. The index in the timer id keeps each trigger
        // of one start distinct.
        return
            (APersistentMap)
            RT.mapUniqueKeys
                (new object[]
                 {
                     EventIdKey, StartTimerEvent,
                     TimerIdKey, RT.vector(new object[] {TimelineKey, TimelineId, GameTime, TriggersKey, idx}),
                     TimeTypeKey, GameTimeKey,
                     TimeKey,
                     RT.booleanCast(startOffset)
                         ? ((IFn)PlusFn.getRawRoot()).invoke(GameTime, startOffset)
                         : GameTime,
                     EventsKey,
                     ((IFn)MapFn.getRawRoot()).invoke
                         (((IObj)new HyperlinkEventFn()).withMeta
                              ((IPersistentMap)
                               RT.mapUniqueKeys
                                   (new object[]
                                    {
                                        LineKey, 15, ColumnKey, 40, SourceSpanKey,
                                        RT.mapUniqueKeys
                                            (new object[] {StartLineKey, 15, StartColumnKey, 40, EndLineKey, 17, EndColumnKey, 59})
                                    })), hyperlinks)
                 });
    }

    public override object invoke(object idx, object trigger)
    {
        return invokeTyped(idx, trigger);
    }

    /// <summary>
    /// Reports true only for arity 2, the (index, trigger) pair that map-indexed supplies.
    /// </summary>
    public override bool HasArity(int arity)
    {
        if (arity != 2)
        {
            return false;
        }

        return true;
    }
}

/// <summary>
/// Implements start-timeline: reads the clock function from the context and the timeline from the
/// args, builds one start-timer event per trigger plus an optional duration timer, and returns a db
/// transaction that stores the started timeline along with those events.
/// </summary>
public class StartTimelineFn : AFunction
{
    internal static Keyword EventIdKey;
    internal static Keyword StartLineKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword TimerIdsKey;
    internal static Keyword TimerIdKey;
    internal static Keyword StartAtKey;
    internal static Keyword EventsKey;
    internal static Keyword TimeKey;
    internal static Keyword EndColumnKey;
    internal static Keyword DurationKey;
    internal static Keyword StartTimerEvent;
    internal static Keyword StopTimelineEvent;
    internal static Keyword TriggersKey;
    internal static Keyword OpenHyperlinkEvent;
    internal static Keyword ColumnKey;
    internal static Keyword DbAssocInKey;
    internal static Keyword TimelineIdKey;
    internal static Keyword FGameTimeKey;
    internal static Keyword LineKey;
    internal static Keyword TimeTypeKey;
    internal static Keyword StartOffsetKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;
    internal static Keyword HyperlinkKey;
    internal static Keyword HyperlinksKey;
    internal static Keyword DbTxKey;
    internal static Keyword TimelineKey;
    internal static Keyword GameTimeKey;
    internal static Var ConjFn;
    internal static Var AssocFn;
    internal static Var SeqFn;
    internal static Var MapFn;
    internal static Var IsSeqFn;
    internal static Var PlusFn;
    internal static Var MapIndexedFn;

    static StartTimelineFn()
    {
        EventIdKey = Keyword.intern(null, "event-id");
        StartLineKey = Keyword.intern(null, "start-line");
        SourceSpanKey = Keyword.intern(null, "source-span");
        TimerIdsKey = Keyword.intern(null, "timer-ids");
        TimerIdKey = Keyword.intern(null, "timer-id");
        StartAtKey = Keyword.intern(null, "start-at");
        EventsKey = Keyword.intern(null, "events");
        TimeKey = Keyword.intern(null, "time");
        EndColumnKey = Keyword.intern(null, "end-column");
        DurationKey = Keyword.intern(null, "duration");
        StartTimerEvent = Keyword.intern("event-id", "start-timer");
        StopTimelineEvent = Keyword.intern("event-id", "stop-timeline");
        TriggersKey = Keyword.intern(null, "triggers");
        OpenHyperlinkEvent = Keyword.intern("event-id", "open-hyperlink");
        ColumnKey = Keyword.intern(null, "column");
        DbAssocInKey = Keyword.intern("db", "assoc-in");
        TimelineIdKey = Keyword.intern(null, "timeline-id");
        FGameTimeKey = Keyword.intern(null, "f-game-time");
        LineKey = Keyword.intern(null, "line");
        TimeTypeKey = Keyword.intern(null, "time-type");
        StartOffsetKey = Keyword.intern(null, "start-offset");
        EndLineKey = Keyword.intern(null, "end-line");
        StartColumnKey = Keyword.intern(null, "start-column");
        HyperlinkKey = Keyword.intern(null, "hyperlink");
        HyperlinksKey = Keyword.intern(null, "hyperlinks");
        DbTxKey = Keyword.intern(null, "db-tx");
        TimelineKey = Keyword.intern(null, "timeline");
        GameTimeKey = Keyword.intern(null, "game-time");
        ConjFn = RT.var("clojure.core", "conj");
        AssocFn = RT.var("clojure.core", "assoc");
        SeqFn = RT.var("clojure.core", "seq");
        MapFn = RT.var("clojure.core", "map");
        IsSeqFn = RT.var("clojure.core", "seq?");
        PlusFn = RT.var("clojure.core", "+");
        MapIndexedFn = RT.var("clojure.core", "map-indexed");
    }

    public StartTimelineFn()
    {
    }

    public APersistentMap invokeTyped(object context, object args)
    {
        // Context and args are each destructured the same way: a seq is rebuilt into a hash map,
        // and anything else is used as is.
        object contextMap =
            RT.booleanCast(((IFn)IsSeqFn.getRawRoot()).invoke(context))
                ? PersistentHashMap.create((ISeq)((IFn)SeqFn.getRawRoot()).invoke((ISeq)context))
                : context;
        // f-game-time has to be callable; it is invoked exactly once, a few lines below.
        object fGameTime = RT.get(contextMap, FGameTimeKey);
        object argsMap =
            RT.booleanCast(((IFn)IsSeqFn.getRawRoot()).invoke(args))
                ? PersistentHashMap.create((ISeq)((IFn)SeqFn.getRawRoot()).invoke((ISeq)args))
                : args;
        // Reads go through timelineMap, but the value later passed to assoc is this original
        // timeline.
        object timeline = RT.get(argsMap, TimelineKey);
        object timelineMap =
            RT.booleanCast(((IFn)IsSeqFn.getRawRoot()).invoke(timeline))
                ? PersistentHashMap.create((ISeq)((IFn)SeqFn.getRawRoot()).invoke((ISeq)timeline))
                : timeline;
        object timelineId = RT.get(timelineMap, TimelineIdKey);
        object triggers = RT.get(timelineMap, TriggersKey);
        object duration = RT.get(timelineMap, DurationKey);
        // A single clock read, so every trigger time and the duration end are measured from the
        // same now. If f-game-time is absent, the cast yields null and the invoke throws a
        // NullReferenceException.
        object now = ((IFn)fGameTime).invoke();
        // A fresh builder per call, because it holds this call's timeline id and start time in
        // instance fields that must not leak into another start.
        TimelineEventBuilderFn eventBuilder = new TimelineEventBuilderFn();
        eventBuilder.TimelineId = timelineId;
        eventBuilder.GameTime = now;
        // map-indexed applies the builder lazily with zero-based indexes, after source-location
        // metadata is attached to it, yielding one start-timer event per trigger in trigger order.
        // Nil triggers give an empty seq.
        object triggerEvents =
            ((IFn)MapIndexedFn.getRawRoot()).invoke
                (((IObj)eventBuilder).withMeta
                     ((IPersistentMap)
                      RT.mapUniqueKeys
                          (new object[]
                           {
                               LineKey, 10, ColumnKey, 21, SourceSpanKey,
                               RT.mapUniqueKeys
                                   (new object[] {StartLineKey, 10, StartColumnKey, 21, EndLineKey, 17, EndColumnKey, 73})
                           })), triggers);
        // A truthy duration (0 included) adds a timer that carries a stop-timeline event. conj on
        // the lazy seq prepends it. Example: now 1000, duration 30, two triggers gives the
        // duration timer first, with :time 1030 and :timer-id [:timeline id 1000 :duration], then
        // the two trigger timers. A nil or false duration leaves only the trigger events.
        object events =
            RT.booleanCast(duration)
                ? ((IFn)ConjFn.getRawRoot()).invoke
                      (triggerEvents,
                       RT.mapUniqueKeys
                           (new object[]
                            {
                                EventIdKey, StartTimerEvent,
                                TimerIdKey, RT.vector(new object[] {TimelineKey, timelineId, now, DurationKey}),
                                TimeTypeKey, GameTimeKey,
                                TimeKey, ((IFn)PlusFn.getRawRoot()).invoke(now, duration),
                                EventsKey,
                                RT.vector
                                    (new object[] {RT.mapUniqueKeys(new object[] {EventIdKey, StopTimelineEvent, TimelineIdKey, timelineId})})
                            }))
                : triggerEvents;
        // Lazy seq of each event's :timer-id, in the same order as events. stop-timeline later
        // reads these back to cancel the timers.
        object timerIds = ((IFn)MapFn.getRawRoot()).invoke(TimerIdKey, events);
        // The stored timeline gains :start-at now and :timer-ids; any existing values for those
        // keys are replaced.
        object startedTimeline = ((IFn)AssocFn.getRawRoot()).invoke(timeline, StartAtKey, now, TimerIdsKey, timerIds);
        // Result shape: {:db-tx [[:db/assoc-in [:timeline id] startedTimeline]], :events events}.
        // The same events value is both returned and the source of the stored timer ids.
        return
            (APersistentMap)
            RT.mapUniqueKeys
                (new object[]
                 {
                     DbTxKey, RT.vector
                                  (new object[]
                                   {
                                       RT.vector
                                           (new object[]
                                            {
                                                DbAssocInKey, RT.vector(new object[] {TimelineKey, timelineId}), startedTimeline
                                            })
                                   }), EventsKey, events
                 });
    }

    public override object invoke(object context, object args)
    {
        return invokeTyped(context, args);
    }

    /// <summary>
    /// Reports true only for arity 2, context and args.
    /// </summary>
    public override bool HasArity(int arity)
    {
        if (arity != 2)
        {
            return false;
        }

        return true;
    }
}

namespace a.perform
{
    /// <summary>
    /// Binds the start-timeline var in the timeline namespace to a new StartTimelineFn, and gives
    /// it arglists metadata showing [{:keys [f-game-time]} {:keys [timeline]}] along with its
    /// source position.
    /// </summary>
    public static class timeline_expr_0
    {
        public static void eval()
        {
            // RT.var finds the var in the namespace or interns it there, so this works on first
            // load and on reload.
            Var timelineVar = RT.var("nornerio.perform.timeline", "start-timeline");
            timelineVar.bindRoot(new StartTimelineFn());
            // setMeta replaces the var's whole metadata map rather than merging into it.
            timelineVar.setMeta
                ((IPersistentMap)
                 RT.mapUniqueKeys
                     (new object[]
                      {
                          Keyword.intern(null, "arglists"),
                          PersistentList.create
                              ((IList)
                               new object[]
                               {
                                   RT.vector
                                       (new object[]
                                        {
                                            RT.mapUniqueKeys
                                                (new object[]
                                                 {
                                                     Keyword.intern(null, "keys"),
                                                     RT.vector(new object[] {Symbol.intern(null, "f-game-time")})
                                                 }),
                                            RT.mapUniqueKeys
                                                (new object[]
                                                 {
                                                     Keyword.intern(null, "keys"),
                                                     RT.vector(new object[] {Symbol.intern(null, "timeline")})
                                                 })
                                        })
                               }), Keyword.intern(null, "source-span"),
                          RT.mapUniqueKeys
                              (new object[]
                               {
                                   Keyword.intern(null, "start-line"), 4, Keyword.intern(null, "start-column"), 2,
                                   Keyword.intern(null, "end-line"), 28, Keyword.intern(null, "end-column"), 23
                               }),
                          Keyword.intern(null, "column"), 2, Keyword.intern(null, "line"), 4,
                          Keyword.intern(null, "file"),
                          "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/perform-master/src/nornerio/perform/timeline.clj"
                      }));
        }
    }
}

/// <summary>
/// One-argument function mapping a timer id to a stop-timer event; StopTimelineFn applies it to
/// each stored timer id.
/// </summary>
public class StopTimerEventFn : AFunction
{
    internal static Keyword EventIdKey;
    internal static Keyword TimerIdKey;
    internal static Keyword StopTimerEvent;

    static StopTimerEventFn()
    {
        EventIdKey = Keyword.intern(null, "event-id");
        TimerIdKey = Keyword.intern(null, "timer-id");
        StopTimerEvent = Keyword.intern("event-id", "stop-timer");
    }

    public StopTimerEventFn()
    {
    }

    /// <summary>
    /// Example: id [:timeline 7 1000 :duration] gives {:event-id :event-id/stop-timer, :timer-id
    /// [:timeline 7 1000 :duration]}.
    /// </summary>
    public APersistentMap invokeTyped(object id)
    {
        return (APersistentMap)
            RT.mapUniqueKeys
                (new object[]
                 {
                     EventIdKey,
                     StopTimerEvent,
                     TimerIdKey,
                     id
                 });
    }

    public override object invoke(object id)
    {
        return invokeTyped(id);
    }

    /// <summary>
    /// Reports true only for arity 1.
    /// </summary>
    public override bool HasArity(int arity)
    {
        if (arity != 1)
        {
            return false;
        }

        return true;
    }
}

/// <summary>
/// Implements stop-timeline: looks up a running timeline by id, clears it from the db, and emits
/// stop events for its timers followed by a timeline-stop event carrying the end time.
/// </summary>
public class StopTimelineFn : AFunction
{
    internal static Keyword TimelineStopEvent;
    internal static Keyword EventIdKey;
    internal static Keyword StartLineKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword TimerIdsKey;
    internal static Keyword TimerIdKey;
    internal static Keyword EventsKey;
    internal static Keyword EndColumnKey;
    internal static Keyword StopTimerEvent;
    internal static Keyword ColumnKey;
    internal static Keyword DbAssocInKey;
    internal static Keyword TimelineIdKey;
    internal static Keyword FGameTimeKey;
    internal static Keyword LineKey;
    internal static Keyword EndAtKey;
    internal static Keyword TimelineIdToTimelineKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;
    internal static Keyword DbTxKey;
    internal static Keyword TimelineKey;
    internal static Var ConjFn;
    internal static Var AssocFn;
    internal static Var SeqFn;
    internal static Var MapVFn;
    internal static Var IsSeqFn;

    static StopTimelineFn()
    {
        TimelineStopEvent = Keyword.intern("event-id", "timeline-stop");
        EventIdKey = Keyword.intern(null, "event-id");
        StartLineKey = Keyword.intern(null, "start-line");
        SourceSpanKey = Keyword.intern(null, "source-span");
        TimerIdsKey = Keyword.intern(null, "timer-ids");
        TimerIdKey = Keyword.intern(null, "timer-id");
        EventsKey = Keyword.intern(null, "events");
        EndColumnKey = Keyword.intern(null, "end-column");
        StopTimerEvent = Keyword.intern("event-id", "stop-timer");
        ColumnKey = Keyword.intern(null, "column");
        DbAssocInKey = Keyword.intern("db", "assoc-in");
        TimelineIdKey = Keyword.intern(null, "timeline-id");
        FGameTimeKey = Keyword.intern(null, "f-game-time");
        LineKey = Keyword.intern(null, "line");
        EndAtKey = Keyword.intern(null, "end-at");
        TimelineIdToTimelineKey = Keyword.intern(null, "timeline-id->timeline");
        EndLineKey = Keyword.intern(null, "end-line");
        StartColumnKey = Keyword.intern(null, "start-column");
        DbTxKey = Keyword.intern(null, "db-tx");
        TimelineKey = Keyword.intern(null, "timeline");
        ConjFn = RT.var("clojure.core", "conj");
        AssocFn = RT.var("clojure.core", "assoc");
        SeqFn = RT.var("clojure.core", "seq");
        MapVFn = RT.var("clojure.core", "mapv");
        IsSeqFn = RT.var("clojure.core", "seq?");
    }

    public StopTimelineFn()
    {
    }

    /// <summary>
    /// Only the untyped invoke exists here, because the result can be null when no timeline is
    /// found.
    /// </summary>
    public override object invoke(object context, object args)
    {
        object contextMap =
            RT.booleanCast(((IFn)IsSeqFn.getRawRoot()).invoke(context))
                ? PersistentHashMap.create((ISeq)((IFn)SeqFn.getRawRoot()).invoke((ISeq)context))
                : context;
        // timeline-id->timeline has to be callable, for example a map or a function; a missing key
        // makes the invoke below throw a NullReferenceException.
        object timelineIdToTimeline = RT.get(contextMap, TimelineIdToTimelineKey);
        object fGameTime = RT.get(contextMap, FGameTimeKey);
        object argsMap =
            RT.booleanCast(((IFn)IsSeqFn.getRawRoot()).invoke(args))
                ? PersistentHashMap.create((ISeq)((IFn)SeqFn.getRawRoot()).invoke((ISeq)args))
                : args;
        object timelineId = RT.get(argsMap, TimelineIdKey);
        // A nil or false lookup result makes the whole call return null, with no db change, no
        // events, and no clock read.
        object timeline = ((IFn)timelineIdToTimeline).invoke(timelineId);
        APersistentMap result;
        if (!RT.booleanCast(timeline))
        {
            result = null;
        }
        else
        {
            object timelineMap =
                RT.booleanCast(((IFn)IsSeqFn.getRawRoot()).invoke(timeline))
                    ? PersistentHashMap.create((ISeq)((IFn)SeqFn.getRawRoot()).invoke((ISeq)timeline))
                    : timeline;
            // These are the ids StartTimelineFn stored; nil timer-ids make mapv return [], leaving
            // just the timeline-stop event.
            object timerIds = RT.get(timelineMap, TimerIdsKey);
            // The db op writes nil at [:timeline id]. mapv builds a vector of stop-timer events in
            // timer-id order, and conj appends the timeline-stop event last. Example: two stored
            // ids give [stop-timer id1, stop-timer id2, {:event-id :event-id/timeline-stop,
            // :timeline (timeline with :end-at now)}]. This id differs from the
            // :event-id/stop-timeline that start-timeline schedules, so handlers must match each
            // one separately.
            result =
                (APersistentMap)
                RT.mapUniqueKeys
                    (new object[]
                     {
                         DbTxKey,
                         RT.vector
                             (new object[]
                              {
                                  RT.vector
                                      (new object[]
                                       {
                                           DbAssocInKey,
                                           RT.vector
                                               (new object[] {TimelineKey, timelineId}), null
                                       })
                              }), EventsKey,
                         ((IFn)ConjFn.getRawRoot()).invoke
                             (((IFn)MapVFn.getRawRoot()).invoke
                                  (((IObj)new StopTimerEventFn()).withMeta
                                       ((IPersistentMap)
                                        RT.mapUniqueKeys
                                            (new object[]
                                             {
                                                 LineKey, 34, ColumnKey, 19, SourceSpanKey,
                                                 RT.mapUniqueKeys
                                                     (new object[]
                                                      {StartLineKey, 34, StartColumnKey, 19, EndLineKey, 35, EndColumnKey, 42})
                                             })), timerIds),
                              RT.mapUniqueKeys
                                  (new object[]
                                   {
                                       EventIdKey, TimelineStopEvent, TimelineKey,
                                       ((IFn)AssocFn.getRawRoot()).invoke
                                           (timelineMap, EndAtKey, ((IFn)fGameTime).invoke())
                                   }))
                     });
        }

        return result;
    }

    /// <summary>
    /// Reports true only for arity 2, context and args.
    /// </summary>
    public override bool HasArity(int arity)
    {
        if (arity != 2)
        {
            return false;
        }

        return true;
    }
}

namespace a.perform
{
    /// <summary>
    /// Binds the stop-timeline var to a new StopTimelineFn and replaces its metadata with arglists
    /// [{:keys [timeline-id-&gt;timeline f-game-time]} {:keys [timeline-id]}] and its source
    /// position.
    /// </summary>
    public static class timeline_expr_1
    {
        public static void eval()
        {
            Var timelineVar = RT.var("nornerio.perform.timeline", "stop-timeline");
            timelineVar.bindRoot(new StopTimelineFn());
            timelineVar.setMeta
                ((IPersistentMap)
                 RT.mapUniqueKeys
                     (new object[]
                      {
                          Keyword.intern(null, "arglists"),
                          PersistentList.create
                              ((IList)
                               new object[]
                               {
                                   RT.vector
                                       (new object[]
                                        {
                                            RT.mapUniqueKeys
                                                (new object[]
                                                 {
                                                     Keyword.intern(null, "keys"),
                                                     RT.vector
                                                         (new object[]
                                                          {
                                                              Symbol.intern(null, "timeline-id->timeline"),
                                                              Symbol.intern(null, "f-game-time")
                                                          })
                                                 }),
                                            RT.mapUniqueKeys
                                                (new object[]
                                                 {
                                                     Keyword.intern(null, "keys"),
                                                     RT.vector(new object[] {Symbol.intern(null, "timeline-id")})
                                                 })
                                        })
                               }), Keyword.intern(null, "source-span"),
                          RT.mapUniqueKeys
                              (new object[]
                               {
                                   Keyword.intern(null, "start-line"), 30, Keyword.intern(null, "start-column"), 2,
                                   Keyword.intern(null, "end-line"), 38, Keyword.intern(null, "end-column"), 79
                               }),
                          Keyword.intern(null, "column"), 2, Keyword.intern(null, "line"), 30,
                          Keyword.intern(null, "file"),
                          "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/perform-master/src/nornerio/perform/timeline.clj"
                      }));
        }
    }
}

/// <summary>
/// Two-argument function that ignores args and calls the deps entry :db-kv with :timeline,
/// returning whatever that lookup gives. deps is read with RT.get directly, with no seq-to-map
/// step, and a missing :db-kv makes the invoke throw a NullReferenceException.
/// </summary>
public class TimelineFromDbFn : AFunction
{
    internal static Keyword DbKvKey;
    internal static Keyword TimelineKey;

    static TimelineFromDbFn()
    {
        DbKvKey = Keyword.intern(null, "db-kv");
        TimelineKey = Keyword.intern(null, "timeline");
    }

    public TimelineFromDbFn()
    {
    }

    public override object invoke(object deps, object args)
    {
        object dbKv = RT.get(deps, DbKvKey);
        return ((IFn)dbKv).invoke(TimelineKey);
    }

    public override bool HasArity(int arity)
    {
        if (arity != 2)
        {
            return false;
        }

        return true;
    }
}

/// <summary>
/// One-argument function that destructures deps like the functions above and returns the :db-kv
/// value wrapped in a one-element vector; a missing key gives [nil].
/// </summary>
public class DbKvVectorFn : AFunction
{
    internal static Keyword DbKvKey;
    internal static Var SeqFn;
    internal static Var IsSeqFn;

    static DbKvVectorFn()
    {
        DbKvKey = Keyword.intern(null, "db-kv");
        SeqFn = RT.var("clojure.core", "seq");
        IsSeqFn = RT.var("clojure.core", "seq?");
    }

    public DbKvVectorFn()
    {
    }

    /// <summary>
    /// Example: deps {:db-kv kv} gives [kv]; a seq such as (:db-kv kv) is first rebuilt into a map
    /// and gives the same result.
    /// </summary>
    public APersistentVector invokeTyped(object deps)
    {
        object depsMap =
            RT.booleanCast(((IFn)IsSeqFn.getRawRoot()).invoke(deps))
                ? PersistentHashMap.create((ISeq)((IFn)SeqFn.getRawRoot()).invoke((ISeq)deps))
                : deps;
        object dbKv = RT.get(depsMap, DbKvKey);
        return (APersistentVector)RT.vector(new object[] {dbKv});
    }

    public override object invoke(object deps)
    {
        return invokeTyped(deps);
    }

    public override bool HasArity(int arity)
    {
        if (arity != 1)
        {
            return false;
        }

        return true;
    }
}

/// <summary>
/// Two-argument function that ignores args and returns (partial get timelines): calling the result
/// with a key k gives (get timelines k), and an extra argument acts as get's default. With nil
/// timelines, every lookup gives nil or that default.
/// </summary>
public class GetTimelinesFn : AFunction
{
    internal static Keyword TimelinesKey;
    internal static Var PartialFn;
    internal static Var GetFn;

    static GetTimelinesFn()
    {
        TimelinesKey = Keyword.intern(null, "timelines");
        PartialFn = RT.var("clojure.core", "partial");
        GetFn = RT.var("clojure.core", "get");
    }

    public GetTimelinesFn()
    {
    }

    public override object invoke(object deps, object args)
    {
        object timelines = RT.get(deps, TimelinesKey);
        return ((IFn)PartialFn.getRawRoot()).invoke(GetFn.getRawRoot(), timelines);
    }

    /// <summary>
    /// Reports true only for arity 2, deps and args.
    /// </summary>
    public override bool HasArity(int arity)
    {
        if (arity != 2)
        {
            return false;
        }

        return true;
    }
}
