// Stand-in for ZenFulcrum's Embedded Browser (a web page on a UI surface): a browser is the address it shows;
// setting a new one navigates and raises onNavStateChange. Nothing is loaded or drawn.
using System;
using UnityEngine;

namespace ZenFulcrum.EmbeddedBrowser
{
    public class Browser : MonoBehaviour
    {
        string url;

        public event Action onNavStateChange;

        public string Url
        {
            get => url;
            set
            {
                if (url == value) return;
                url = value;
                onNavStateChange?.Invoke();
            }
        }
    }

    /// <summary>Gives the browser a page that asks for a new window opens in.</summary>
    public interface INewWindowHandler
    {
        Browser CreateBrowser(Browser parent);
    }
}
