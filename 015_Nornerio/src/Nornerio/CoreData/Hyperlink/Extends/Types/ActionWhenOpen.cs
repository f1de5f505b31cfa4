using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Hyperlink.Extends.Types
{
    /// <summary>
    /// What opening a prop link does: show the prop, use it or give it to another player.
    /// </summary>
    public enum ActionWhenOpen
    {
        [CommField("action-when-open/show")] Show,
        [CommField("action-when-open/use")] Use,
        [CommField("action-when-open/transfer")] Transfer,
    }
}
