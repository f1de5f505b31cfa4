using System.Collections.Generic;

namespace GameBase.Http {
    /// <summary>
    /// The headers the HTTP and SSE requests share.
    /// </summary>
    public static partial class ObservableHttp {
        public static readonly KeyValuePair<string, string> ednReturnHeader = new KeyValuePair<string, string>("Accept", "application/edn");

        public static KeyValuePair<string, string> GetAuthHeader(string token) => new KeyValuePair<string, string>("authorization", "Bearer " + token);
    }
}
