using System;
using Nornerio.ClojureTool;
using UniRx;

namespace Components.LocalEventSystem {
    /// <summary>
    /// The app's local event apps (nornerio.event), which answer the server-event queries when
    /// ObservableHttp.localEvent is on.
    /// </summary>
    public static class ExtendEvent {
        /// <summary>The apps made by nornerio.event/mk-apps that the queries read.</summary>
        public static object Apps;

        /// <summary>The printed state of the app named by the query's path ("team-task/bob").</summary>
        public static IObservable<string> GetEdn(string path) =>
            Observable.Defer(() => Observable.Return(Clj.PrnStr(Clj.Var("nornerio.event", "query").invoke(Apps, path))));
    }
}
