using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Prop
{
    /// <summary>How a prop looks, by the id of its appearance.</summary>
    public class PropertyAppearance
    {
        [CommField("appearance/id")] public string id;
    }
}
