// Stand-in for the platforms' sign-in SDKs (WeChat's, the carrier's phone sign-in): the player authorizes the app,
// and the SDK gives an authorization code for the device's account at that provider, which the provider's server
// (here the game server stand-in) reads the account from. The device's WeChat account is "wechat-<user>" of the
// settings file's user, its phone number the settings file's "phone".
using System;
using System.Threading.Tasks;
using BestHTTP;

namespace StandIns
{
    public static class ThirdPartySignIn
    {
        /// <summary>A new code "provider:account:nonce" for the device's account at the provider.</summary>
        public static Task<string> AuthorizeAsync(string provider) =>
            Task.FromResult($"{provider}:{Account(provider)}:{Guid.NewGuid():N}");

        static string Account(string provider) => provider == "phone" ? Settings.Phone : $"{provider}-{Settings.User}";
    }
}
