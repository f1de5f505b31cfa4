/*
 * Pull-style request shape: an operation keyword, an EDN argument map, a pull vector, a token and
 * the accept type. It has no HTTP method or content type.
 */
using System;
using Robertluo; using static Robertluo.Edn;
using Nornerio.Protocol.HTTP;

namespace Nornerio.Protocol.PullAPI
{
    public interface IPullRequest
    {
        Uri Uri { get; }
        EKeyword Op { get; }
        EMap Args { get; }
        EVector Pull { get; }
        string Token { get; }
        AcceptType AcceptType { get; }
    }
}
