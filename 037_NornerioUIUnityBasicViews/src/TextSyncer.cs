/*
 * Syncs a TMP text from data and resets the font to the default each time. Without a face image,
 * the text is updated directly. With one, the image is loaded through the resource provider, and
 * its sprite texture is passed to the text update; a resource that is not a sprite passes null.
 */
using Nornerio.ClojureTool;
using Nornerio.ResourceManager;
using Nornerio.UI.Unity.Anim;
using Nornerio.UI.Unity.Components;
using TMPro;
using UnityEngine;

namespace Nornerio.UI.Unity.BasicViews {
    public class TextSyncer : AUISyncer<TextView> {
        private readonly TMP_FontAsset _defaultFont;
        private readonly ResourceProvider _resourceProvider;

        public TextSyncer(TMP_FontAsset defaultFont, ResourceProvider resourceProvider) {
            _defaultFont = defaultFont;
            _resourceProvider = resourceProvider;
        }

        public override string SupportType => "text";

        public override void Sync(object data, TextView ui) {
            ui.text.font = _defaultFont;
            var faceData = data.Get(UIField.Face)?.Get(UIField.FaceImage);
            if (faceData == null) {
                TextComponents.UpdateText(ui.text, data, def: true);
                return;
            }

            GraphicComponents.UpdateImagesInData(
            ui, faceData, _resourceProvider,
            (faceRes, _) => {
                TextComponents.UpdateText(ui.text, data, (faceRes as Sprite)?.texture);
                return null;
            }
            );
        }
    }
}
