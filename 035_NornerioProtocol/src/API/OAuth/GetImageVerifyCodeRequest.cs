using System;
using System.Collections.Generic;
using Nornerio.Protocol.HTTP;

namespace Nornerio.Protocol.API.OAuth
{
    /// <summary>
    /// Asks for a new image code under key, before login, so no token. The reply's body is the image; the code
    /// in it goes with the key in the requests it guards.
    /// </summary>
    public class GetImageVerifyCodeRequest : AOAuthRequest
    {
        public GetImageVerifyCodeRequest(string rootUrl, string key)
            : base(new Uri(rootUrl + "/image-code"),
                   new Dictionary<string, string> {{"key", key}},
                   HttpMethod.Get,
                   null,
                   ContentType.Undefined,
                   null,
                   AcceptType.Undefined)
        { }
    }
}
