namespace Nornerio.CoreData.Hyperlink.Extends.Types
{
    /// <summary>
    /// A real-time call.
    /// </summary>
    public class RealTimeCommunicationHyperlink : IHyperlink
    {
    }
}
