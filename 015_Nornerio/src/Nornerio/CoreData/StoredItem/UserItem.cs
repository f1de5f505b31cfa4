using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.StoredItem
{
    /// <summary>The kinds of stored items a user owns.</summary>
    public enum StoredItemType
    {
        None,
        [CommField("host-room")] InteractableHostRoom,
        [CommField("room-decoration")] RoomDecoration,
        [CommField("interactable-room-decoration")] InteractableRoomDecoration,
        [CommField("tile-bg")] TileBg,
        [CommField("frame")] Frame,
        [CommField("honor")] Honor,
        [CommField("audio")] Audio,
        [CommField("avatar-effect")] AvatarEffect,
        [CommField("halo")] Halo,
    }

    /// <summary>The template a stored item is made from.</summary>
    public class UserItemSeed
    {
        [CommField("seed/id")] public string id;
        [CommField("seed/type")] public string type;
        /// <summary>A honor item shows on the avatar.</summary>
        [CommField("seed/on-avatar?")] public bool onAvatar;

        public StoredItemType Type => StoredItemTypes.Parse(type);
    }

    /// <summary>A stored item the user owns; it is valid until it expires (0: never).</summary>
    public class UserItem
    {
        [CommField("item/id")] public string id;
        [CommField("item/seed")] public UserItemSeed Seed;
        /// <summary>When the user got it, epoch ms.</summary>
        [CommField("item/obtained-at")] public long obtainedAt;
        /// <summary>When it expires, epoch ms; 0 for never.</summary>
        [CommField("item/expire-at")] public long expireAt;
    }

    public static class StoredItemTypes
    {
        /// <summary>The type of the bind name; None for an unknown one.</summary>
        public static StoredItemType Parse(string name)
        {
            foreach (StoredItemType t in System.Enum.GetValues(typeof(StoredItemType)))
                if (Pattern.Extends.ExtendEnum.GetBindName(t) == name) return t;
            return StoredItemType.None;
        }
    }
}
