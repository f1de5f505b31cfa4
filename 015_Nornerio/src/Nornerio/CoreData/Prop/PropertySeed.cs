namespace Nornerio.CoreData.Prop
{
    /// <summary>
    /// The template items are generated or bought from.
    /// </summary>
    public class PropertySeed
    {
    }
}
