/*
 * Holds the parts of a scroll view and the state ScrollViewSyncer passes from Sync to PostSync.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Nornerio.UI.Unity.BasicViews {
    public class ScrollView : APrefabView {
        public ImageView image;
        public MaskView viewPort;
        public ScrollRect scrollRect;

        /// <summary>
        /// Normalized position to restore once content is connected; null leaves the scroll
        /// position alone.
        /// </summary>
        public Vector2? scrollPosition;

        /// <summary>
        /// Set by Sync and cleared by PostSync, so connecting runs once per sync.
        /// </summary>
        public bool needPostSync;

        public ScrollbarView horizontalScrollbar;
        public ScrollbarView verticalScrollbar;

        /// <summary>
        /// Built anew on each read, binding the horizontal scrollbar view to the ScrollRect's
        /// horizontal switches.
        /// </summary>
        public ScrollbarDelegate HorizontalScrollbarDelegate => new() {
            View = horizontalScrollbar,
            SetEnabled = enable => scrollRect.horizontal = enable,
            SetVisibility = visibility => scrollRect.horizontalScrollbarVisibility = visibility,
        };

        public ScrollbarDelegate VerticalScrollbarDelegate => new() {
            View = verticalScrollbar,
            SetEnabled = enable => scrollRect.vertical = enable,
            SetVisibility = visibility => scrollRect.verticalScrollbarVisibility = visibility,
        };

        public struct ScrollbarDelegate {
            public Action<bool> SetEnabled;
            public Action<ScrollRect.ScrollbarVisibility> SetVisibility;
            public ScrollbarView View;
        }
    }
}
