/*
 * Builds a pull request whose op is data/transact and whose args carry the caller's transaction
 * data vector under op/tx-data, passed through unfiltered.
 */
using System;
using Nornerio.CoreData.Pattern.Extends;
using Nornerio.Protocol.HTTP;
using Robertluo; using static Robertluo.Edn;

namespace Nornerio.Protocol.API.Prop
{
    public class DataTransactRequest : APropServerRequest
    {
        /// <summary>
        /// No typed response interface is declared, so callers get no Property result type from
        /// this request.
        /// </summary>
        public DataTransactRequest(
            Uri uri, EVector txData, 
            EVector pull, 
            string token, 
            AcceptType acceptType) 
            : base(
                uri, 
                Edn.Kw("data", "transact") as EKeyword, 
                Edn.MapOf(new Tuple<Edn, Edn>(Edn.Kw("op", "tx-data"), txData)) as EMap, 
                pull, 
                token, 
                acceptType)
        {
        }
    }
}
