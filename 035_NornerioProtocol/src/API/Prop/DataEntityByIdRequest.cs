/*
 * Builds a pull request whose op is data/entity-by-id and whose args map holds the caller's entity
 * id vector under the entity/id key.
 */
using System;
using Nornerio.CoreData.Pattern.Extends;
using Nornerio.Protocol.HTTP;
using Robertluo; using static Robertluo.Edn;

namespace Nornerio.Protocol.API.Prop
{
    public class DataEntityByIdRequest : APropServerRequest
    {
        /// <summary>
        /// The id vector is placed in the map as given. Unlike the filtered requests, a null vector
        /// is not dropped here.
        /// </summary>
        public DataEntityByIdRequest(
            Uri uri,
            EVector entityId,
            EVector pull, 
            string token, 
            AcceptType acceptType) 
            : base(
                uri, 
                Edn.Kw("data", "entity-by-id") as EKeyword, 
                Edn.MapOf(new Tuple<Edn, Edn>(Edn.Kw("entity", "id"), entityId)) as EMap,
                pull, 
                token, 
                acceptType)
        {
        }
    }
}
