using System;
using clojure.lang;

namespace Nornerio.ClojureTool
{
    /// <summary>
    /// The app's handle (App.CljSystem) on a client system of nornerio.loop-frame: its context, dispatching events
    /// into it and listening to the events it runs.
    /// </summary>
    public class ClojureSystem
    {
        static readonly IFn ContextFn = RT.var("nornerio.loop-frame", "context");
        static readonly IFn DispatchFn = RT.var("nornerio.loop-frame", "dispatch!");
        static readonly IFn ListenFn = RT.var("nornerio.loop-frame", "listen!");

        /// <summary>The system map that mk-system made.</summary>
        public readonly object System;

        public ClojureSystem(object system) { System = system; }

        /// <summary>The context of the moment: every entry of the system maps, over the current db.</summary>
        public object Context => ContextFn.invoke(System);

        /// <summary>Runs the event (a map with :event-id) and every event that its effects give.</summary>
        public void Dispatch(object @event) => DispatchFn.invoke(System, @event);

        /// <summary>Calls listener with the context and each event of the id, until disposed.</summary>
        public IDisposable ListenEvent(Keyword eventId, Action<object, object> listener) =>
            ListenEvent(eventId, (ctx, e) => { listener(ctx, e); return null; });

        /// <summary>As above; what the listener returns is applied as effects ({:db-tx ...}, {:events ...}).</summary>
        public IDisposable ListenEvent(Keyword eventId, Func<object, object, object> listener) =>
            new Unlisten((IFn)ListenFn.invoke(System, eventId, Clj.Fn(listener)));

        sealed class Unlisten : IDisposable
        {
            readonly IFn stop;

            public Unlisten(IFn stop) { this.stop = stop; }

            public void Dispose() => stop.invoke();
        }
    }
}
