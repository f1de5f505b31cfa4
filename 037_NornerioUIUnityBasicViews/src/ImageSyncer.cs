/*
 * Pushes image data onto an ImageView's Graphic, loading resources through a ResourceProvider; an
 * IResourceProvider is bridged to one.
 */
using Nornerio.ResourceManager;
using Nornerio.UI.Unity.Anim;
using Nornerio.UI.Unity.Components;

namespace Nornerio.UI.Unity.BasicViews {
    public class ImageSyncer : AUISyncer<ImageView> {
        private readonly ResourceProvider _resourceProvider;

        public ImageSyncer(ResourceProvider resourceProvider) {
            _resourceProvider = resourceProvider;
        }

        public ImageSyncer(IResourceProvider spriteProvider) : this(ResourceProviderBridge.CreateResourceProvider(spriteProvider)) { }

        public override string SupportType => "image";

        public override void Sync(object data, ImageView ui) {
            SyncInner(data, ui, false);
        }

        /// <summary>
        /// Shared with the input, mask and scroll syncers, which mostly pass true for
        /// defaultAsRaycastTarget; the plain Sync and the scrollbar background pass false. The
        /// graphic returned by ReplaceGraphicByResource is stored back on ui.image before being
        /// updated.
        /// </summary>
        internal void SyncInner(object data, ImageView ui, bool defaultAsRaycastTarget) {
            GraphicComponents.UpdateImagesInData(
            ui, data, _resourceProvider,
            (imageRes, isExternal) => {
                ui.image = GraphicComponents.ReplaceGraphicByResource(ui.image, imageRes);
                return GraphicComponents.UpdateGraphicWithResource(ui.image, data, imageRes, isExternal,
                defaultAsRaycastTarget, true);
            }
            );
        }
    }
}
