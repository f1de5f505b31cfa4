// Stand-in for BestHTTP's response: status, message, body and headers (names in lower case).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace BestHTTP
{
    public class HTTPResponse
    {
        public int StatusCode { get; }
        public string Message { get; }
        public byte[] Data { get; }
        public Dictionary<string, List<string>> Headers { get; }

        public HTTPResponse(int statusCode, string message, byte[] data, Dictionary<string, List<string>> headers)
        {
            StatusCode = statusCode;
            Message = message;
            Data = data;
            Headers = headers;
        }

        public bool HasHeaderWithValue(string headerName, string value) =>
            Headers.TryGetValue(headerName.ToLowerInvariant(), out var values) &&
            values.Any(v => string.Equals(v, value, StringComparison.OrdinalIgnoreCase));

        internal static Dictionary<string, List<string>> HeadersOf(HttpResponseMessage resp) =>
            resp.Headers.Concat(resp.Content.Headers).GroupBy(h => h.Key.ToLowerInvariant())
                .ToDictionary(g => g.Key, g => g.SelectMany(h => h.Value).ToList());
    }
}
