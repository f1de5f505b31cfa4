/*
 * Maps a ContentType to the Content-Type header pair. Pull requests always pass Edn here, while
 * restful requests pass their own ContentType.
 */
using System;
using System.Collections.Generic;

namespace Nornerio.Protocol.HTTP
{
    public static class ContentHeaders
    {
        public static KeyValuePair<string, string> ToHeaderKeyValue(this ContentType acceptType)
        {
            string headerValue;
            switch (acceptType)
            {
                // Undefined shares the form-urlencoded value, so a restful request with no content
                // type is sent as form data, not JSON.
                case ContentType.Undefined:
                case ContentType.FormUrlEncoded:
                    headerValue = "application/x-www-form-urlencoded";
                    break;
                case ContentType.Json:
                    headerValue = "application/json";
                    break;
                case ContentType.Edn:
                    headerValue = "application/edn";
                    break;
                // An enum value outside the listed cases throws NotImplementedException, so a new
                // ContentType member needs a case here before use.
                default:
                    throw new NotImplementedException();
            }
            return new KeyValuePair<string, string>("Content-Type", headerValue);
        }
    }
}
