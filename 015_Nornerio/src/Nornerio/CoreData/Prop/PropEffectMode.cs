using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Prop
{
    /// <summary>
    /// How a prop's panel presents it; Store shows it as the store does.
    /// </summary>
    public enum PropEffectMode
    {
        [CommField("prop.effect-mode/store")] Store,
    }
}
