/*
 * Maps an AcceptType to the Accept header pair that PullRequestConverter and
 * RestfulRequestConverter put on outgoing requests.
 */
using System;
using System.Collections.Generic;

namespace Nornerio.Protocol.HTTP
{
    public static class AcceptHeaders
    {
        public static KeyValuePair<string, string> ToHeaderKeyValue(this AcceptType acceptType)
        {
            string headerValue;
            switch (acceptType)
            {
                // Undefined falls through to JSON, so an unset accept type asks for
                // application/json. Any value not listed throws NotImplementedException.
                case AcceptType.Undefined:
                case AcceptType.Json:
                    headerValue = "application/json";
                    break;
                case AcceptType.Edn:
                    headerValue = "application/edn";
                    break;
                default:
                    throw new NotImplementedException();
            }
            return new KeyValuePair<string, string>("Accept", headerValue);
        }
    }
}
