using System.Collections.Generic;
using System.Linq;

namespace Nornerio.CoreData.Hyperlink
{
    /// <summary>What a hyperlink does when it is opened; a stateful action stays until it is undone.</summary>
    public partial class HyperlinkAction
    {
        public object hyperlink;
        public bool stateful;
    }

    /// <summary>The actions a trigger fires.</summary>
    public partial class HyperlinkTrigger
    {
        public HyperlinkAction[] actions;
    }

    public static class HyperlinkActionExtension
    {
        public static bool IsStateful(this HyperlinkAction action) => action.stateful;
    }

    public static class HyperlinkTriggerApp
    {
        /// <summary>The actions the trigger fires; none for a trigger without any.</summary>
        public static IEnumerable<HyperlinkAction> TriggerToHyperlinkActions(HyperlinkTrigger trigger) =>
            trigger?.actions ?? Enumerable.Empty<HyperlinkAction>();
    }
}
