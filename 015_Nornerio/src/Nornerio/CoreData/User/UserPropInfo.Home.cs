using Nornerio.CoreData.Pattern;
using Nornerio.CoreData.StoredItem;

namespace Nornerio.CoreData.User
{
    /// <summary>The user's gems, coins and stored items.</summary>
    public partial class UserPropInfo
    {
        [CommField("user/gem")] public long gem;
        /// <summary>The coins the user won, to exchange for wuxing.</summary>
        [CommField("user/coins")] public long coins;
        [CommField("user/items")] public UserItem[] items;
    }
}
