/*
 * Builds a pull request that lists seeds for sale. The op is seed/for-sale, the caller's EDN
 * selector goes under seed/selector, and the typed response is an array of PropertySeed.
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
    public class SeedForSaleRequest : APropServerRequest, ITypedDataResponse<PropertySeed[]>
    {
        /// <summary>
        /// The selector is any EDN value. Passing null drops the seed/selector entry, leaving an
        /// empty args map.
        /// </summary>
        public SeedForSaleRequest(
            Uri uri,
            Edn opSelector,
            EVector pull,
            string token,
            AcceptType acceptType) 
            : base(
                uri, 
                Edn.Kw("seed", "for-sale") as EKeyword,
                Edn.MapOf(new []
                {
                    new Tuple<Edn, Edn>(Edn.Kw("seed", "selector"), opSelector),
                }.FilterNullValue().ToArray()) as EMap, 
                pull, 
                token, 
                acceptType)
        {
        }
    }
}
