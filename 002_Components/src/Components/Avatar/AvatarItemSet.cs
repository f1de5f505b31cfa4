using System.Collections.Generic;

namespace Components.Avatar
{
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

        /// <summary>The part in the slot, null for an empty slot.</summary>
        public IAvatarItem GetItem(AvatarCategory category) => items.TryGetValue(category, out var item) ? item : null;

        public IEnumerable<IAvatarItem> Items => items.Values;

        public AvatarItemSet Clone()
        {
            var copy = new AvatarItemSet();
            foreach (var item in items.Values) copy.SetItem(item);
            return copy;
        }
    }
}
