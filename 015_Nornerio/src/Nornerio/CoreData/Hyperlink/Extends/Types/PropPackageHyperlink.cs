using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Hyperlink.Extends.Types
{
    /// <summary>
    /// The quick prop package, refreshed for the prop propId.
    /// </summary>
    public class PropPackageHyperlink : IHyperlink
    {
        [CommField("prop-id")] public string propId;
    }
}
