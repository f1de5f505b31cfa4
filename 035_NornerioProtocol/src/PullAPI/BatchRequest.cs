/*
 * Bundles several pull requests into one call whose op is op/batch. The sub-requests' core EDN
 * maps are carried under batch/ops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nornerio.Protocol.HTTP;
using Robertluo; using static Robertluo.Edn;

namespace Nornerio.Protocol.PullAPI
{
    public class BatchRequest : APullRequest
    {
        /// <summary>
        /// Only each sub-request's core content, meaning args plus op/name and op/pull, goes into
        /// the vector. Their own URIs, tokens and accept types are ignored in favour of this
        /// request's. Pull is null, so the batch body has no op/pull key.
        /// </summary>
        public BatchRequest(
            Uri uri, 
            IEnumerable<IPullRequest> requests,
            string token,
            AcceptType acceptType) 
            : base(
                uri,
                Edn.Kw("op", "batch") as EKeyword,
                Edn.MapOf(
                    new Tuple<Edn, Edn>(
                        Edn.Kw("batch", "ops"), 
                        Edn.VecOf(requests.Select(r => r.ToCoreContent()).ToArray()))) as EMap,
                null,
                token,
                acceptType)
        {
        }
    }
}
