using System;
using System.Collections.Generic;
using System.Linq;
using Components.DataCenter;
using Nornerio.CoreData.StoredItem;
using Nornerio.CoreData.User;

namespace Components.UserStoreInfo
{
    /// <summary>
    /// The stored items of a user that the app shows: those not expired, by kind (the host room and table
    /// decorations, honors, halos).
    /// </summary>
    public static class UserItemsExtension
    {
        private static readonly HashSet<StoredItemType> HostRoomTypes = new HashSet<StoredItemType>
        {
            StoredItemType.InteractableHostRoom, StoredItemType.RoomDecoration, StoredItemType.InteractableRoomDecoration,
            StoredItemType.TileBg, StoredItemType.Frame, StoredItemType.Audio, StoredItemType.AvatarEffect,
        };

        /// <summary>The items not expired now; none for a user without items.</summary>
        public static IEnumerable<UserItem> GetSafeItems(this UserPropInfo info)
        {
            var now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            return (info?.items ?? Array.Empty<UserItem>()).Where(i => i?.Seed != null && (i.expireAt == 0 || i.expireAt > now));
        }

        public static IEnumerable<UserItem> GetValidHostRoomItems(this UserPropInfo info, GlobalDataCenter db) =>
            info.GetSafeItems().Where(i => HostRoomTypes.Contains(i.Seed.Type));

        public static IEnumerable<UserItem> GetValidHonorItems(this UserPropInfo info, GlobalDataCenter db) =>
            info.GetSafeItems().Where(i => i.Seed.Type == StoredItemType.Honor);

        public static IEnumerable<UserItem> GetValidHaloItems(this UserPropInfo info, GlobalDataCenter db) =>
            info.GetSafeItems().Where(i => i.Seed.Type == StoredItemType.Halo);

        public static IEnumerable<UserItem> GetValidHonorItemsShowingOnAvatar(this UserPropInfo info, GlobalDataCenter db) =>
            info.GetValidHonorItems(db).Where(i => i.Seed.onAvatar);

        /// <summary>Of each kind, the item obtained last.</summary>
        public static UserItem[] FindNewestItemForEachType(this IEnumerable<UserItem> items) =>
            items.GroupBy(i => i.Seed.Type).Select(g => g.OrderByDescending(i => i.obtainedAt).First()).ToArray();
    }
}
