// Stand-in for UnityEngine.AddressableAssets: a reference to an addressable asset by its GUID.
namespace UnityEngine.AddressableAssets
{
    [System.Serializable]
    public class AssetReference
    {
        public AssetReference() { }

        public AssetReference(string guid) { AssetGUID = guid; }

        public virtual string AssetGUID { get; set; }
    }
}
