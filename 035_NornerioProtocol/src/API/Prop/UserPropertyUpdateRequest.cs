/*
 * Builds the :user/update-property pull request that changes a user's properties. The argument map
 * pairs :user/name with the username, :user/addresses with the address vector and :user/games with
 * the game vector. These entries pass through FilterNullValue before MapOf, as in
 * UserPropertyRequest. The response has the same UserPropInfo type as the read request.
 */
using System;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.ResponseProtocol;
using Robertluo; using static Robertluo.Edn;
using Nornerio.Protocol.PullAPI;
using System.Linq;
using Nornerio.Protocol.PullAPI.Service;
using Nornerio.Protocol.PullAPI.Query;
using Nornerio.CoreData.Pattern;
using Nornerio.CoreData.Pattern.Extends;
using Nornerio.CoreData.Pattern.Comm;
using Nornerio.Protocol.PullAPI.Processor;

namespace Nornerio.Protocol.API.Prop
{
    /// <summary>
    /// 修改用户属性
    /// </summary>
    public class UserPropertyUpdateRequest : APropServerRequest, ITypedDataResponse<CoreData.User.UserPropInfo>
    {
        /// <summary>
        /// Unlike UserPropertyRequest, the username is wrapped with Edn.NewEString rather than a
        /// null-conditional ToEString call.
        /// </summary>
        public UserPropertyUpdateRequest(System.Uri uri,
                                         string username,
                                         EVector userAddresses,
                                         EVector userGames,
                                         EVector pull,
                                         string token,
                                         AcceptType acceptType)
            : base(
            uri,
            Kw("user", "update-property") as EKeyword,
            MapOf(new[]
                {
                    new Tuple<Edn, Edn>(Kw("user", "name"), Edn.NewEString(username)),
                    new Tuple<Edn, Edn>(Kw("user", "addresses"), userAddresses),
                    new Tuple<Edn, Edn>(Kw("user", "games"), userGames)
                }
                .FilterNullValue()
                .ToArray()) as EMap,
            pull,
            token,
            acceptType
        )
        { }
    }
}
