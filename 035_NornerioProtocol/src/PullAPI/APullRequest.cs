/*
 * Stores the six parts of a pull-style call. PullRequestConverter reads them to build the EDN body
 * and the HTTP headers.
 */
using System;
using Nornerio.Protocol.HTTP;
using Robertluo; using static Robertluo.Edn;

namespace Nornerio.Protocol.PullAPI
{
    public abstract class APullRequest : IPullRequest
    {
        /// <summary>
        /// All values are kept as given, with no null checks. The converter adds op/name only when
        /// Op is set and op/pull only when Pull is set.
        /// </summary>
        protected APullRequest(Uri uri, EKeyword op, EMap args, EVector pull, string token, AcceptType acceptType)
        {
            Uri = uri;
            Op = op;
            Args = args;
            Pull = pull;
            Token = token;
            AcceptType = acceptType;
        }

        public Uri Uri { get; }

        public EKeyword Op { get;}

        public EMap Args { get;}

        public EVector Pull { get;}

        public string Token { get; }

        public AcceptType AcceptType { get; }        
    }
}
