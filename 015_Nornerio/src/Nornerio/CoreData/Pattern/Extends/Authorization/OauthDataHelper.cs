using System.Collections.Generic;
using Nornerio.CoreData.Authorization;

namespace Nornerio.CoreData.Pattern.Extends.Authorization
{
    public static class OauthDataHelper
    {
        /// <summary>
        /// Every provider's token info is read as one flat JSON object.
        /// </summary>
        public static IOauthData Parse(IJsonParser parser, ThirdOauthType type, string response, ThirdOauthAppType appType)
        {
            return new OauthData(type, appType, parser.Parse<Dictionary<string, string>>(response));
        }
    }
}
