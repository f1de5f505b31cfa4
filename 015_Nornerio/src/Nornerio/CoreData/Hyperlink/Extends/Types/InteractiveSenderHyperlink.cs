using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Hyperlink.Extends.Types
{
    /// <summary>
    /// An interactive prop sent to the player To, or, without one, shown where the position says.
    /// </summary>
    public class InteractiveSenderHyperlink : IHyperlink
    {
        [CommField("to")] public string To;
        [CommField("position")] public PositionHyperlink PositionHyperlink;
    }
}
