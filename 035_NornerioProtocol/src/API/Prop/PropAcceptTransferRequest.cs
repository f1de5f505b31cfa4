/*
 * Builds a pull request that accepts a transfer of one prop. The op is prop/accept-transfer and
 * the args hold the prop's Guid as an EDN uuid under prop/id.
 */
using System;
using Nornerio.CoreData.Prop;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.ResponseProtocol;
using Robertluo; using static Robertluo.Edn;

namespace Nornerio.Protocol.API.Prop
{
    public class PropAcceptTransferRequest : APropServerRequest, ITypedDataResponse<Property>
    {
        /// <summary>
        /// A Guid is a non-nullable value type, so the prop/id entry is always built from a
        /// concrete value.
        /// </summary>
        public PropAcceptTransferRequest(
            Uri uri, 
            Guid propId, 
            EVector pull,
            string token,
            AcceptType acceptType) 
            : base(
                uri, 
                Edn.Kw("prop", "accept-transfer") as EKeyword,
                Edn.MapOf(
                    new Tuple<Edn, Edn>(Edn.Kw("prop", "id"), Edn.NewEUuid(propId))) as EMap, pull, token, acceptType)
        {
        }
    }
}
