using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Hyperlink.Extends.Types
{
    /// <summary>
    /// The rank board rankId.
    /// </summary>
    public class RankBoardHyperlink : IHyperlink
    {
        [CommField("rank-id")] public string rankId;
    }
}
