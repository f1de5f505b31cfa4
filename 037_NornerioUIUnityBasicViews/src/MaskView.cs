/*
 * Pairs a UI Mask with the ImageView synced as its mask graphic.
 */
using UnityEngine.UI;

namespace Nornerio.UI.Unity.BasicViews {
    public class MaskView : APrefabView {
        public ImageView image;
        public Mask mask;
    }
}
