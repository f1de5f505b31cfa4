using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BestHTTP;
using Nornerio.Protocol.HTTP;

namespace Components.NetworkDiagnosis {
    /// <summary>
    /// Holds back repeats of one request (same method, URL and body). A repeat within throwInMs of
    /// the last send is refused; a repeat within replaceInMs while the last one still runs replaces
    /// it: the last one is cancelled and aborted, and its task settled as cancelled. Anything else is
    /// sent through the invoker. eventLogger gets the name of each refusal and replacement.
    /// </summary>
    public class HttpRequestThrottle {
        public int throwInMs;
        public int replaceInMs;
        public Func<IHttpRequest, TaskCompletionSource<HTTPResponse>, CancellationToken, HTTPRequest> invoker;
        public Action<string> eventLogger;

        private readonly Dictionary<string, Sent> sent = new Dictionary<string, Sent>();

        private class Sent {
            public DateTime At;
            public HTTPRequest Request;
            public TaskCompletionSource<HTTPResponse> Task;
            public CancellationTokenSource Cancel;
        }

        public Task<HTTPResponse> In(IHttpRequest req)
        {
            var key = $"{req.Method} {req.Uri} {(req.Data == null ? "" : Convert.ToBase64String(req.Data))}";
            var now = DateTime.UtcNow;
            lock (sent) {
                if (sent.TryGetValue(key, out var last)) {
                    var since = (now - last.At).TotalMilliseconds;
                    if (since < throwInMs) {
                        eventLogger?.Invoke("HttpRequestThrottled");
                        return Task.FromException<HTTPResponse>(new InvalidOperationException($"{req.Method} {req.Uri} repeated after {since:0} ms"));
                    }

                    if (since < replaceInMs && !last.Task.Task.IsCompleted) {
                        eventLogger?.Invoke("HttpRequestReplaced");
                        last.Cancel.Cancel();
                        last.Request.Abort();
                        last.Task.TrySetCanceled();
                    }
                }

                var next = new Sent {
                    At = now,
                    Task = new TaskCompletionSource<HTTPResponse>(TaskCreationOptions.RunContinuationsAsynchronously),
                    Cancel = new CancellationTokenSource()
                };
                next.Request = invoker(req, next.Task, next.Cancel.Token);
                sent[key] = next;
                return next.Task.Task;
            }
        }
    }
}
