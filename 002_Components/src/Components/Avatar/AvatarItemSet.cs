using System.Collections.Generic;

namespace Components.Avatar
{
    /// <summary>A part of an avatar, in the slot its category names.</summary>
    public interface IAvatarItem
    {
        AvatarCategory category { get; }
    }

    /// <summary>A part drawn as a mesh with a material; an empty slot has neither id.</summary>
    public class AvatarMeshItem : IAvatarItem
    {
        public AvatarCategory category { get; set; }
        public string meshId { get; set; }
        public string matId { get; set; }
        public AvatarCharacter character { get; set; }
    }

    /// <summary>An avatar's parts, at most one per category.</summary>
    public partial class AvatarItemSet
    {
        readonly Dictionary<AvatarCategory, IAvatarItem> items = new Dictionary<AvatarCategory, IAvatarItem>();

        /// <summary>The part in the slot; an empty slot gives an empty mesh part of its category.</summary>
        public IAvatarItem this[AvatarCategory category] =>
            items.TryGetValue(category, out var item) ? item : new AvatarMeshItem { category = category };

        /// <summary>Puts the part in its category's slot, replacing the one there.</summary>
        public void SetItem(IAvatarItem item)
        {
            items[item.category] = item;
        }

        public AvatarItemSet Clone()
        {
            var copy = new AvatarItemSet();
            foreach (var item in items.Values) copy.SetItem(item);
            return copy;
        }
    }
}
