namespace Nornerio.CoreData.SystemContext
{
    /// <summary>
    /// The property server's system info; its fields are chosen by the request's pull vector.
    /// </summary>
    public class SystemInfo
    {
    }
}
