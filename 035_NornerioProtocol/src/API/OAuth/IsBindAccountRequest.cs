/*
 * Checks whether an account is bound with a GET to /nornerio-info. The request's bind info is used
 * directly as the query dictionary rather than serialized into a body, and no token is sent.
 */
using System;
using Nornerio.CoreData.Authorization;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.ResponseProtocol;

namespace Nornerio.Protocol.API.OAuth
{
    public class IsBindAccountRequest : AOAuthRequest, ITypedDataResponse<BindResult>
    {
        public IsBindAccountRequest(string rootUrl, IBindRequest request)
            : base(new Uri(rootUrl + "/nornerio-info"),
                   request.BindRequestInfo(),
                   HttpMethod.Get,
                   null,
                   ContentType.Undefined,
                   null,
                   AcceptType.Json)
        { }
    }
}
