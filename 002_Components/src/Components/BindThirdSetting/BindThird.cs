using System.Collections.Generic;
using System.Threading.Tasks;
using Nornerio.CoreData.Authorization;

namespace Components.BindThirdSetting
{
    /// <summary>
    /// Gets the player's authorization at a third party through the platform's sign-in SDK: the code the
    /// account server binds or unbinds the player's account of that provider with.
    /// </summary>
    public static class BindThird
    {
        public static async Task<IBindRequest> GetAuthDataAsync(ThirdOauthType type) =>
            new AuthData(type, await StandIns.ThirdPartySignIn.AuthorizeAsync(type.ToProvider()));

        /// <summary>The provider and the code, sent the same way to bind and to unbind.</summary>
        private sealed class AuthData : IBindRequest
        {
            private readonly Dictionary<string, string> _info;

            public AuthData(ThirdOauthType type, string code)
            {
                _info = new Dictionary<string, string> { { "provider", type.ToProvider() }, { "code", code } };
            }

            public IDictionary<string, string> BindRequestInfo() => _info;

            public object UnbindRequestInfo() => _info;
        }
    }
}
