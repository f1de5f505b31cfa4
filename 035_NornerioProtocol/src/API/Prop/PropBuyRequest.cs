/*
 * Builds a pull request that buys a prop from a seed. The op is prop/buy. The args always carry
 * the seed id and carry the trade id only when one is given. The typed response is a single
 * Property.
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
    public class PropBuyRequest : APropServerRequest, ITypedDataResponse<Property>
    {
        /// <summary>
        /// A null tradeId becomes a null pair value, which FilterNullValue removes. A buy without a
        /// trade therefore sends only seed/id. The seed id is not filtered.
        /// </summary>
        public PropBuyRequest(
            Uri uri, 
            string seedId,
            Guid? tradeId,
            EVector pull, 
            string token, 
            AcceptType acceptType) 
            : base(
                uri, 
                Edn.Kw("prop", "buy") as EKeyword, 
                Edn.MapOf(new[]
                {
                    new Tuple<Edn, Edn>(Edn.Kw("seed", "id"), Edn.NewEString(seedId)),
                    new Tuple<Edn, Edn>(Edn.Kw("trade", "id"), tradeId == null ? null : Edn.NewEUuid(tradeId.Value)),
                }.FilterNullValue().ToArray()) as EMap, 
                pull, 
                token, 
                acceptType)
        {
        }
    }
}
