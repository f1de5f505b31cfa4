/*
 * Fetches the provider's login URL with a GET to /third-login-url, sending the provider as the
 * only query parameter. The response is read into ThirdOauthUrlResult. The request carries no
 * token.
 */
using System;
using System.Collections.Generic;
using Nornerio.CoreData.Authorization;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.ResponseProtocol;

namespace Nornerio.Protocol.API.OAuth
{
    public class GetThirdOauthRequestUrlRequest : AOAuthRequest, ITypedDataResponse<ThirdOauthUrlResult>
    {
        public GetThirdOauthRequestUrlRequest(string rootUrl, ThirdOauthType thirdOauthType)
            : base(new Uri(rootUrl + "/third-login-url"),
                   new Dictionary<string, string> {{"provider", thirdOauthType.ToProvider()}},
                   HttpMethod.Get,
                   null,
                   ContentType.Undefined,
                   null,
                   AcceptType.Json)
        {
        }
    }
}
