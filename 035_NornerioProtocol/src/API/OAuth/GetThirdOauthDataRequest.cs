/*
 * Asks the server for third-party token data with a GET to /third-token-info, using the code, the
 * open-app name and the provider as query parameters. The provider type and app type are stored
 * because parsing the response needs them. Parse hands the text, along with both types, to
 * OauthDataHelper, so the result type depends on the provider.
 */
using System;
using Nornerio.CoreData.Authorization;
using Nornerio.CoreData.Pattern.Extends;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.ResponseProtocol;
using System.Collections.Generic;
using Nornerio.CoreData.Pattern.Extends.Authorization;

namespace Nornerio.Protocol.API.OAuth
{
    public class GetThirdOauthDataRequest : AOAuthRequest, IDynamicDataResponse<IOauthData>
    {
        /// <summary>
        /// Stored only so that Parse can pass it to OauthDataHelper.Parse; the query string already
        /// carries its provider-name form.
        /// </summary>
        private readonly ThirdOauthType _type;
        private readonly ThirdOauthAppType _appType;

        public GetThirdOauthDataRequest(string rootUrl,
                                        ThirdOauthType type,
                                        string code,
                                        ThirdOauthAppType appType)
            : base(new Uri(rootUrl + "/third-token-info"),
                   new Dictionary<string, string>
                   {
                       {"code", code},
                       {"open-app", appType.ToServerName()},
                       {"provider", type.ToProvider()}
                   },
                   HttpMethod.Get,
                   null,
                   ContentType.Undefined,
                   null,
                   AcceptType.Json)
        {
            _type = type;
            _appType = appType;
        }

        /// <summary>
        /// The parser must be an IJsonParser; any other parser makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public IOauthData Parse(IParser parser, string response)
        {
            return OauthDataHelper.Parse((IJsonParser)parser, _type, response, _appType);
        }
    }
}
