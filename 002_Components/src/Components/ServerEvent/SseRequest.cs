using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BestHTTP;

namespace Components.ServerEvent {
    /// <summary>
    /// What an SseClient opens and how: the URL and method, the headers built anew for each open,
    /// the silence after which it reconnects, whether it asks for a compressed response, and the
    /// reconnect delay in seconds with the step that grows it after each failed reopen.
    /// </summary>
    public class SseRequest {
        public string Url;
        public HTTPMethods Method = HTTPMethods.Get;
        public Func<Task<IEnumerable<KeyValuePair<string, string>>>> RequestHeadersBuilder;
        public TimeSpan? HeartbeatTimeout;
        public bool CompressResponse = true;
        public float ReconnectDelayInit = 1;
        public Func<float, float> ReconnectDelayIncFn = delay => Math.Min(delay * 2, 30);
    }
}
