using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Nornerio.CoreData.Hyperlink;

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

        /// <summary>Fails with NotSupportedException when no opener takes the link's type.</summary>
        public Task<IHyperlink> OpenAsync(IHyperlink hyperlink)
        {
            if (!_openers.TryGetValue(hyperlink.GetType(), out var opener))
                throw new NotSupportedException("no opener for " + hyperlink.GetType().Name);
            return opener.OpenAsync(hyperlink);
        }
    }
}
