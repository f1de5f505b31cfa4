/*
 * Builds a pull request that recycles a prop. The op is prop/recycle and the args hold the prop id
 * plus an optional context map built by PropActionContext.ToEdn.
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
    public class PropRecycleRequest : APropServerRequest, ITypedDataResponse<Property>
    {
        /// <summary>
        /// The recycle/context key is omitted in two cases: when recycleContext is null, and when
        /// ToEdn returns null because every context field is unset. Only prop/id is then sent.
        /// </summary>
        public PropRecycleRequest(
            Uri uri, 
            Guid propId,
            PropActionContext recycleContext,
            EVector pull,
            string token,
            AcceptType acceptType) 
            : base(
                uri, 
                Edn.Kw("prop", "recycle") as EKeyword,
                Edn.MapOf(new[]
                {
                    new Tuple<Edn, Edn>(Edn.Kw("prop", "id"), Edn.NewEUuid(propId)),
                    new Tuple<Edn, Edn>(Edn.Kw("recycle", "context"), recycleContext?.ToEdn()),
                }.FilterNullValue().ToArray()) as EMap, 
                pull, 
                token, 
                acceptType)
        {
        }
    }
}
