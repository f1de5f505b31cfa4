/*
 * Turns a pull request into an HTTP POST. The request's args, op and pull are merged into one EDN
 * map. That map is written as UTF-8 EDN text and sent with bearer, content and accept headers.
 */
using System;
using System.Text;
using Nornerio.Protocol.HTTP;
using Robertluo; using static Robertluo.Edn;

namespace Nornerio.Protocol.PullAPI
{
    public static class PullRequestConverter
    {
        internal static Edn ToCoreContent(this IPullRequest request)
        {
            // A null Args map is replaced with an empty map. The merged keys are then added to it,
            // which returns a new map each time. For example, Op prop/use and Pull [x] added to a
            // prop/id map give a map with prop/id, op/name and op/pull.
            var coreContent = (request.Args ?? (EMap)Edn.MapOf()).Item;
            if (request.Op != null)
            {
                coreContent = coreContent.Add(Edn.Kw("op", "name"), request.Op);
            }

            if (request.Pull != null)
            {
                coreContent = coreContent.Add(Edn.Kw("op", "pull"), request.Pull);
            }

            return Edn.NewEMap(coreContent);
        }

        public static IHttpRequest ToHttpRequest(this IPullRequest request)
        {
            // The body is always EDN text, so the Content-Type header is fixed to Edn, whatever
            // the AcceptType.
            var httpData = Encoding.UTF8.GetBytes(request.ToCoreContent().ToString());
            // With a null Token, interpolation yields the string "Bearer " followed by nothing.
            var httpHeaders = new[]
            {
                new System.Collections.Generic.KeyValuePair<string, string>("Authorization", $"Bearer {request.Token}"),
                ContentType.Edn.ToHeaderKeyValue(),
                request.AcceptType.ToHeaderKeyValue(),
            };

            return new HttpRequest(
                request.Uri,
                HttpMethod.Post,
                httpData,
                httpHeaders,
                null,
                null);
        }
    }
}
