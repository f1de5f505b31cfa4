using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Hyperlink.Extends.Types
{
    /// <summary>
    /// A prop of the user's, with what opening it does and a text shown with it.
    /// </summary>
    public class PropHyperlink : IHyperlink
    {
        [CommField("prop-id")] public string propId;
        [CommField("action-when-open")] public ActionWhenOpen ActionWhenOpen;
        [CommField("text")] public string text;
    }
}
