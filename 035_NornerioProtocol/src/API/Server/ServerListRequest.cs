/*
 * Builds the pull request that lists game servers. It declares a typed GameServerCommData array
 * response and its own status check, because it derives from APullRequest directly instead of from
 * APropServerRequest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nornerio.CoreData.Games;
using Nornerio.CoreData.Pattern;
using Nornerio.CoreData.Pattern.Extends;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.PullAPI;
using Nornerio.Protocol.ResponseProtocol;
using Robertluo; using static Robertluo.Edn;

namespace Nornerio.Protocol.API.Server
{
    public class ServerListRequest : APullRequest, ITypedDataResponse<GameServerCommData[]>, IHttpResponseValidatorWithParser
    {
        /// <summary>
        /// Each server type's bind name is parsed into an EDN keyword and collected into a vector
        /// under game/types. A null serverTypes makes ToVector return null, so the key is dropped.
        /// An empty sequence gives an empty vector, which is kept.
        /// </summary>
        public ServerListRequest(
            Uri uri,
            IEnumerable<ServerGameType> serverTypes,
            EVector pull,
            string token,
            AcceptType acceptType)
            : base(uri, 
                Edn.Kw("game-server", "list") as EKeyword,
                Edn.MapOf(
                    new Tuple<Edn, Edn>[]
                    {
                        new Tuple<Edn, Edn>(
                            Edn.Kw("game", "types"),
                            serverTypes?.Select(t => EdnHelper.ParseKw(t.GetBindName())).ToVector())
                    }.FilterNullValue().ToArray()) as EMap,
                pull,
                token,
                acceptType)
        {
        }

        /// <summary>
        /// Same rule as APropServerRequest.Validate: status 200 returns null, and any other status
        /// returns, without throwing, an ErrorRespException.
        /// </summary>
        public Exception Validate(IHttpResponse response, IParser parser)
        {
            return ErrorRespException.BuildWhenStatusCodeNot200(response, parser);
        }
    }
}
