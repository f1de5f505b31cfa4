using System.Threading.Tasks;

namespace Nornerio.ResourceManager {
    /// <summary>
    /// Loads the resource (a Sprite, a Texture ...) that an id names; null when there is none.
    /// </summary>
    public delegate Task<object> ResourceProvider(object resourceId);
}
