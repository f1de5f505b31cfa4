using System.Collections.Generic;

namespace Components.Avatar
{
    /// <summary>An avatar's parts, one of each category.</summary>
    public class AvatarItemSet
    {
        private readonly Dictionary<AvatarCategory, IAvatarItem> _items = new Dictionary<AvatarCategory, IAvatarItem>();

        public void SetItem(IAvatarItem item) => _items[item.category] = item;

        public IAvatarItem GetItem(AvatarCategory category) => _items.TryGetValue(category, out var item) ? item : null;

        public IEnumerable<IAvatarItem> Items => _items.Values;
    }
}
