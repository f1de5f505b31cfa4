/*
 * Exception carrying a NetworkError code plus an optional message. Only the public constructor is
 * reachable from outside the class.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Nornerio.Protocol.HTTP
{
    [ExcludeFromCodeCoverage]
    public class NetworkException : Exception
    {
        public NetworkError Error { get; }
        /// <summary>
        /// Message overrides the base property with its own auto-property. It returns exactly what
        /// the public constructor stored, null included.
        /// </summary>
        public override string Message { get; }

        public NetworkException(NetworkError error, string message = null)
        {
            Error = error;
            Message = message;
        }

        private NetworkException() {}

        private NetworkException(string message)
            : base(message)
        {
        }

        private NetworkException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
