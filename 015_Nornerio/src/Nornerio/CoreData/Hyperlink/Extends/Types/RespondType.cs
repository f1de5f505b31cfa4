using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Hyperlink.Extends.Types
{
    /// <summary>
    /// How an interactive request is answered; the bind name is the server's keyword, and a keyword this build
    /// does not know keeps the answer as Unknown.
    /// </summary>
    public enum RespondType
    {
        [UnknownField] [CommField("respond.type/unknown")] Unknown,
    }
}
