/*
 * Sends a pull-style request to the property server with the operation keyword :system/info and no
 * argument map. The caller supplies the pull vector, token and accept type, and the response is
 * typed as SystemInfo.
 */
using System;
using Nornerio.CoreData.SystemContext;
using Nornerio.CoreData.Pattern.Comm;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.PullAPI;
using Nornerio.Protocol.ResponseProtocol;
using Robertluo; using static Robertluo.Edn;
using Nornerio.CoreData.Pattern;
using Nornerio.CoreData.Pattern.Extends;
using Nornerio.Protocol.PullAPI.Processor;

namespace Nornerio.Protocol.API.Prop
{
    public class SystemInfoRequest : APropServerRequest, ITypedDataResponse<SystemInfo>
    {
        public SystemInfoRequest(Uri uri,
                                 EVector pull,
                                 string token,
                                 AcceptType acceptType)
            : base(uri, Kw("system", "info") as EKeyword, null, pull, token, acceptType)
        { }
    }
}
