/*
 * Parts of one scrollbar: the background image, the handle and the sliding area.
 */
using UnityEngine;

namespace Nornerio.UI.Unity.BasicViews {
    public class ScrollbarView : APrefabView {
        public ImageView image;
        public ImageView handle;
        public RectTransform slidingArea;
    }
}
