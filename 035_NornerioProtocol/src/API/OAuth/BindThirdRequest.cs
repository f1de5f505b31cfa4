/*
 * Binds a third-party identity with an authenticated POST to /bind. The JSON body is LitJson's
 * serialization of the bind request info, and the response is read as a BindResult.
 */
using System;
using Nornerio.CoreData.Authorization;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.ResponseProtocol;

namespace Nornerio.Protocol.API.OAuth
{
    public class BindThirdRequest : AOAuthRequest, ITypedDataResponse<BindResult>
    {
        public BindThirdRequest(string rootUrl, IBindRequest request, string token)
            : base(new Uri(rootUrl + "/bind"),
                   null,
                   HttpMethod.Post,
                   LitJson.JsonMapper.ToJson(request.BindRequestInfo()),
                   ContentType.Json,
                   token,
                   AcceptType.Json)
        { }
    }
}
