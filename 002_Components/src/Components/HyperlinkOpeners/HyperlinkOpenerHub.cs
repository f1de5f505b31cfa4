using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using clojure.lang;
using Nornerio.ClojureTool;
using Nornerio.CoreData.Hyperlink;
using Nornerio.CoreData.Pattern.Clojure;

namespace Components.HyperlinkOpeners
{
    /// <summary>
    /// Opens each typed hyperlink with the opener registered for its type (App.openerHub).
    /// </summary>
    public class HyperlinkOpenerHub
    {
        private readonly Dictionary<Type, IHyperlinkOpener> _openers = new Dictionary<Type, IHyperlinkOpener>();

        /// <summary>A later opener of the same type replaces the earlier one.</summary>
        public void Register(IHyperlinkOpener opener) => _openers[opener.HyperlinkType] = opener;

        /// <summary>Whether an opener takes hyperlinks of the type.</summary>
        public bool Opens(Type hyperlinkType) => _openers.ContainsKey(hyperlinkType);

        /// <summary>
        /// Opens each hyperlink the client system opens (:event-id/open-hyperlink) whose :hyperlink/type is a typed
        /// hyperlink an opener takes; a failure to read or open one is logged.
        /// </summary>
        public IDisposable Follow(ClojureSystem system) =>
            system.ListenEvent(Clj.Keyword("event-id", "open-hyperlink"), (ctx, e) =>
            {
                var hyperlink = e.Get(Clj.Keyword("hyperlink"));
                if (!(hyperlink.Get(Clj.Keyword("hyperlink", "type")) is Keyword type)) return;
                var typed = HyperlinkTypeMapperAttribute.TypeOf(type.Namespace + "/" + type.Name);
                if (typed != null && Opens(typed)) _ = Open(hyperlink);
            });

        private async Task Open(object hyperlink)
        {
            try
            {
                await OpenAsync(hyperlink.MapTo<IHyperlink>());
            }
            catch (Exception e)
            {
                e.LogException();
            }
        }

        /// <summary>Fails with NotSupportedException when no opener takes the link's type.</summary>
        public Task<IHyperlink> OpenAsync(IHyperlink hyperlink)
        {
            if (!_openers.TryGetValue(hyperlink.GetType(), out var opener))
                throw new NotSupportedException("no opener for " + hyperlink.GetType().Name);
            return opener.OpenAsync(hyperlink);
        }
    }
}
