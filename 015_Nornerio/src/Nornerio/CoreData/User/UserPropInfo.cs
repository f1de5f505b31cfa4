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
        /// <summary>The user's wuxing (the game's money) as the app keeps it.</summary>
        [CommField("user/wuxing")] public long wuxing;
    }
}
