/*
 * Adapts the project's IHttpRequest/IHttpResponse protocol to BestHTTP and exposes it as awaitable
 * tasks. A request is first converted into an HTTPRequest carrying its method, body, headers,
 * cookies and timeouts. Invoke then attaches a callback that completes a TaskCompletionSource from
 * the final request state, and sends the request. RequestDelegate goes straight through
 * RequestAsync, while RequestWithThrottleEnabled hands the request to one shared
 * HttpRequestThrottle whose invoker does the same conversion and Invoke. Both paths map the result
 * back to an HttpResponse holding only the status code and body bytes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BestHTTP;
using Components.NetworkDiagnosis;
using Nornerio.Protocol.HTTP;
using NetUtilities;

namespace Components.Network {
    public static class BestHttpProxy {
        /// <summary>
        /// Used when a request has no TimeoutOption of its own; ToHTTPRequest reads its
        /// connectTimeout and timeout fields.
        /// </summary>
        private static HttpTimeoutOption defaultTimeOutOption = new HttpTimeoutOption(TimeSpan.FromSeconds(5), TimeSpan.FromSeconds(15));

        private static HTTPMethods Convert(HttpMethod httpMethod)
        {
            switch (httpMethod) {
                case HttpMethod.Get: return BestHTTP.HTTPMethods.Get;
                case HttpMethod.Post: return BestHTTP.HTTPMethods.Post;
                case HttpMethod.Put: return BestHTTP.HTTPMethods.Put;
                // Any other method throws while the request is still being built, so nothing is
                // sent.
                default: throw new NotSupportedException($"Not Support Method:{httpMethod}");
            }
        }

        private static HTTPRequest ToHTTPRequest(this IHttpRequest req)
        {
            var result = new HTTPRequest(req.Uri, Convert(req.Method)) {
                RawData = req.Data,
            };
            var headers = req.Headers;
            var cookies = req.Cookies;

            if (headers != null) TypeUtility.ForEach(headers, h => { result.AddHeader(h.Key, h.Value); });
            if (cookies != null) {
                TypeUtility.ForEach(cookies, kv => result.Cookies.Add(new BestHTTP.Cookies.Cookie(kv.Key, kv.Value)));
            }

            // A null cookie collection turns BestHTTP cookie handling off; any non-null one, even
            // an empty one, turns it on.
            result.IsCookiesEnabled = cookies != null;

            var op = req.TimeoutOption ?? defaultTimeOutOption;
            result.ConnectTimeout = op.connectTimeout;
            result.Timeout = op.timeout;
            
            return result;
        }

        private static IHttpResponse ToIHttpResponse(this HTTPResponse resp)
        {
            return new HttpResponse(resp.StatusCode, resp.Data);
        }

        private static Task<HTTPResponse> Invoke(this HTTPRequest request, TaskCompletionSource<HTTPResponse> task, CancellationToken cancellationToken)
        {
            request.Callback = (originalRequest, response) => {
                // Once cancellation is requested, the callback returns without touching the task.
                if (cancellationToken.IsCancellationRequested) {
                    return;
                }

                switch (originalRequest.State) {
                    case HTTPRequestStates.Finished:
                        try {
                            task.SetResult(response);
                        } catch (Exception e) {
                            task.SetException(e);
                        }

                        break;
                    case HTTPRequestStates.Aborted:
                        task.SetCanceled();
                        break;
                    case HTTPRequestStates.ConnectionTimedOut:
                        task.SetException(new NetworkException(NetworkError.BadNetwork, $"HTTP连接超时"));
                        break;
                    case HTTPRequestStates.TimedOut:
                        task.SetException(new NetworkException(NetworkError.TimeOut, $"HTTP请求超时"));
                        break;
                    // Other final states fault the task with BestHTTP's own exception, or with a
                    // generic one naming the state when that exception is null.
                    default:
                        task.SetException(originalRequest.Exception ?? new Exception($"Unknown Error, state:{originalRequest.State}"));
                        break;
                }
            };

            request.Send();
            
            return task.Task;
        }
        
        /// <summary>
        /// If the request faults or is canceled, reading t.Result in the continuation throws an
        /// AggregateException, so the returned task faults instead of yielding a response.
        /// </summary>
        public static Task<IHttpResponse> RequestDelegate(IHttpRequest req) 
            => req.ToHTTPRequest().RequestAsync().ContinueWith(t => t.Result.ToIHttpResponse());
        
        /// <summary>
        /// Shared by every throttled call. Its invoker gets the request, completion source and
        /// token, then builds and sends the BestHTTP request through Invoke. It returns the request
        /// object, and the throttle keeps hold of the completion source.
        /// </summary>
        private static readonly HttpRequestThrottle _httpRequestThrottle = new HttpRequestThrottle() {
            throwInMs = 1000,
            replaceInMs = 2000,
            invoker = (r, t, c) => {
                var req = r.ToHTTPRequest();
                req.Invoke(t, c);
                return req;
            },
            eventLogger = acts => GA.Report(acts)
        };

        public static Task<IHttpResponse> RequestWithThrottleEnabled(IHttpRequest req) 
            => _httpRequestThrottle.In(req).ContinueWith(t => t.Result.ToIHttpResponse());

        /// <summary>
        /// RunContinuationsAsynchronously stops awaiting code from running inline where the
        /// callback completes the task. CancellationToken.None means the cancellation check in
        /// Invoke never fires on this path.
        /// </summary>
        public static Task<HTTPResponse> RequestAsync(this HTTPRequest request)
            => request.Invoke(new TaskCompletionSource<HTTPResponse>(TaskCreationOptions.RunContinuationsAsynchronously), CancellationToken.None);
    }
}
