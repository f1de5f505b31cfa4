using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Components.Prop.View
{
    /// <summary>Shows the skybox of an addressable asset; the stored items and the bet levels give it one.</summary>
    public class StoredItemAddressableSkyboxConsumer : MonoBehaviour
    {
        /// <summary>The asset of the skybox shown, null before one is given.</summary>
        public AssetReference Current { get; private set; }

        public void ConsumeAsset(AssetReference asset)
        {
            Current = asset;
        }
    }
}
