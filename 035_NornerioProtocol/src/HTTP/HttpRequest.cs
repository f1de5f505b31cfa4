/*
 * Immutable-by-reference value object holding everything needed to send one HTTP call. The
 * converters build it with null cookies and a null timeout option, which the ResetCookies and
 * ResetTimeoutOption helpers can later replace.
 */
using System;
using System.Collections.Generic;

namespace Nornerio.Protocol.HTTP
{
    public class HttpRequest : IHttpRequest
    {
        public Uri Uri { get; }
        public HttpMethod Method { get; }
        /// <summary>
        /// The byte array and both pair arrays are kept as passed. A caller that changes them
        /// afterwards changes this request too.
        /// </summary>
        public byte[] Data { get; }
        public KeyValuePair<string, string>[] Headers { get; }
        public KeyValuePair<string, string>[] Cookies { get; }
        public HttpTimeoutOption TimeoutOption { get; }

        public HttpRequest(
            Uri uri,
            HttpMethod method,
            byte[] data,
            KeyValuePair<string, string>[] headers,
            KeyValuePair<string, string>[] cookies,
            HttpTimeoutOption timeoutOption)
        {
            Uri = uri;
            Method = method;
            Data = data;
            Headers = headers;
            Cookies = cookies;
            TimeoutOption = timeoutOption;
        }        
    }
}
