using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Prop
{
    public partial class Property
    {
        [CommField("prop/id")] public string id;
        /// <summary>The seed the prop grew from, which decides how it looks.</summary>
        [CommField("seed/id")] public string seedId;
    }
}
