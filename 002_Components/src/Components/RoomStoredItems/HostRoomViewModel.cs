using Nornerio.CoreData.StoredItem;

namespace Components.RoomStoredItems
{
    /// <summary>The host room's items shown at the table, and whether they are the player's own.</summary>
    public class HostRoomViewModel
    {
        public readonly UserItem[] Items;
        public readonly bool IsSelf;

        public HostRoomViewModel(UserItem[] items, bool isSelf)
        {
            Items = items;
            IsSelf = isSelf;
        }
    }
}
