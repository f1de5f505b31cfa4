using System;
using System.Collections.Generic;
using System.Linq;
using GameBase.Http;
using Nornerio.CoreData.Pattern.Extends;
using Robertluo;

namespace Components.ServerEvent {
    /// <summary>
    /// Sends the client's events (actions, requests) to the app events server as the signed-in user: one EDN
    /// map of the key-values.
    /// </summary>
    public static partial class ClientSendEventComm {
        private const string EventApiUrl = "https://app.events.example/client-events";

        /// <summary>The server's reply, once, when subscribed to; a refusal or no network ends in the error.</summary>
        public static IObservable<string> SendEvent(params Tuple<Edn, Edn>[] keyValues) =>
            RootTokenComm.PostEdnRequest(EventApiUrl, Edn.MapOf(keyValues).ToString(), false, null);

        /// <summary>
        /// Sends the action at once: its :type, its :action/id (the id's keyword), the context's key-values and
        /// the extra ones. A failure is logged.
        /// </summary>
        public static IDisposable UploadAction(Edn action, string id, IEnumerable<Tuple<Edn, Edn>> context,
            params Tuple<Edn, Edn>[] extra) {
            var keyValues = new[] {
                new Tuple<Edn, Edn>(Keyword.Type, action),
                new Tuple<Edn, Edn>(Keyword.Action.Id, id.ParseKw()),
            }.Concat(context ?? Enumerable.Empty<Tuple<Edn, Edn>>()).Concat(extra);
            return SendEvent(keyValues.ToArray()).ForceRun();
        }
    }
}
