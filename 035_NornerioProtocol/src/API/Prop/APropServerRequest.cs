/*
 * Base for requests sent to the prop server. Every subclass hands its URI, op keyword, args map,
 * pull vector, token and accept type straight to the pull-request base. The only thing added here
 * is a shared check of the response status.
 */
using System;
using Nornerio.CoreData.Pattern.Extends;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.PullAPI;
using Nornerio.Protocol.ResponseProtocol;
using Robertluo; using static Robertluo.Edn;

namespace Nornerio.Protocol.API.Prop
{
    public abstract class APropServerRequest : APullRequest, IHttpResponseValidatorWithParser
    {
        protected APropServerRequest(
            Uri uri, 
            EKeyword op, 
            EMap args, 
            EVector pull, 
            string token, 
            AcceptType acceptType) 
            : base(uri, op, args, pull, token, acceptType)
        {
        }
        
        /// <summary>
        /// Returns the error rather than throwing it. Any status other than 200, including 201 or
        /// 204, yields an ErrorRespException, and 200 yields null.
        /// </summary>
        public Exception Validate(IHttpResponse response, IParser parser)
        {
            return ErrorRespException.BuildWhenStatusCodeNot200(response, parser);
        }
    }
}
