using System;
using System.Collections.Generic;
using System.Text;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.ResponseProtocol;
using UniRx;

namespace GameBase.Http {
    public static partial class ObservableHttp {
        public static readonly KeyValuePair<string, string> ednContentHeader = new KeyValuePair<string, string>("Content-Type", "application/edn");

        /// <summary>
        /// Whether the server-event queries are answered by the local event apps (ExtendEvent) instead of the
        /// server; off unless the app runs its events locally.
        /// </summary>
        public static bool localEvent;

        /// <summary>
        /// GETs url through the app's transport (RootTokenComm.Require), with the signed-in user's token when
        /// withToken; the body once, or the error of a reply other than 200.
        /// </summary>
        public static IObservable<string> GetJson(string url, bool withToken) =>
            Observable.Defer(() => Get(url, withToken).ToObservable());

        private static async System.Threading.Tasks.Task<string> Get(string url, bool withToken) {
            var headers = new List<KeyValuePair<string, string>> { AcceptType.Json.ToHeaderKeyValue() };
            if (withToken) headers.Add(GetAuthHeader(await App.dataUpdater.GetUserTokenAsync()));
            if (RootTokenComm.Require == null) throw new InvalidOperationException("no HTTP transport");
            var response = await RootTokenComm.Require(new HttpRequest(new Uri(url), HttpMethod.Get,
                Array.Empty<byte>(), headers.ToArray(), null, null));
            var error = ResponseValidationFailedException.BuildWhenStatusCodeNot200(response);
            if (error != null) throw error;
            return Encoding.UTF8.GetString(response.GetContent() ?? Array.Empty<byte>());
        }

        /// <summary>Runs the source with no one waiting for it; a failure is logged.</summary>
        public static IDisposable ForceRun<T>(this IObservable<T> source) =>
            source.Subscribe(_ => { }, e => e.LogException());
    }
}
