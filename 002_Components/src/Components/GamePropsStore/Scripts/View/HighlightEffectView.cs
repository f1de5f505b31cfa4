using System.Collections.Generic;
using System.Linq;
using Nornerio.CoreData.StoredItem;
using UnityEngine;

namespace Components.GamePropsStore.Scripts.View
{
    /// <summary>The highlight of a kind of the table's stored items: shown while the user has an item of its kind.</summary>
    public class HighlightEffectView : MonoBehaviour
    {
        private static readonly List<HighlightEffectView> Views = new List<HighlightEffectView>();

        [SerializeField] private StoredItemType itemType;

        private void Awake() => Views.Add(this);

        private void OnDestroy() => Views.Remove(this);

        /// <summary>Shows the highlight of each kind among the items, hides the others.</summary>
        public static void RefreshTableHighlight(IEnumerable<UserItem> items)
        {
            var types = new HashSet<StoredItemType>(items.Select(i => i.Seed.Type));
            foreach (var view in Views.Where(v => v != null)) view.gameObject.SetActive(types.Contains(view.itemType));
        }
    }
}
