using System.Threading.Tasks;

namespace Nornerio.ResourceManager {
    /// <summary>
    /// The app's resources by id: Load gives the resource an id names, or null when there is none.
    /// </summary>
    public interface IResourceProvider {
        Task<object> Load(object resourceId);
    }
}
