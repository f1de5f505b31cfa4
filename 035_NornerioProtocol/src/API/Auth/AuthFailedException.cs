/*
 * Represents an authentication failure as an exception, carrying the classified reason, the
 * server's text and the HTTP status code that produced it.
 */
using System;

namespace Nornerio.Protocol.API.Auth
{
    public class AuthFailedException : Exception
    {
        public ErrorReason Error { get; }
        /// <summary>
        /// Overrides the base Message, so the text set in the constructor is returned.
        /// </summary>
        public override string Message { get; }
        public int ResponseCode { get; }

        public AuthFailedException(ErrorReason error,string message,int respCode)
        {
            Error = error;
            Message = message;
            ResponseCode = respCode;
        }
    }
}
