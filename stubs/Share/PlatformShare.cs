// Stand-in for the social platforms' share SDKs: the platform's app takes the post and the player sends it. Nothing
// leaves the machine.
using System.Threading.Tasks;

namespace StandIns
{
    public static class PlatformShare
    {
        /// <summary>Whether the post went out; a post without text or link is refused.</summary>
        public static Task<bool> ShareAsync(string platform, string title, string text, string url) =>
            Task.FromResult(!string.IsNullOrEmpty(text) || !string.IsNullOrEmpty(url));
    }
}
