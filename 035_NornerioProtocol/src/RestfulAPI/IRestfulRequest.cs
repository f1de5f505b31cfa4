/*
 * REST request before encoding. The path URI and the query dictionary are kept apart, the body is
 * a string with its content type, and the request also carries an optional token and the expected
 * response format.
 */
using System;
using System.Collections.Generic;
using Nornerio.Protocol.HTTP;

namespace Nornerio.Protocol.RestfulAPI
{
    public interface IRestfulRequest
    {
        Uri Uri { get; }
        IDictionary<string, string> Query { get; }
        HttpMethod Method { get; }
        string Data { get; }
        ContentType ContentType { get; }
        string Token { get; }
        AcceptType AcceptType { get; }
    }
}
