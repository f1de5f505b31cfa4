using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.User
{
    /// <summary>
    /// A user's properties; bound to the keys the user property requests use.
    /// </summary>
    public partial class UserPropInfo
    {
        [CommField("user/name")] public string userName;
        [CommField("user/nick-name")] public string nickName;
    }
}
