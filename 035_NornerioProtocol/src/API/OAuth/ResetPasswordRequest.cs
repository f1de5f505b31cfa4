using System;
using System.Collections.Generic;
using Nornerio.CoreData.Authorization;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.ResponseProtocol;

namespace Nornerio.Protocol.API.OAuth
{
    /// <summary>
    /// Sets a new password for the account of the token, posted as JSON to /reset-password; only the status
    /// matters.
    /// </summary>
    public class ResetPasswordRequest : AOAuthRequest, ITypedDataResponse<OauthResult>
    {
        public ResetPasswordRequest(string rootUrl, string newPassword, string token)
            : base(new Uri(rootUrl + "/reset-password"),
                   null,
                   HttpMethod.Post,
                   LitJson.JsonMapper.ToJson(new Dictionary<string, string> {{"password", newPassword}}),
                   ContentType.Json,
                   token,
                   AcceptType.Json)
        { }
    }
}
