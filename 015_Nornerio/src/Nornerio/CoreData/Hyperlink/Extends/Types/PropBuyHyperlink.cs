using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Hyperlink.Extends.Types
{
    /// <summary>
    /// A purchase of the seed seedId.
    /// </summary>
    public class PropBuyHyperlink : IHyperlink
    {
        [CommField("seed-id")] public string seedId;
    }
}
