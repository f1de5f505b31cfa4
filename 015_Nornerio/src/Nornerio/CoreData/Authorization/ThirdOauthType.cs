using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Authorization
{
    /// <summary>
    /// Third-party account providers; the bind name is the server's provider name.
    /// </summary>
    public enum ThirdOauthType
    {
        [CommField("wechat")] WeChat,
        [CommField("phone")] Phone
    }
}
