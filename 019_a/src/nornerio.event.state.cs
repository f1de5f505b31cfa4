/*
 * Sets up the nornerio.event.state namespace and defines its system function, which builds a state
 * holder from a config. Initialize runs expr_0 before expr_1, so the namespace is entered and
 * recorded as loaded before system is bound.
 */
using System;
using clojure.lang;

/// <summary>
/// nornerio.event.state: the state store of a stream app.
/// </summary>
public static class EventStateBootstrap
{
    public static void Initialize()
    {
        a.event_state_expr_0.eval();
        a.event_state_expr_1.eval();
    }
}

/// <summary>
/// (defn system [config] {:state (atom (:init-state config))})
/// </summary>
public class EventStateSystemFn : AFunction
{
    public override object invoke(object config)
    {
        // Every call makes a new Atom, so two systems built from one config never share state. A
        // config without :init-state gives an atom holding null.
        return RT.mapUniqueKeys(MkRecordHandlerFn.StateKeyword, new Atom(RT.get(config, Keyword.intern(null, "init-state"))));
    }

    /// <summary>
    /// Only the one-argument form is overridden, so only that arity is reported.
    /// </summary>
    public override bool HasArity(int arity) => arity == 1;
}

namespace a
{
    public static class event_state_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.event.state"));
            ((IFn)new GdNamespaceLoader()).invoke();
            // runInTransaction runs the updater inside an STM transaction and retries it if it
            // conflicts with another transaction.
            LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = Symbol.intern(null, "nornerio.event.state") });
        }
    }

    public static class event_state_expr_1
    {
        /// <summary>
        /// Replaces any earlier root of system, so running this again swaps in a new function
        /// object.
        /// </summary>
        public static void eval() => RT.var("nornerio.event.state", "system").bindRoot(new EventStateSystemFn());
    }
}
