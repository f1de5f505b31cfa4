/*
 * Describes a request at the transport level. The body is already encoded as bytes, and headers
 * and cookies are key-value arrays, which can repeat a key.
 */
using System;
using System.Collections.Generic;

namespace Nornerio.Protocol.HTTP
{
    public interface IHttpRequest
    {
        Uri Uri { get; }
        HttpMethod Method { get; }
        byte[] Data { get; }
        KeyValuePair<string,string>[] Headers { get; }
        KeyValuePair<string, string>[] Cookies { get; }
        HttpTimeoutOption TimeoutOption { get; }
    }
}
