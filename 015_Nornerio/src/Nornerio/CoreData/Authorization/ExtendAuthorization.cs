using Nornerio.CoreData.Pattern.Extends;

namespace Nornerio.CoreData.Authorization
{
    /// <summary>
    /// The wire names of the authorization enums are their bind names.
    /// </summary>
    public static class ExtendAuthorization
    {
        public static string ToUriPath(this TokenRequestType type)
        {
            return type.GetBindName();
        }

        public static string ToProvider(this ThirdOauthType type)
        {
            return type.GetBindName();
        }

        public static string ToServerName(this ThirdOauthAppType type)
        {
            return type.GetBindName();
        }
    }
}
