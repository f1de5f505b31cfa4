using System;
using System.Collections.Generic;
using System.Text;
using clojure.lang;
using Nornerio.ClojureTool;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.ResponseProtocol;
using UniRx;

namespace GameBase.Http
{
    /// <summary>
    /// Posts EDN requests to the app's services as the signed-in user, whose token (the client system's :oauth
    /// token) goes as a bearer header; the replies are JSON.
    /// </summary>
    public static class RootTokenComm
    {
        /// <summary>The transport the requests go through, which the start sets.</summary>
        public static HttpRequire Require;

        /// <summary>
        /// The reply's body, once, when the request is subscribed to; a reply other than 200, or no transport,
        /// ends in the error. isAbsoluteToken and the last flag are the callers' choices; the token sent is the
        /// same for all.
        /// </summary>
        public static IObservable<string> PostEdnRequest(string url, string body, bool isAbsoluteToken, HttpTimeoutOption timeoutOption, bool forceRun = false) =>
            Observable.Create<string>(observer =>
            {
                Run();
                return Disposable.Empty;

                async void Run()
                {
                    string reply;
                    try
                    {
                        reply = await Send(url, body, timeoutOption);
                    }
                    catch (Exception e)
                    {
                        observer.OnError(e);
                        return;
                    }
                    observer.OnNext(reply);
                    observer.OnCompleted();
                }
            });

        private static async System.Threading.Tasks.Task<string> Send(string url, string body, HttpTimeoutOption timeoutOption)
        {
            if (Require == null) throw new InvalidOperationException("no HTTP transport");
            var token = ((IFn) App.CljSystem.Context.Get(Clj.Keyword("f-token"))).invoke(Clj.Keyword("oauth"));
            var request = new HttpRequest(new Uri(url), HttpMethod.Post, Encoding.UTF8.GetBytes(body), new[]
            {
                new KeyValuePair<string, string>("Authorization", $"Bearer {token}"),
                ContentType.Edn.ToHeaderKeyValue(),
                AcceptType.Json.ToHeaderKeyValue(),
            }, null, timeoutOption);
            var response = await Require(request);
            var error = ResponseValidationFailedException.BuildWhenStatusCodeNot200(response);
            if (error != null) throw error;
            return Encoding.UTF8.GetString(response.GetContent() ?? Array.Empty<byte>());
        }
    }
}
