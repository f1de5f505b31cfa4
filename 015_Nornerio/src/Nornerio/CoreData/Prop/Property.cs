namespace Nornerio.CoreData.Prop
{
    /// <summary>
    /// An item owned by a user, as the property server returns it.
    /// </summary>
    public partial class Property
    {
    }
}
