namespace Nornerio.ResourceManager {
    public static class ResourceProviderBridge {
        /// <summary>The provider's Load as a ResourceProvider.</summary>
        public static ResourceProvider CreateResourceProvider(IResourceProvider provider) => provider.Load;
    }
}
