/*
 * Builds a pull request that generates a prop for a user from a seed. The op is prop/generate and
 * the args map holds user/name and seed/id as EDN strings.
 */
using System;
using Nornerio.CoreData.Prop;
using Nornerio.CoreData.SystemContext;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.ResponseProtocol;
using Robertluo; using static Robertluo.Edn;

namespace Nornerio.Protocol.API.Prop
{
    public class PropGenerateRequest : APropServerRequest, ITypedDataResponse<Property>
    {
        /// <summary>
        /// Neither value passes through FilterNullValue, so both keys are always present in the
        /// args, whatever the caller passes.
        /// </summary>
        public PropGenerateRequest(
            Uri uri, 
            string username,
            string seedId,
            EVector pull,
            string token,
            AcceptType acceptType) 
            : base(
                uri, 
                Edn.Kw("prop", "generate") as EKeyword,
                Edn.MapOf(
                    new Tuple<Edn, Edn>(Edn.Kw("user", "name"), Edn.NewEString(username)),
                    new Tuple<Edn, Edn>(Edn.Kw("seed", "id"), Edn.NewEString(seedId))) as EMap, 
                pull, 
                token, 
                acceptType)
        {
        }
    }
}
