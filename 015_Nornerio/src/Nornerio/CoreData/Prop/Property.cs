using System;
using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Prop
{
    /// <summary>
    /// An item owned by a user, as the property server returns it.
    /// </summary>
    public partial class Property
    {
        [CommField("prop/id")] public Guid id;
        [CommField("seed/id")] public string seedId;
        [CommField("prop/effect-mode")] public PropEffectMode? effectMode;
    }
}
