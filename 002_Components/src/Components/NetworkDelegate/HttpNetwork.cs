/*
 * Bridges Clojure request maps to BestHTTP and to a server-sent-events client. NetworkBridge turns
 * method keywords and content-type values into what BestHTTP expects. SSEDelegate uses it to open
 * an SseClient whose headers carry a freshly fetched user token and whose messages and errors go
 * to Clojure callbacks. Connection state changes are dispatched as Clojure events and also shown
 * in the network status banner on the Unity scheduler.
 */
using System;
using System.Collections.Generic;
using BestHTTP;
using BestHTTP.Cookies;
using clojure.lang;
using Components.NetworkDiagnosis;
using Components.ServerEvent;
using GameBase.Http;
using Keyword = clojure.lang.Keyword;

using static GameBase.Http.ObservableHttp;
using static Nornerio.ClojureTool.Clj;

namespace Components.NetworkDelegate {
    using UnityEngine;

    public static class NetworkBridge {
        public static HTTPMethods ToMethod(this Keyword keyword)
        {
            // Only post, get, put and delete are mapped; any other keyword throws
            // ArgumentOutOfRangeException.
            if (keyword == Keyword("post")) return HTTPMethods.Post;
            if (keyword == Keyword("get")) return HTTPMethods.Get;
            if (keyword == Keyword("put")) return HTTPMethods.Put;
            if (keyword == Keyword("delete")) return HTTPMethods.Delete;
            throw new ArgumentOutOfRangeException(nameof(keyword), $"Not support {keyword} for HTTPMethods");
        }

        public static string ToContentAndAcceptType(this object type)
        {
            // A string is taken as a full media type, while a keyword supplies only the subtype,
            // so :edn gives application/edn. Null and every other type fall through and throw,
            // which is why callers test for null first.
            switch (type) {
                case string stringAcceptType:
                    return stringAcceptType;
                case Keyword keyWordAcceptType:
                    return $"application/" + keyWordAcceptType.Name;
            }

            throw new ArgumentOutOfRangeException(nameof(type), $"Not support {type} for ContentType/Accept");
        }
    }

    public class SSEDelegate : AFn {
        private static readonly Keyword KeyUrl = Keyword("url");
        private static readonly Keyword KeyMethod = Keyword("method");
        private static readonly Keyword KeyAccept = Keyword("accept");
        private static readonly Keyword KeyOauthToken = Keyword("oauth-token");

        public override object invoke(object req, object fEvent, object fExp)
        {
            var url = Nornerio.ClojureTool.ClojureObjectConverter.CastString(Nornerio.ClojureTool.ClojureObjectConverter.Get(req, KeyUrl));
            var accept = Nornerio.ClojureTool.ClojureObjectConverter.Get(req, KeyAccept);
            // Without an accept value, acceptType stays null and the headers builder falls back to
            // ObservableHttp.ednReturnHeader.
            var acceptType = accept?.ToContentAndAcceptType();
            var method = Nornerio.ClojureTool.ClojureObjectConverter.CastKeyword(Nornerio.ClojureTool.ClojureObjectConverter.Get(req, KeyMethod)).ToMethod();

            var client = new SseClient(new SseRequest() {
                Url = url,
                HeartbeatTimeout = TimeSpan.FromSeconds(10),
                // 游戏消息需要进行认证，持久化连接需要能通过负载均衡，因此和GameBase.Http.JErr.ClusterRequest 的结构相似，
                // 通过同一个AuthServer认证后返回的token访问不同服务器上的不同endpoint
                RequestHeadersBuilder = async () => {
                    var contentAcceptHeader = acceptType == null
                        ? ObservableHttp.ednReturnHeader
                        : new System.Collections.Generic.KeyValuePair<string, string>("Accept", acceptType);
                    // The token is awaited each time headers are built, not captured once when
                    // invoke runs.
                    var token = await App.dataUpdater.GetUserTokenAsync();
                    return new[] {
                        contentAcceptHeader,
                        ObservableHttp.GetAuthHeader(token),
                    };
                },
                Method = method,
                // 根据服务器endpoint的配置确定是否压缩网络请求
                CompressResponse = false
            }, false).SetMessageProcessor(m => {
                ((IFn)fEvent).invoke(m);
            }).SetErrorProcessor(
                (m, e) => {
                    ((IFn)fExp).invoke(new ExceptionInfo(m, Map(Keyword("error"), m, Keyword("exception"), e)));
                });

            // The watcher first dispatches an sse-connection-state-change event with the old and
            // new states as lowercased keywords, so Reconnecting to Connected gives :reconnecting
            // and :connected.
            return client.SetConnectionStateChangeWatcher((o, n) => {
                App.CljSystem.Dispatch(Map(
                    Keyword("event-id"), Keyword("event-id", "sse-connection-state-change"),
                    Keyword("old"), Keyword(o.ToString().ToLower()),
                    Keyword("new"), Keyword(n.ToString().ToLower())
                ));
                // Banner changes run on the Unity scheduler. Only a move from Reconnecting to
                // Connected hides the banner and entering Reconnecting shows it; other transitions
                // leave it as it is.
                ViewComponents.Async.UnitySynchronizationContext.RunOnUnityScheduler(() => {
                    if (n == SseConnectionState.Connected && o == SseConnectionState.Reconnecting) {
                        App.viewModelPubsub.Publish(new Common.GameModel.View.NetworkStatusView.Model() {
                            Show = false
                        });
                    }
                    else if (n == SseConnectionState.Reconnecting) {
                        App.viewModelPubsub.Publish(new Common.GameModel.View.NetworkStatusView.Model() {
                            Show = true,
                            Tip = "与服务器连接断开，正在尝试重连...",
                        });
                    }
                });
            }).SetLogger(App.logger);
        }
    }
}
