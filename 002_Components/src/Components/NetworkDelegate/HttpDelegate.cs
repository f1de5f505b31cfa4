/*
 * Clojure-callable function that performs one HTTP request through BestHTTP and reports the
 * outcome through callbacks rather than a task. invoke takes a request map, a success function and
 * an error function. It reads url, method, query params, body, content type, accept, headers,
 * cookies, OAuth token and timeouts from the map, then builds, sends and returns an HTTPRequest.
 * When BestHTTP calls back, the response becomes a {:status :body} map and is routed to exactly
 * one of the two functions by request state and status code.
 */
using System;
using System.Linq;
using BestHTTP;
using BestHTTP.Cookies;
using clojure.lang;
using Components.NetworkDiagnosis;
using Nornerio.ClojureTool;
using Nornerio.Protocol.HTTP;
using static Nornerio.ClojureTool.Clj;
using static Nornerio.ClojureTool.ClojureObjectConverter;

namespace Components.NetworkDelegate {
    public class HttpDelegate : AFn {
        private static readonly Keyword KeyBody = Keyword("body");
        private static readonly Keyword KeyReason = Keyword("reason");
        private static readonly Keyword KeyUrl = Keyword("url");
        private static readonly Keyword KeyMethod = Keyword("method");
        private static readonly Keyword KeyQuery = Keyword("query-params");
        private static readonly Keyword KeyContentType = Keyword("content-type");
        private static readonly Keyword KeyAccept = Keyword("accept");
        private static readonly Keyword KeyHeaders = Keyword("headers");
        private static readonly Keyword KeyCookies = Keyword("cookies");
        private static readonly Keyword KeyOauthToken = Keyword("oauth-token");
        private static readonly Keyword KeyConnTimeout = Keyword("connection-timeout");
        private static readonly Keyword KeyReqTimeout = Keyword("connection-request-timeout");
        private static readonly Keyword KeyException = Keyword("exception");

        public override object invoke(object req, object fResp, object fExp)
        {
            var url = req.Get(KeyUrl).CastString();
            var method = req.Get(KeyMethod).CastKeyword();
            IPersistentMap queryParams = req.Get(KeyQuery).CastMap();
            var body = req.Get(KeyBody).CastString();
            var contentType = req.Get(KeyContentType);
            var accept = req.Get(KeyAccept);
            IPersistentMap headers = req.Get(KeyHeaders).CastMap();
            IPersistentMap cookies = req.Get(KeyCookies).CastMap();
            var oAuthToken = req.Get(KeyOauthToken).CastString();
            // Both timeouts are in milliseconds, with 10000 passed to CastLong as the default;
            // they are applied later through TimeSpan.FromMilliseconds.
            var connectTimeout = req.Get(KeyConnTimeout).CastLong(10000);
            var requestTimeout = req.Get(KeyReqTimeout).CastLong(10000);

            // Query params are appended as key=value pairs joined by '&'. Keys come from keyword
            // names and values are formatted as they are, so {:page 2} turns .../list into
            // .../list?page=2.
            if (queryParams != null && queryParams.count() > 0) {
                url += "?" + string.Join("&", queryParams.Cast<IMapEntry>().Select(kv =>
                    string.Format("{0}={1}", kv.key().CastKeyword().Name, kv.val())));
            }

            // ToMethod accepts only the post, get, put and delete keywords and throws for anything
            // else, before any request exists.
            var request = new HTTPRequest(new Uri(url), method.ToMethod());
            if (body != null) {
                // The body string is sent as UTF-8 bytes; without a body, RawData stays unset.
                request.RawData = System.Text.Encoding.UTF8.GetBytes(body);
            }

            if (headers != null) {
                foreach (IMapEntry kv in headers) {
                    request.AddHeader(kv.key().ToString(), kv.val().ToString());
                }
            }

            // Content-Type and Accept are added after the custom headers. A keyword such as :json
            // becomes application/json, and a string is used unchanged.
            if (contentType != null) {
                request.AddHeader("Content-Type", contentType.ToContentAndAcceptType());
            }

            if (accept != null) {
                request.AddHeader("Accept", accept.ToContentAndAcceptType());
            }

            // A present token is sent as a Bearer authorization header.
            if (oAuthToken != null) {
                request.AddHeader("authorization", "Bearer " + oAuthToken);
            }

            if (cookies != null) {
                foreach (IMapEntry kv in cookies) {
                    var cookie = new Cookie(kv.key().ToString(), kv.val().ToString());
                    request.Cookies.Add(cookie);
                }
            }

            // Cookie handling is enabled only when a cookies map was given, even an empty one.
            request.IsCookiesEnabled = cookies != null;

            request.ConnectTimeout = TimeSpan.FromMilliseconds(connectTimeout);
            request.Timeout = TimeSpan.FromMilliseconds(requestTimeout);

            request.Callback = (originalRequest, response) => {
                // A missing response, as after an abort or timeout, is reported with status -1.
                var statusCode = response != null ? response.StatusCode: -1;
                IPersistentMap resp = null;
                {
                    // If reading or decoding the body throws, the error is logged and resp stays
                    // null, so the callbacks can receive a null map.
                    try {
                        var data = response?.Data;
                        var stringBody = data != null ? System.Text.Encoding.UTF8.GetString(data) : null;
                        resp = Map(Keyword("status"), statusCode, Keyword("body"), stringBody);
                    } catch (Exception ep) {
                        ep.LogException();
                    }
                }
                switch (originalRequest.State) {
                    case HTTPRequestStates.Finished:
                        // Only status 200 counts as success. Any other finished status, including
                        // other 2xx codes, goes to the error function as a bad-response
                        // ExceptionInfo carrying the status/body map.
                        if (statusCode == 200) {
                            ((IFn)fResp).invoke(resp);
                        }
                        else {
                            ((IFn)fExp).invoke(new ExceptionInfo("bad-response", resp));
                        }

                        break;
                    // Each non-finished state produces an http-error ExceptionInfo whose map holds
                    // a :reason keyword and an :exception for the error function.
                    case HTTPRequestStates.Aborted: {
                        IPersistentMap extra = Map(
                            KeyReason, Keyword("aborted"),
                            KeyException, new Exception("Aborted"));
                        ((IFn)fExp).invoke(new ExceptionInfo("http-error", extra));
                        break;
                    }
                    case HTTPRequestStates.ConnectionTimedOut: {
                        IPersistentMap extra = Map(
                            KeyReason, Keyword("connection-timeout"),
                            KeyException, new NetworkException(NetworkError.BadNetwork, "HTTP连接超时"));
                        ((IFn)fExp).invoke(new ExceptionInfo("http-error", extra));
                        break;
                    }
                    case HTTPRequestStates.TimedOut: {

                        IPersistentMap extra = Map(
                            KeyReason, Keyword("request-timeout"),
                            KeyException, new NetworkException(NetworkError.BadNetwork, "HTTP请求超时"));
                        ((IFn)fExp).invoke(new ExceptionInfo("http-error", extra));
                        break;
                    }
                    // Unexpected states also record the state name, and :exception is null when
                    // BestHTTP supplied no exception.
                    default: {
                        IPersistentMap extra = Map(
                            KeyReason, Keyword("unknown-exception"),
                            Keyword("state"), originalRequest.State.ToString(),
                            KeyException, originalRequest.Exception);
                        ((IFn)fExp).invoke(new ExceptionInfo("http-error", extra));
                        break;
                    }
                }
            };
            request.Send();

            // The sent request is the function's return value.
            return request;
        }
    }
}
