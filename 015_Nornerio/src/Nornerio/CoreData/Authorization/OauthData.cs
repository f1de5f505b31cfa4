using System.Collections.Generic;

namespace Nornerio.CoreData.Authorization
{
    /// <summary>
    /// Token info as the text fields of the provider's JSON object.
    /// </summary>
    public class OauthData : IOauthData
    {
        public OauthData(ThirdOauthType provider, ThirdOauthAppType appType, Dictionary<string, string> fields)
        {
            Provider = provider;
            AppType = appType;
            Fields = fields;
        }

        public ThirdOauthType Provider { get; }
        public ThirdOauthAppType AppType { get; }
        public Dictionary<string, string> Fields { get; }
    }
}
