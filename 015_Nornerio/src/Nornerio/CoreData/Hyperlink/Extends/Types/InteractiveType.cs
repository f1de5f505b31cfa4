using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Hyperlink.Extends.Types
{
    /// <summary>
    /// The kind of an interactive request; the bind name is the server's keyword, and a keyword of a kind this
    /// build does not know keeps the request as Unknown.
    /// </summary>
    public enum InteractiveType
    {
        [UnknownField] [CommField("interactive.type/unknown")] Unknown,
    }
}
