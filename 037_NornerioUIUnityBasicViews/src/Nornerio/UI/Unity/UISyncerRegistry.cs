using System;
using System.Collections.Generic;
using System.Linq;
using Nornerio.ClojureTool;
using Nornerio.UI.Unity.Components;
using UnityEngine;

namespace Nornerio.UI.Unity {
    /// <summary>
    /// Syncs a tree of prefab views from UI data: a map with :type (the key of its prefab and of its syncer's
    /// SupportType), :id, :visibility, :position, :size, the fields of its type, and :children, a vector of such
    /// maps.
    /// </summary>
    public class UISyncerRegistry {
        private readonly Dictionary<string, APrefabView> _prefabs;
        private readonly Dictionary<string, IUISyncer> _syncers;

        /// <param name="prefabs">The prefab of each UI type; a type may have no syncer (a plain node).</param>
        public UISyncerRegistry(IReadOnlyDictionary<string, APrefabView> prefabs, params IUISyncer[] syncers) {
            _prefabs = prefabs.ToDictionary(p => p.Key, p => p.Value);
            _syncers = syncers.ToDictionary(s => s.SupportType);
        }

        /// <summary>
        /// Syncs view from data and returns it. A null view, or one of another type than the data's, is
        /// replaced by a new one made from the prefab under parent. The view is shown unless :visibility is
        /// false, placed by :position and :size where given, synced by its type's syncer, then its children are
        /// synced, then the syncer's PostSync runs.
        /// </summary>
        public APrefabView Sync(object data, Transform parent, APrefabView view = null) =>
            Sync(data, parent, view, data.Get(UIField.ID));

        private APrefabView Sync(object data, Transform parent, APrefabView view, object id) {
            var type = data.Get(UIField.Type).CastKeyword().Name;
            if (!_prefabs.TryGetValue(type, out var prefab)) {
                throw new ArgumentException($"No prefab for UI type {type}");
            }

            if (view == null || view.GetType() != prefab.GetType()) {
                if (view != null) {
                    UnityEngine.Object.Destroy(view.gameObject);
                }

                view = UnityEngine.Object.Instantiate(prefab, parent);
            }

            view.ID = id;
            view.gameObject.SetActive(data.Get(UIField.Visibility).CastBool(true));
            if (view.transform is RectTransform rectTransform) {
                rectTransform.UpdateRectTransform(data);
            }

            _syncers.TryGetValue(type, out var syncer);
            syncer?.Sync(data, view);
            SyncChildren(data.Get(UIField.Children), view);
            syncer?.PostSync(data, view);
            return view;
        }

        /// <summary>
        /// Each child map syncs the child view of the same ID (its :id, or else its index in :children), or a
        /// new one; child views made from data that no child map names any more are destroyed.
        /// </summary>
        private void SyncChildren(object children, APrefabView view) {
            var existing = view.transform.Cast<Transform>()
                .Select(t => t.GetComponent<APrefabView>())
                .Where(v => v != null && v.ID != null)
                .ToList();
            long index = 0;
            foreach (var child in children.CastEnumerable()) {
                var id = child.Get(UIField.ID) ?? index;
                index++;
                var old = existing.FirstOrDefault(v => Clj.Equiv(id, v.ID));
                existing.Remove(old);
                Sync(child, view.transform, old, id);
            }

            foreach (var stale in existing) {
                UnityEngine.Object.Destroy(stale.gameObject);
            }
        }
    }
}
