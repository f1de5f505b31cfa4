using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Prop
{
    /// <summary>
    /// The template items are generated or bought from.
    /// </summary>
    public partial class PropertySeed
    {
        [CommField("seed/id")] public string id;
        [CommField("seed/name")] public string name;
    }
}
