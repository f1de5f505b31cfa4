// The UI context's assets in GlobalDefault (UIContextConfig): the prefab of each UI type the client system's UI data
// names, kept under an inactive object, with a blank default font and blank prop appearances.
using AppIntegrated;
using AppIntegrated.UIBridge;
using Nornerio.UI.Unity;
using Nornerio.UI.Unity.BasicViews;
using UnityEngine;

namespace UnityHost
{
    public static partial class Scenes
    {
        static void UIContextAssets()
        {
            var root = new GameObject("UI Prefabs", typeof(RectTransform));
            root.SetActive(false);
            var input = View<InputView>(root.transform, "input", true);
            input.inputField.textComponent = input.text.text;
            input.inputField.placeholder = input.placeholder.text;
            var config = View<UIContextConfig>(null, "UIContextConfig", true);
            Set(config, "prefabs", new APrefabView[]
            {
                View<NodeView>(root.transform, "node", true), View<TextView>(root.transform, "text", true),
                View<ImageView>(root.transform, "image", true), View<MaskView>(root.transform, "mask", true), input,
                View<ScrollView>(root.transform, "scroll-view", true), View<EntityPhotoView>(root.transform, "entity-photo", true),
                View<PropUIView>(root.transform, "prop-ui", true),
            });
        }
    }
}
