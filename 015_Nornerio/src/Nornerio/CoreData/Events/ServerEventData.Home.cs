namespace Nornerio.CoreData.Events
{
    /// <summary>An event the event server sent; the server events' part gives it its data.</summary>
    public partial class ServerEventData
    {
    }
}
