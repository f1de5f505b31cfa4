/*
 * Opens a link in a browser suited to the platform: an in-app browser on mobile outside the
 * editor, the embedded InnerBrowser on Windows, and the system browser otherwise. A null or empty
 * URL does nothing.
 */
using UnityEngine;
using System;

namespace Components.Browser
{
    public static class BrowserHelper
    {
        public static void OpenURL(string url, string sTitle = "", string sBack = "返回游戏", Action onClose = null)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            // onClose is passed only to the Windows browser; the other two paths never call it.
            if (FeatureConfig.IsMobile && !FeatureConfig.IsInEditor)
            {
                InAppBrowser.OpenURL(url, new InAppBrowser.DisplayOptions()
                {
                    backButtonText = sBack,
                    displayURLAsPageTitle = false,
                    pageTitle = sTitle,
                    hidesHistoryButtons = true,
                    insets = new InAppBrowser.EdgeInsets(0, 0, 0, 0),
                    pinchAndZoomEnabled = FeatureConfig.IsIOS,
                    mixedContentCompatibilityMode = FeatureConfig.IsAndroid
                });
            }
            else if (FeatureConfig.IsWindows)
            {
                InnerBrowser.Instance.OpenURL(url, sTitle, sBack, onClose);
            }
            else
            {
                Application.OpenURL(url);
            }
        }
    }
}
