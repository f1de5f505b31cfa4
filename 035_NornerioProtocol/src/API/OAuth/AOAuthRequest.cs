/*
 * Base class for the OAuth endpoint requests. It passes every request part to ARestfulRequest
 * unchanged and gives all of them one shared status check. BindPhoneData is the nested phone
 * object that BindResult reads from the "phone" key.
 */
using System;
using System.Collections.Generic;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.ResponseProtocol;
using Nornerio.Protocol.RestfulAPI;

namespace Nornerio.Protocol.API.OAuth
{
    public abstract class AOAuthRequest : ARestfulRequest, IHttpResponseValidator
    {
        protected AOAuthRequest(Uri uri,
                                IDictionary<string, string> query,
                                HttpMethod method,
                                string data,
                                ContentType contentType,
                                string token,
                                AcceptType acceptType)
            : base(uri, query, method, data, contentType, token, acceptType)
        {
        }

        /// <summary>
        /// Validate is not virtual, so every subclass shares this check and none can override it.
        /// </summary>
        public Exception Validate(IHttpResponse response)
        {
            // Returns the shared helper's result unchanged, so its null or exception follows the
            // same convention TokenRequest uses.
            return ResponseValidationFailedException.BuildWhenStatusCodeNot200(response);
        }
    }

    public class BindPhoneData
    {
        /// <summary>
        /// The number is read from the "number" key inside the phone object.
        /// </summary>
        [CoreData.Pattern.CommField("number")] public string Number;
    }
}
