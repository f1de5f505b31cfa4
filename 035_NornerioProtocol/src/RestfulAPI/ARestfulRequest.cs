/*
 * Stores the parts of a REST-style call: the base URI, query pairs, method, a string body, body
 * content type, token and accept type. RestfulRequestConverter reads these to build the HTTP
 * request.
 */
using System;
using System.Collections.Generic;
using Nornerio.Protocol.HTTP;

namespace Nornerio.Protocol.RestfulAPI
{
    public abstract class ARestfulRequest : IRestfulRequest
    {
        /// <summary>
        /// Unlike pull requests, the method and content type are chosen per request. The body is
        /// plain text, not EDN.
        /// </summary>
        protected ARestfulRequest(
            Uri uri,
            IDictionary<string, string> query,
            HttpMethod method, 
            string data, 
            ContentType contentType, 
            string token,
            AcceptType acceptType)
        {
            Uri = uri;
            Query = query;
            Method = method;
            Data = data;
            ContentType = contentType;
            Token = token;
            AcceptType = acceptType;
        }

        public Uri Uri { get; }

        public IDictionary<string, string> Query { get; }

        public HttpMethod Method { get; }

        public string Data { get; }

        public ContentType ContentType { get; }

        public string Token { get; }

        public AcceptType AcceptType { get; }
    }
}
