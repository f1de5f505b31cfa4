/*
 * Wraps incoming messages as an observable; each subscription replaces the message processor, and
 * unsubscribing disposes the client.
 */
using System;
using UniRx;
using Object = UnityEngine.Object;

namespace Components.ServerEvent {
    static class SseClientExtensions {
        public static IObservable<string> ToObservable(this SseClient client) {
            return Observable.Create<string>(obs => client.SetMessageProcessor(obs.OnNext));
        }

    }
}
