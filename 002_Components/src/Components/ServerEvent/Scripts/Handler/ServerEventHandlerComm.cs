using System;
using System.Threading.Tasks;
using clojure.lang;
using Components.GlobalScene;
using Components.Topic;
using Nornerio.ClojureTool;
using Nornerio.CoreData.Events.Extends.Legacy;
using Nornerio.CoreData.Hyperlink;
using Nornerio.CoreData.Pattern.Clojure;
using UniRx;

namespace Components.ServerEvent.Scripts.Handler {
    /// <summary>
    /// Hands the server's events (ServerEventCommNew.EventStream) to the client system, as the
    /// {:event-id :new-sse-event :raw-str ..} events its basic-sse source reads; the global scene's controller
    /// is where the handlers reach the scene.
    /// </summary>
    public static partial class ServerEventHandlerComm {
        public static GlobalSceneController GlobalScene =>
            App.controllerHub.GetSceneController(SceneType.GlobalDefault) as GlobalSceneController;

        public static IDisposable Subscribe() =>
            ServerEventCommNew.EventStream.Subscribe(e => App.CljSystem.Dispatch(Clj.Map(
                Clj.Keyword("event-id"), Clj.Keyword("new-sse-event"), Clj.Keyword("raw-str"), Clj.PrnStr(e))));

        /// <summary>
        /// The app's system map of the basic-sse effects taken on this side: a legacy event (:new-legacy-sse-event)
        /// that tells a task's progress goes to the task list (TaskProgressUpdateTopic); an :ensure event's
        /// hyperlinks (:sync-hyperlink {:raw-event ..}) have the data they name synced, then
        /// {:event-id :hyperlink-synced :raw-event ..} opens them; when that data cannot be had, none opens and the
        /// failure is logged.
        /// </summary>
        public static object BuildContext() => Clj.Map(Clj.Keyword("effect-fns"), Clj.Map(
            Clj.Keyword("new-legacy-sse-event"), Clj.Fn((ctx, raw) => {
                if (raw.Get(Clj.Keyword("task", "prop-id")) != null)
                    _ = App.Topics.Publish(new TaskProgressUpdateTopic(raw.MapTo<TaskProgressEvent>()));
                return null;
            }),
            Clj.Keyword("sync-hyperlink"), Clj.Fn((ctx, v) => {
                _ = SyncHyperlinks(ctx, v.Get(Clj.Keyword("raw-event")));
                return null;
            })));

        private static async Task SyncHyperlinks(object ctx, object rawEvent) {
            try {
                for (var s = RT.seq(rawEvent.Get(Clj.Keyword("event", "when-received"))); s != null; s = s.next()) {
                    var type = s.first().Get(Clj.Keyword("hyperlink", "type")) as clojure.lang.Keyword;
                    if (type == null || HyperlinkTypeMapperAttribute.TypeOf(type.Namespace + "/" + type.Name) == null) continue;
                    var hyperlink = s.first().MapTo<IHyperlink>();
                    if (!App.dataUpdater.HitInDatabase(hyperlink)) await App.dataUpdater.SyncHyperlinkData(hyperlink).ToTask();
                }
                ((IFn)ctx.Get(Clj.Keyword("dispatch-event"))).invoke(Clj.Map(
                    Clj.Keyword("event-id"), Clj.Keyword("hyperlink-synced"), Clj.Keyword("raw-event"), rawEvent));
            } catch (Exception e) {
                e.LogException();
            }
        }
    }
}
