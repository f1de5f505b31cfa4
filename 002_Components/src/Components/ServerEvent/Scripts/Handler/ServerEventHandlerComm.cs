using System;
using Components.GlobalScene;
using Nornerio.ClojureTool;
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
    }
}
