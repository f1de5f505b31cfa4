using System.Threading.Tasks;
using Components.Network;
using Nornerio.CoreData.Authorization;
using Nornerio.Protocol;
using Nornerio.Protocol.API.OAuth;
using EdnParser = Nornerio.Bamboo.Parsers.EdnParser.Parser;
using JsonParser = Nornerio.Bamboo.Parsers.JsonParser.Parser;

namespace Components.BindThirdSetting
{
    /// <summary>
    /// The account server's third-party binding (the OAuth requests), over the app's HTTP transport.
    /// </summary>
    public static class ThirdServiceComm
    {
        /// <summary>The account server.</summary>
        public const string RootUrl = "https://auth.platform-host.example";

        public static readonly RequestExecutor Executor = new RequestExecutor(BestHttpProxy.RequestDelegate, new JsonParser(), new EdnParser());

        /// <summary>Whether the user has an account of the provider bound.</summary>
        public static Task<BindResult> IsBindThird(string accountName, ThirdOauthType type, string token) =>
            Executor.Execute(new IsBindThirdRequest(RootUrl, accountName, type, token));

        public static Task<BindResult> BindThird(string token, IBindRequest authData) =>
            Executor.Execute(new BindThirdRequest(RootUrl, authData, token));

        public static Task<UnbindResult> UnbindThird(string token, IBindRequest authData) =>
            Executor.Execute(new UnbindThirdRequest(RootUrl, authData, token));
    }
}
