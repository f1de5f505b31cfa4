/*
 * Builds the :user/property pull request that reads a user's properties. The argument map is
 * assembled from three possible entries: the target user, a store-take filter and a store-drop
 * filter. The entry array passes through FilterNullValue before MapOf turns it into the map. The
 * second constructor accepts a set of store types instead of filter maps. It wraps that set into
 * the take filter with BuildTypeFilter, passes a null drop filter and forwards everything to the
 * first constructor. For a null target user, ?.ToEString() yields a null value rather than
 * throwing.
 */
using System;
using System.Linq;
using Nornerio.CoreData.Pattern.Extends;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.PullAPI;
using Nornerio.Protocol.PullAPI.Processor;
using Nornerio.Protocol.ResponseProtocol;
using Robertluo; using static Robertluo.Edn;

namespace Nornerio.Protocol.API.Prop
{
    /// <summary>
    /// 得到用户属性请求
    /// </summary>
    public class UserPropertyRequest : APropServerRequest, ITypedDataResponse<CoreData.User.UserPropInfo>
    {
        /// <summary>
        /// 传递的过滤属性中，物品属性存储类型
        /// </summary>
        public UserPropertyRequest(Uri uri,
                                   string targetUser,
                                   EMap storeTake,
                                   EMap storeDrop,
                                   EVector pull,
                                   string token,
                                   AcceptType acceptType)
            : base(
            uri,
            Kw("user", "property") as EKeyword,
            MapOf(
                new[]
                    {
                        new Tuple<Edn, Edn>(Kw("target", "user"), targetUser?.ToEString()),
                        new Tuple<Edn, Edn>(Kw("store", "take"), storeTake),
                        new Tuple<Edn, Edn>(Kw("store", "drop"), storeDrop)
                    }
                    .FilterNullValue()
                    .ToArray()
            ) as EMap,
            pull,
            token,
            acceptType
        )
        { }

        /// <summary>
        /// 传递的过滤属性中，物品属性存储类型组合
        /// </summary>
        public UserPropertyRequest(Uri uri,
                                   string targetUser,
                                   ESet storeTakeTypes,
                                   EVector pull,
                                   string token,
                                   AcceptType acceptType)
            : this(uri, targetUser, BuildTypeFilter(storeTakeTypes), null, pull, token, acceptType)
        {
        }

        /// <summary>
        /// Wraps a store-type set as the take filter; for example, set S becomes the map
        /// {:store/type S}.
        /// </summary>
        private static EMap BuildTypeFilter(ESet storeTypes)
        {
            // With no set there is no filter, so the caller passes a null take value.
            if (storeTypes == null) return null;
            return MapOf(new Tuple<Edn, Edn>(Kw("store", "type"), storeTypes)) as EMap;
        }
    }
}
