/*
 * Carries the Graphic that ImageSyncer replaces and updates.
 */
using UnityEngine.UI;

namespace Nornerio.UI.Unity.BasicViews {
    public class ImageView : RuntimeResourceView {
        public Graphic image;
    }
}
