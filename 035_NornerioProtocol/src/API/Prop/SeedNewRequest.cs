/*
 * Builds a pull request that creates seeds. The op is seed/new and the caller's seed vector is
 * carried in the args. The typed response is an array of PropertySeed.
 */
using System;
using Nornerio.CoreData.Prop;
using Nornerio.CoreData.SystemContext;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.PullAPI;
using Nornerio.Protocol.ResponseProtocol;
using Robertluo; using static Robertluo.Edn;

namespace Nornerio.Protocol.API.Prop
{
    public class SeedNewRequest : APropServerRequest, ITypedDataResponse<PropertySeed[]>
    {
        /// <summary>
        /// The seeds key is built with a null namespace, unlike the qualified keys of the other
        /// requests. The vector itself is not null-filtered.
        /// </summary>
        public SeedNewRequest(
            Uri uri, 
            EVector opSeeds, 
            EVector pull, 
            string token, 
            AcceptType acceptType) 
            : base(
                uri, 
                Edn.Kw("seed", "new") as EKeyword, 
                Edn.MapOf(new Tuple<Edn, Edn>(Edn.Kw((string) null, "seeds"), opSeeds)) as EMap, 
                pull, 
                token, 
                acceptType)
        {
        }
    }
}
