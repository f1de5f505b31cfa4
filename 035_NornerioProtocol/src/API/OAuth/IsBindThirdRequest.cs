/*
 * Checks whether an account has a third-party binding with an authenticated GET to /third-info.
 * The username and provider are sent as query parameters, and the response is read as a
 * BindResult.
 */
using System;
using System.Collections.Generic;
using Nornerio.CoreData.Authorization;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.ResponseProtocol;

namespace Nornerio.Protocol.API.OAuth
{
    public class IsBindThirdRequest : AOAuthRequest, ITypedDataResponse<BindResult>
    {
        public IsBindThirdRequest(string rootUrl, string accountName, ThirdOauthType thirdOauthType, string token)
            : base(new Uri(rootUrl + "/third-info"),
                   new Dictionary<string, string>
                   {
                       {"username", accountName},
                       {"provider", thirdOauthType.ToProvider()}
                   },
                   HttpMethod.Get,
                   null,
                   ContentType.Undefined,
                   token,
                   AcceptType.Json)
        { }
    }
}
