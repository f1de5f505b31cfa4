// Stand-in for the InAppBrowser plug-in (the phones' in-app browser): it keeps the page it shows and the options
// it shows it with; nothing is loaded or drawn.
using System;

public static class InAppBrowser
{
    public struct EdgeInsets
    {
        public int top, bottom, left, right;

        public EdgeInsets(int top, int bottom, int left, int right)
        {
            this.top = top;
            this.bottom = bottom;
            this.left = left;
            this.right = right;
        }
    }

    public class DisplayOptions
    {
        public string pageTitle;
        public string backButtonText;
        public bool displayURLAsPageTitle = true;
        public bool hidesHistoryButtons;
        public EdgeInsets insets;
        public bool pinchAndZoomEnabled;
        public bool mixedContentCompatibilityMode;
    }

    /// <summary>The page shown, null when the browser is closed.</summary>
    public static string ShownURL { get; private set; }

    public static DisplayOptions ShownOptions { get; private set; }

    /// <summary>Raised with each page the browser opens.</summary>
    public static event Action<string> urlOpened;

    public static void OpenURL(string url, DisplayOptions options)
    {
        ShownURL = url;
        ShownOptions = options;
        UnityEngine.Debug.Log("InAppBrowser.OpenURL: " + url);
        urlOpened?.Invoke(url);
    }

    public static void CloseBrowser()
    {
        ShownURL = null;
        ShownOptions = null;
    }
}
