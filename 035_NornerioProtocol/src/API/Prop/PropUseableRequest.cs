/*
 * Builds a pull request that lists the props usable for a target user. The op is prop/useable and
 * the typed response is an array of Property.
 */
using System;
using System.Linq;
using Nornerio.CoreData.Games;
using Nornerio.CoreData.Pattern.Extends;
using Nornerio.CoreData.Prop;
using Nornerio.CoreData.SystemContext;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.PullAPI;
using Nornerio.Protocol.ResponseProtocol;
using Robertluo; using static Robertluo.Edn;

namespace Nornerio.Protocol.API.Prop
{
    public class PropUseableRequest : APropServerRequest, ITypedDataResponse<Property[]>
    {
        /// <summary>
        /// A null username becomes a null value, which FilterNullValue drops. The args map is then
        /// sent with no target/user key at all.
        /// </summary>
        public PropUseableRequest(
            Uri uri, 
            string username,
            EVector pull,
            string token,
            AcceptType acceptType) 
            : base(
                uri, 
                Edn.Kw("prop", "useable") as EKeyword, 
                Edn.MapOf(new[]
                {
                    new Tuple<Edn, Edn>(Edn.Kw("target", "user"), username?.ToEString())
                }.FilterNullValue().ToArray()) as EMap, 
                pull, 
                token, 
                acceptType)
        {
        }
    }
}
