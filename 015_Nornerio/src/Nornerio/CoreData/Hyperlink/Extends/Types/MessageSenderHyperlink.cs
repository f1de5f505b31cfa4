namespace Nornerio.CoreData.Hyperlink.Extends.Types
{
    /// <summary>
    /// The chat entry to message a friend.
    /// </summary>
    public class MessageSenderHyperlink : IHyperlink
    {
    }
}
