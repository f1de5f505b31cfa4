using Nornerio.ClojureTool;
using UnityEngine;

namespace Nornerio.UI.Unity.Components {
    public static partial class TransformComponents {
        /// <summary>
        /// Places the rect by :position [x y] (its anchored position) and :size [w h]. Given no position, it
        /// keeps its own, or with def goes to [0 0]; given no size, it keeps its own.
        /// </summary>
        public static void UpdateRectTransform(this RectTransform rectTransform, object data, bool def = false) {
            var position = data.Get(UIField.Position);
            if (position != null || def) {
                rectTransform.anchoredPosition = position.CastVector2();
            }

            var size = data.Get(UIField.Size);
            if (size != null) {
                rectTransform.sizeDelta = size.CastVector2();
            }
        }
    }
}
