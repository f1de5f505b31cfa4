/*
 * Exception that keeps the whole response when a status check fails. It has no body parsing,
 * unlike ErrorRespException.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Nornerio.Protocol.HTTP;

namespace Nornerio.Protocol.ResponseProtocol
{
    [ExcludeFromCodeCoverage]
    public class ResponseValidationFailedException : Exception
    {
        public IHttpResponse Response { get; }

        public ResponseValidationFailedException(IHttpResponse response)
        {
            Response = response;
        }

        public static Exception BuildWhenStatusCodeNot200(IHttpResponse response)
        {
            // Status 200 returns null, and any other code returns a new exception wrapping the
            // response for the caller to throw.
            if (response.GetStatusCode() != 200)
            {
                return new ResponseValidationFailedException(response);
            }

            return null;
        }
    }
}
