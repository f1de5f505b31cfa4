// Stand-in for the InAppBrowser plugin (a web view over the app on phones): the page goes to the system's
// browser, Application.OpenURL; the display options are taken as given.
using UnityEngine;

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
        public string backButtonText;
        public bool displayURLAsPageTitle;
        public string pageTitle;
        public bool hidesHistoryButtons;
        public EdgeInsets insets;
        public bool pinchAndZoomEnabled;
        public bool mixedContentCompatibilityMode;
    }

    public static void OpenURL(string url, DisplayOptions options) => Application.OpenURL(url);
}
