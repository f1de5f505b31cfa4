using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Hyperlink.Extends.Types
{
    /// <summary>
    /// An effect shown at a position.
    /// </summary>
    public class EffectShowHyperlink : IHyperlink
    {
        [CommField("position")] public PositionHyperlink PositionHyperlink;
    }
}
