/*
 * Syncs a mask view. The mask graphic comes from the mask entry through ImageSyncer with raycast
 * on by default, and show-mask decides whether that graphic is drawn.
 */
using Nornerio.ClojureTool;
using Nornerio.UI.Unity.Components;
using UnityEngine.UI;

namespace Nornerio.UI.Unity.BasicViews {
    public class MaskSyncer : AUISyncer<MaskView> {
        private ImageSyncer _imageSyncer;

        public MaskSyncer(ImageSyncer imageSyncer) {
            _imageSyncer = imageSyncer;
        }

        public override string SupportType => "mask";

        public override void Sync(object data, MaskView ui) {
            _imageSyncer.SyncInner(data.Get(UIField.Mask), ui.image, true);
            ui.mask.showMaskGraphic = data.Get(UIField.ShowMask).CastBool();
        }
    }
}
