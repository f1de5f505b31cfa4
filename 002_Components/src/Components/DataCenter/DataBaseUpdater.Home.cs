using System;
using System.Threading.Tasks;
using clojure.lang;
using Components.Topic;
using GameBase.Http;
using Nornerio.ClojureTool;
using Nornerio.CoreData.User;
using Nornerio.Protocol;
using Nornerio.Protocol.API.Prop;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.ResponseProtocol;
using UniRx;
using EdnParser = Nornerio.Bamboo.Parsers.EdnParser.Parser;
using JsonParser = Nornerio.Bamboo.Parsers.JsonParser.Parser;

namespace Components.DataCenter
{
    /// <summary>
    /// The users' properties and balances, at the prop server (the pull API of the game server): a user's
    /// properties as the server gives them, the exchange of the signed-in user's coins for wuxing; and the
    /// user's scene, told on App.Topics.
    /// </summary>
    public partial class DataBaseUpdater
    {
        /// <summary>The prop server's pull API.</summary>
        public const string PropServerUrl = "https://game.example/api";

        private static readonly HttpTimeoutOption Timeout = new HttpTimeoutOption(5000, 10000);

        /// <summary>The answer to an exchange of coins: the new balance, or the server's refusal.</summary>
        public class ExchangeCoinsResp
        {
            public bool IsSuccess;
            public string errorMsg;
            public Balance balance;
        }

        public class Balance
        {
            /// <summary>The wuxing after the exchange.</summary>
            public long money;
            public long coins;
        }

        /// <summary>
        /// The user's properties: those the app has from the server, else the server's (SyncUserInfo).
        /// </summary>
        public IObservable<UserPropInfo> GetOrSyncUserInfo(string username)
        {
            var data = App.database.GetUserData(username);
            if (data.UserInfoVersion > 0) return Observable.Return(data.UserInfo);
            return Observable.Create<UserPropInfo>(observer =>
            {
                Run();
                return Disposable.Empty;

                async void Run()
                {
                    UserPropInfo info;
                    try
                    {
                        info = await SyncUserInfo(username);
                    }
                    catch (Exception e)
                    {
                        observer.OnError(e);
                        return;
                    }
                    observer.OnNext(info);
                    observer.OnCompleted();
                }
            });
        }

        /// <summary>The user's properties from the server, which the app keeps and tells (UserPropInfoUpdatedTopic).</summary>
        private async Task<UserPropInfo> SyncUserInfo(string username)
        {
            var data = App.database.GetUserData(username);
            var executor = new RequestExecutor(RootTokenComm.Require, new JsonParser(), new EdnParser());
            var info = await executor.Execute(new UserPropertyRequest(new Uri(PropServerUrl), username,
                (Robertluo.Edn.EMap)null, null, null, await GetUserTokenAsync(), AcceptType.Edn));
            var old = data.UserInfo;
            data.UserInfo = info;
            data.UserInfoVersion = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            await App.Topics.Publish(new UserPropInfoUpdatedTopic { OldUserInfo = old, NewUserInfo = info });
            return info;
        }

        /// <summary>Keeps the user's scene and tells it (UserSceneUpdatedTopic).</summary>
        public void UpdateNowSceneData(UserScene scene)
        {
            App.database.NowUserScene = scene;
            App.Topics.Publish(new UserSceneUpdatedTopic { UserScene = scene });
        }

        /// <summary>
        /// Exchanges count of the signed-in user's coins (-1: all of them) for wuxing at the server. The new
        /// balance goes into the user's properties before onResp gets it; a refusal gives the server's message.
        /// </summary>
        public void ExchangeCoins(long count, Action<ExchangeCoinsResp> onResp)
        {
            var body = RT.printString(Clj.Map(Clj.Keyword("op", "name"), Clj.Keyword("user", "exchange-coins"), Clj.Keyword("coins"), count));
            RootTokenComm.PostEdnRequest(PropServerUrl, body, false, Timeout).Subscribe(reply =>
            {
                var result = Clj.Read(reply);
                var balance = new Balance
                {
                    money = result.Get(Clj.Keyword("user", "wuxing")).CastLong(),
                    coins = result.Get(Clj.Keyword("user", "coins")).CastLong(),
                };
                var info = App.database.UserInfo;
                info.wuxing = balance.money;
                info.coins = balance.coins;
                onResp(new ExchangeCoinsResp { IsSuccess = true, balance = balance });
            }, error => onResp(new ExchangeCoinsResp { IsSuccess = false, errorMsg = Refusal(error) }));
        }

        /// <summary>The server's message of a refusal, else the error's.</summary>
        private static string Refusal(Exception error)
        {
            if (error is ResponseValidationFailedException failed && failed.Response.GetContent() is byte[] content)
            {
                var text = System.Text.Encoding.UTF8.GetString(content);
                try
                {
                    return Clj.Read(text).Get(Clj.Keyword("message")).CastString() ?? text;
                }
                catch (Exception)
                {
                    return text;
                }
            }
            return error.Message;
        }
    }
}
