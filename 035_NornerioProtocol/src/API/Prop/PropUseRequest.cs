/*
 * Builds a pull request that uses a prop. The op is prop/use and the args hold the prop id plus an
 * optional action context. The typed response is a single Property.
 */
using System;
using System.Linq;
using Nornerio.CoreData.Games;
using Nornerio.CoreData.Prop;
using Nornerio.CoreData.SystemContext;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.PullAPI;
using Nornerio.Protocol.ResponseProtocol;
using Robertluo; using static Robertluo.Edn;

namespace Nornerio.Protocol.API.Prop
{
    public class PropUseRequest : APropServerRequest, ITypedDataResponse<Property>
    {
        /// <summary>
        /// The use/context key is omitted when useContext is null, or when its ToEdn returns null
        /// because no field is set. Otherwise it carries the nested EDN map from PropActionContext.
        /// </summary>
        public PropUseRequest(
            Uri uri, 
            Guid propId,
            PropActionContext useContext,
            EVector pull,
            string token,
            AcceptType acceptType) 
            : base(
                uri, 
                Edn.Kw("prop", "use") as EKeyword, 
                Edn.MapOf(new[]
                {
                    new Tuple<Edn, Edn>(Edn.Kw("prop", "id"), Edn.NewEUuid(propId)),
                    new Tuple<Edn, Edn>(Edn.Kw("use", "context"), useContext?.ToEdn()),
                }.FilterNullValue().ToArray()) as EMap, 
                pull, 
                token, 
                acceptType)
        {
        }
    }
}
