/*
 * Asks the server to send an SMS verification code with a GET to /send-phone-token. The phone
 * number is the only query parameter, no token is sent, and the response is read as an
 * OauthResult.
 */
using System;
using System.Collections.Generic;
using Nornerio.CoreData.Authorization;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.ResponseProtocol;

namespace Nornerio.Protocol.API.OAuth
{
    public class SendSmsVerifyCodeRequest : AOAuthRequest, ITypedDataResponse<OauthResult>
    {
        public SendSmsVerifyCodeRequest(string rootUrl, string phoneNumber)
            : base(new Uri(rootUrl + "/send-phone-token"),
                   new Dictionary<string, string>
                   {
                       {"phone-number", phoneNumber},
                   },
                   HttpMethod.Get,
                   null,
                   ContentType.Undefined,
                   null,
                   AcceptType.Json)
        { }
    }
}
