using System.Collections;
using clojure.lang;
using Nornerio.ClojureTool;

namespace AppIntegrated
{
    /// <summary>
    /// Opens the client system's hyperlinks from the app: each goes into App.CljSystem as an
    /// :event-id/open-hyperlink event, where its opener (nornerio.hyperlink/open-hyperlink) and the app's
    /// listeners take it.
    /// </summary>
    public static partial class HyperlinkContext
    {
        private static readonly Keyword EventId = Clj.Keyword("event-id");
        private static readonly Keyword OpenHyperlink = Clj.Keyword("event-id", "open-hyperlink");
        private static readonly Keyword Hyperlink = Clj.Keyword("hyperlink");

        /// <summary>Opens a hyperlink (a map), or each of a sequence of them; nil opens nothing.</summary>
        public static void OpenHyperlinks(this object hyperlinks)
        {
            if (hyperlinks == null) return;
            if (hyperlinks is IPersistentMap || !(hyperlinks is IEnumerable))
            {
                App.CljSystem.Dispatch(Clj.Map(EventId, OpenHyperlink, Hyperlink, hyperlinks));
                return;
            }
            foreach (var hyperlink in hyperlinks.CastEnumerable()) OpenHyperlinks(hyperlink);
        }
    }
}
