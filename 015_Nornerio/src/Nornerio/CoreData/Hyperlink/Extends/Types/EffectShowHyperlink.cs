using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Hyperlink.Extends.Types
{
    /// <summary>The kinds of effects a prop shows when sent.</summary>
    public enum EffectShowType
    {
        Normal,
        Interactive,
    }

    /// <summary>
    /// A hyperlink that shows a prop's effect, of a kind, at a position.
    /// </summary>
    public class EffectShowHyperlink : IHyperlink
    {
        [CommField("position")] public PositionHyperlink PositionHyperlink;
        public EffectShowType EffectShowType;
        /// <summary>The prop the effect shows.</summary>
        public string PropId;
    }
}
