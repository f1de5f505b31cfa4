/*
 * Tests that BrowserHelper.OpenURL sends a page to the right browser for each platform, and that
 * empty input opens nothing. Each test builds a fresh HomeApp and records every Debug log line.
 * The system-browser path can only be seen through its "OpenURL: " log line. Application.platform
 * is static, so Dispose puts it back to LinuxPlayer, the platform the first assertions expect.
 */
using System;
using System.Collections.Generic;
using Components.Browser;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace IntegratedClient.Tests.Home
{
    // Opening a web page: BrowserHelper.OpenURL picks the phones' in-app browser, the desktop's browser popup
    // (InnerBrowser, made from GlobalDefault's popup prefabs) on Windows, or the system's browser elsewhere.
    public sealed class BrowserTests : IDisposable
    {
        readonly HomeApp app = new HomeApp();
        /// <summary>
        /// Every Debug text logged during a test, in order; the system-browser path is seen only
        /// here.
        /// </summary>
        readonly List<string> logged = new List<string>();

        public BrowserTests()
        {
            Debug.LogWritten += OnLog;
            // InAppBrowser keeps what it last showed in static state, so it is cleared first,
            // letting each test start with ShownURL null.
            InAppBrowser.CloseBrowser();
        }

        public void Dispose()
        {
            Debug.LogWritten -= OnLog;
            // Without this reset, an Android or Windows platform set by one test would steer the
            // next test's OpenURL calls.
            Application.platform = RuntimePlatform.LinuxPlayer;
            app.Dispose();
        }

        void OnLog(string level, string text) => logged.Add(text);

        const string Url = "https://gamesite.example/help";

        [Fact]
        public void The_url_is_opened_by_the_browser_of_the_platform()
        {
            // Still on LinuxPlayer, neither the in-app browser nor the popup is used; only the log
            // shows that the page was opened.
            BrowserHelper.OpenURL(Url, "帮助");
            Assert.Contains("OpenURL: " + Url, logged);
            Assert.Null(InAppBrowser.ShownURL);

            Application.platform = RuntimePlatform.Android;
            // Clearing here makes the later DoesNotContain checks cover only the Android and
            // Windows calls.
            logged.Clear();
            BrowserHelper.OpenURL(Url, "帮助", "返回");
            Assert.Equal(Url, InAppBrowser.ShownURL);
            // The in-app browser gets the title and back text as given, with mixed-content mode on
            // and pinch-zoom off.
            Assert.Equal(("帮助", "返回", true, false), (InAppBrowser.ShownOptions.pageTitle, InAppBrowser.ShownOptions.backButtonText,
                InAppBrowser.ShownOptions.mixedContentCompatibilityMode, InAppBrowser.ShownOptions.pinchAndZoomEnabled));
            Assert.DoesNotContain("OpenURL: " + Url, logged);

            Application.platform = RuntimePlatform.WindowsPlayer;
            var closed = 0;
            BrowserHelper.OpenURL(Url, "帮助", onClose: () => closed++);
            var popup = InnerBrowser.Instance;
            Assert.Equal(Url, popup.Browser.Url);
            Assert.Equal("帮助", popup.GetComponentsInChildren<Text>()[0].text);
            Assert.DoesNotContain("OpenURL: " + Url, logged);
            popup.OnClickReturn();
            // One frame lets the popup be destroyed and onClose run; Assert.False then relies on
            // Unity's bool operator being false for a destroyed object.
            HomeApp.Frames(1);
            Assert.Equal(1, closed);
            Assert.False(popup);
        }

        [Fact]
        public void An_empty_url_opens_nothing()
        {
            // Android is chosen so that an empty url, if it were not turned away, would show up in
            // InAppBrowser.ShownURL.
            Application.platform = RuntimePlatform.Android;
            BrowserHelper.OpenURL("");
            BrowserHelper.OpenURL(null);
            Assert.Null(InAppBrowser.ShownURL);
        }
    }
}
