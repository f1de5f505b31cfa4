using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Hyperlink.Extends.Types
{
    /// <summary>
    /// A letter: who sent it and its text.
    /// </summary>
    public class MessageContentsHyperlink : IHyperlink
    {
        [CommField("sender")] public string senderUser;
        [CommField("text")] public string textContent;
    }
}
