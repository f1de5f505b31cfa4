using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Hyperlink.Extends.Types
{
    /// <summary>
    /// Where an effect shows; Fly is the flight across the table.
    /// </summary>
    public class PositionHyperlink : IHyperlink
    {
        public enum PositionType
        {
            [CommField("position.type/none")] None,
            [CommField("position.type/fly")] Fly,
        }

        [CommField("position/type")] public PositionType PosType;
    }
}
