/*
 * Response holding the third-party login URL, read from the "url" key.
 */
using Nornerio.CoreData.Pattern;

namespace Nornerio.Protocol.API.OAuth
{
    public class ThirdOauthUrlResult
    {
        [CommField("url")] public string Url;
    }
}
