using System;
using System.Threading.Tasks;
using Nornerio.CoreData.Hyperlink;

namespace Components.HyperlinkOpeners
{
    /// <summary>
    /// Opens hyperlinks of type T; registered with App.openerHub. The base opens nothing and gives the link back.
    /// </summary>
    public abstract class AHyperlinkOpener<T> : IHyperlinkOpener where T : IHyperlink
    {
        public virtual Task<T> OpenAsync(T hyperlink) => Task.FromResult(hyperlink);

        Type IHyperlinkOpener.HyperlinkType => typeof(T);

        async Task<IHyperlink> IHyperlinkOpener.OpenAsync(IHyperlink hyperlink) => await OpenAsync((T) hyperlink);
    }

    /// <summary>
    /// An opener as the hub holds it: the type of link it opens.
    /// </summary>
    public interface IHyperlinkOpener
    {
        Type HyperlinkType { get; }

        Task<IHyperlink> OpenAsync(IHyperlink hyperlink);
    }
}
