using System.Net;

namespace GameBase
{
    /// <summary>
    /// The web helpers the app's URLs are built with, the same on every platform.
    /// </summary>
    public static class WWW
    {
        /// <summary>The text form-encoded for a URL: reserved characters as %XX, spaces as '+'.</summary>
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }
}
