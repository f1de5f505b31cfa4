/*
 * Loads nornerio.perform in two steps. The first switches into the namespace, requires core,
 * timeline, timer and the hyperlink opener, and records the namespace as loaded. The second binds
 * system-map to the merge of the three required system maps plus one :event-fns map that ties each
 * perform event to its handler.
 */
using clojure.lang;

/// <summary>
/// nornerio.perform: joins the perform engine's namespaces (core, timeline, timer and the
/// hyperlink openers) into one system map, with the event each handler answers.
/// </summary>
public static class PerformBootstrap
{
    /// <summary>
    /// The order matters: perform_expr_4 reads the system-map and handler vars of core, timeline
    /// and timer, and these hold their values only after perform_expr_3's requires have run.
    /// </summary>
    public static void Initialize()
    {
        a.perform_expr_3.eval();
        a.perform_expr_4.eval();
    }
}

namespace a
{
    public static class perform_expr_3
    {
        public static void eval()
        {
            Symbol s(string name) => Symbol.intern(null, name);
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(s("nornerio.perform"));
            ((IFn)new GdNamespaceLoader
            {
                // The hyperlink opener has no alias and nothing here refers to it; it is listed
                // only so that it loads.
                Requires = new object[]
                {
                    RT.vector(s("nornerio.perform.core"), Keyword.intern(null, "as"), s("core")),
                    RT.vector(s("nornerio.perform.timeline"), Keyword.intern(null, "as"), s("timeline")),
                    RT.vector(s("nornerio.perform.timer"), Keyword.intern(null, "as"), s("timer")),
                    RT.vector(s("nornerio.perform.hyperlink-opener")),
                },
            }).invoke();
            // Runs only after every require succeeded, since a failing require throws before this
            // transaction starts.
            LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = s("nornerio.perform") });
        }
    }

    /// <summary>
    /// (def system-map (merge core/system-map timeline/system-map timer/system-map {:event-fns {...}})):
    /// the frame event (:real-time, :game-time) fires the timers that are due.
    /// </summary>
    public static class perform_expr_4
    {
        public static void eval()
        {
            object fn(string ns, string name) => RT.var(ns, name).getRawRoot();
            Keyword e(string name) => Keyword.intern("event-id", name);
            const string core = "nornerio.perform.core", timeline = "nornerio.perform.timeline", timer = "nornerio.perform.timer";
            // merge is shallow and later maps win. If core, timeline or timer carried an
            // :event-fns key, this final :event-fns map would replace it whole rather than join
            // it: a timer map holding {:event-fns {:x f}} would leave no :x in the result.
            RT.var("nornerio.perform", "system-map").bindRoot(((IFn)RT.var("clojure.core", "merge").getRawRoot()).invoke(
                fn(core, "system-map"), fn(timeline, "system-map"), fn(timer, "system-map"),
                RT.mapUniqueKeys(Keyword.intern(null, "event-fns"), RT.mapUniqueKeys(
                    e("start-perform"), fn(core, "start-perform"),
                    e("stop-perform"), fn(core, "stop-perform"),
                    e("register-timeline"), fn(core, "register-timeline"),
                    e("timeline-stop"), fn(core, "on-timeline-stop"),
                    e("start-timeline"), fn(timeline, "start-timeline"),
                    e("stop-timeline"), fn(timeline, "stop-timeline"),
                    e("start-timer"), fn(timer, "new-timer"),
                    e("stop-timer"), fn(timer, "stop-timer"),
                    e("frame"), fn(timer, "trigger-timer")))));
        }
    }
}
