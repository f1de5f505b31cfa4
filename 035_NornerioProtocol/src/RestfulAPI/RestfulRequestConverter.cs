/*
 * Turns a REST-style request into an HttpRequest. It encodes the string body as UTF-8, adds the
 * bearer, content-type and accept headers, and appends any query pairs to the URI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Nornerio.Protocol.HTTP;

namespace Nornerio.Protocol.RestfulAPI
{
    public static class RestfulRequestConverter
    {
        public static IHttpRequest ToHttpRequest(this IRestfulRequest request)
        {
            // A null Data becomes an empty byte array, so the body is never null.
            var httpData = Encoding.UTF8.GetBytes(request.Data ?? string.Empty);
            var httpHeaders = new[] 
            {
                new KeyValuePair<string, string>("Authorization", $"Bearer {request.Token}"),
                request.ContentType.ToHeaderKeyValue(),
                request.AcceptType.ToHeaderKeyValue(),
            };

            Uri uri;
            // The null-coalescing check treats both a null dictionary and an empty one as having
            // no query, so the URI is then used unchanged.
            if ((request.Query?.Count ?? 0) > 0)
            {
                // Only values are escaped, keys are not. For example, a pair with key q and value
                // "a b" becomes q=a%20b, and several pairs are joined with &.
                var query = string.Join("&", request.Query.Select(kv => $"{kv.Key}={Uri.EscapeDataString(kv.Value)}"));
                uri = new Uri($"{request.Uri}?{query}");
            }
            else
            {
                uri = request.Uri;
            }

            return new HttpRequest(
                uri,
                request.Method,
                httpData,
                httpHeaders,
                null,
                null);
        }
    }
}
