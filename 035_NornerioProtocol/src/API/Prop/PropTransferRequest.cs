/*
 * Builds a pull request that starts a transfer of one prop. The op is prop/transfer and the args
 * map holds only the prop's uuid under prop/id.
 */
using System;
using System.Linq;
using Nornerio.CoreData.Prop;
using Nornerio.CoreData.SystemContext;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.PullAPI;
using Nornerio.Protocol.ResponseProtocol;
using Robertluo; using static Robertluo.Edn;

namespace Nornerio.Protocol.API.Prop
{
    public class PropTransferRequest : APropServerRequest, ITypedDataResponse<Property>
    {
        /// <summary>
        /// The args array has a single entry built from a non-nullable Guid. It still goes through
        /// FilterNullValue, in the same pattern as the multi-entry requests.
        /// </summary>
        public PropTransferRequest(
            Uri uri, 
            Guid propId,
            EVector pull, 
            string token, 
            AcceptType acceptType) 
            : base(
                uri, 
                Edn.Kw("prop", "transfer") as EKeyword, 
                Edn.MapOf(new []
                {
                    new Tuple<Edn, Edn>(Edn.Kw("prop", "id"), Edn.NewEUuid(propId))
                }.FilterNullValue().ToArray()) as EMap, 
                pull, 
                token, 
                acceptType)
        {
        }
    }
}
