/*
 * Creates an account and binds it through a POST to /auto-reg. The body is the same JSON as in
 * BindThirdRequest, but the request is sent without a token.
 */
using System;
using Nornerio.CoreData.Authorization;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.ResponseProtocol;

namespace Nornerio.Protocol.API.OAuth
{
    public class CreateAccountAndBindRequest : AOAuthRequest, ITypedDataResponse<BindResult>
    {
        public CreateAccountAndBindRequest(string rootUrl, IBindRequest request)
            : base(new Uri(rootUrl + "/auto-reg"),
                   null,
                   HttpMethod.Post,
                   LitJson.JsonMapper.ToJson(request.BindRequestInfo()),
                   ContentType.Json,
                   null,
                   AcceptType.Json)
       { }
    }
}
