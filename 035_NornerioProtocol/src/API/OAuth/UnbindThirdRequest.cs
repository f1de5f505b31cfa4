/*
 * Removes a third-party binding with an authenticated POST to /unbind. The JSON body comes from
 * the request's unbind info, and the response is read as an UnbindResult.
 */
using System;
using Nornerio.CoreData.Authorization;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.ResponseProtocol;

namespace Nornerio.Protocol.API.OAuth
{
    public class UnbindThirdRequest : AOAuthRequest, ITypedDataResponse<UnbindResult>
    {
        public UnbindThirdRequest(string rootUrl, IBindRequest request, string token)
            : base(new Uri(rootUrl + "/unbind"),
                   null,
                   HttpMethod.Post,
                   LitJson.JsonMapper.ToJson(request.UnbindRequestInfo()),
                   ContentType.Json,
                   token,
                   AcceptType.Json)
       {}
    }
}
