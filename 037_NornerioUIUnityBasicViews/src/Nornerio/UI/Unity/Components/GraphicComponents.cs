using System;
using System.Threading.Tasks;
using Nornerio.ClojureTool;
using Nornerio.ResourceManager;
using UnityEngine;
using UnityEngine.UI;
using Keyword = clojure.lang.Keyword;
using Object = UnityEngine.Object;

namespace Nornerio.UI.Unity.Components {
    public static class GraphicComponents {
        private static readonly Keyword KeyImage = Clj.Keyword("image");

        /// <summary>
        /// Loads the resource that the data's :image names through the provider and hands it to onLoaded, with
        /// whether it is external (an address with a scheme, such as a downloaded picture, which the view then
        /// owns). What onLoaded returns the view owns and releases later. No :image leaves the view as it is;
        /// a load overtaken by a newer one, or finishing after the view is destroyed, is dropped.
        /// </summary>
        public static void UpdateImagesInData(RuntimeResourceView view, object data, ResourceProvider resourceProvider,
            Func<object, bool, object> onLoaded) {
            var id = data.Get(KeyImage);
            if (id == null) {
                return;
            }

            _ = Load(view, id, resourceProvider, onLoaded);
        }

        private static async Task Load(RuntimeResourceView view, object id, ResourceProvider resourceProvider,
            Func<object, bool, object> onLoaded) {
            var load = view.BeginLoad();
            try {
                var res = await resourceProvider(id);
                if (view.IsLatestLoad(load)) {
                    view.Own(onLoaded(res, id is string s && s.Contains("://")));
                }
            } catch (Exception e) {
                Debug.LogError($"Failed to load image {id}: {e}");
            }
        }

        /// <summary>
        /// A sprite is shown by an Image and a texture by a RawImage: a graphic of the other kind is replaced on
        /// its object by one of the kind needed, with the same colour, raycast target and enabled state. Any
        /// other resource (none found) keeps the graphic.
        /// </summary>
        public static Graphic ReplaceGraphicByResource(Graphic graphic, object res) {
            var kind = res is Sprite ? typeof(Image) : res is Texture ? typeof(RawImage) : null;
            if (kind == null || kind.IsInstanceOfType(graphic)) {
                return graphic;
            }

            var go = graphic.gameObject;
            var (color, raycastTarget, enabled) = (graphic.color, graphic.raycastTarget, graphic.enabled);
            Object.DestroyImmediate(graphic);
            var replaced = (Graphic)go.AddComponent(kind);
            replaced.color = color;
            replaced.raycastTarget = raycastTarget;
            replaced.enabled = enabled;
            return replaced;
        }

        /// <summary>
        /// Shows res on the graphic (none when res is null, a blank graphic) and sets its :color and
        /// :raycast-target?. With def, a field missing from data takes its default (white, defaultRaycastTarget);
        /// without, the graphic keeps it. Returns what the view must release: an external resource.
        /// </summary>
        public static object UpdateGraphicWithResource(Graphic graphic, object data, object res, bool isExternal,
            bool defaultRaycastTarget, bool def) {
            switch (graphic) {
                case Image image:
                    image.sprite = res as Sprite;
                    break;
                case RawImage rawImage:
                    rawImage.texture = res as Texture;
                    break;
            }

            var color = data.Get(UIField.Color);
            if (color != null || def) {
                graphic.color = color.CastString().ToColor(Color.white);
            }

            var raycastTarget = data.Get(UIField.RaycastTarget);
            if (raycastTarget != null || def) {
                graphic.raycastTarget = raycastTarget.CastBool(defaultRaycastTarget);
            }

            return isExternal ? res : null;
        }
    }
}
