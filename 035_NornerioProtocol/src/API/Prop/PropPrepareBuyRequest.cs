/*
 * Builds a pull request that prepares a purchase of a seed. The args pair the seed id with a fixed
 * prepare/type of trade/new.
 */
using System;
using Nornerio.CoreData.Prop;
using Nornerio.CoreData.SystemContext;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.ResponseProtocol;
using Robertluo; using static Robertluo.Edn;

namespace Nornerio.Protocol.API.Prop
{
    public class PropPrepareBuyRequest : APropServerRequest
    {
        /// <summary>
        /// Unlike PropBuyRequest, this class declares no ITypedDataResponse, so no result type is
        /// bound to it. The prepare type is hard-coded, not supplied by the caller.
        /// </summary>
        public PropPrepareBuyRequest(
            Uri uri, 
            string seedId,
            EVector pull, 
            string token, 
            AcceptType acceptType) 
            : base(
                uri, 
                Edn.Kw("prop", "prepare-buy") as EKeyword,
                Edn.MapOf(
                    new Tuple<Edn, Edn>(Edn.Kw("seed", "id"), Edn.NewEString(seedId)),
                    new Tuple<Edn, Edn>(Edn.Kw("prepare", "type"), Edn.Kw("trade", "new"))) as EMap,
                pull,
                token,
                acceptType)
        {
        }
    }
}
