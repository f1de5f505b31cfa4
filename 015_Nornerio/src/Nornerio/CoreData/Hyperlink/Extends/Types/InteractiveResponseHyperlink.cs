using Nornerio.CoreData.Pattern;
using Nornerio.CoreData.User;

namespace Nornerio.CoreData.Hyperlink.Extends.Types
{
    /// <summary>
    /// The answer to an interactive request of Owner: its type, the answer, and how long and how often the
    /// answer's effect shows.
    /// </summary>
    public class InteractiveResponseHyperlink : IHyperlink
    {
        [CommField("interactive/type")] public InteractiveType InteractiveType;
        [CommField("respond/type")] public RespondType RespondType;
        [CommField("owner")] public UserPropInfo Owner;
        [CommField("interactive/duration")] public long Duration;
        [CommField("effect-show/interval")] public long Interval;
    }
}
