/*
 * Gives copy-with-change helpers for IHttpRequest. Each returns a new HttpRequest carrying the
 * source request's values with one part replaced, leaving the source untouched.
 */
using System.Collections.Generic;

namespace Nornerio.Protocol.HTTP
{
    public static class HttpRequestExtensions
    {
        /// <summary>
        /// The result is always the concrete HttpRequest, whatever IHttpRequest implementation came
        /// in. The array and option references from the source are reused, not duplicated, so
        /// changing an array in one request shows in the other.
        /// </summary>
        public static IHttpRequest ResetHeaders(
            this IHttpRequest request, 
            KeyValuePair<string, string>[] headers)
        {
            // Headers are replaced wholesale, not merged. Authorization, Content-Type or Accept
            // pairs are lost unless they are in the new array.
            return new HttpRequest(
                request.Uri,
                request.Method,
                request.Data,
                headers,
                request.Cookies,
                request.TimeoutOption);
        }

        public static IHttpRequest ResetCookies(
            this IHttpRequest request,
            KeyValuePair<string, string>[] cookies)
        {
            return new HttpRequest(
                request.Uri,
                request.Method,
                request.Data,
                request.Headers,
                cookies,
                request.TimeoutOption);
        }

        public static IHttpRequest ResetTimeoutOption(
            this IHttpRequest request,
            HttpTimeoutOption timeoutOption)
        {
            return new HttpRequest(
                request.Uri,
                request.Method,
                request.Data,
                request.Headers,
                request.Cookies,
                timeoutOption);
        }
    }
}
