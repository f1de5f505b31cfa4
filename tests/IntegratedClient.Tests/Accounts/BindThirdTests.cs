/*
 * Each test gets a new client logged in as "binder" with the platform set to Android. The test
 * drives the popup through the Find, Click, Type and RunUntil helpers of the static usings. It
 * checks both what the UI shows and what Server.Accounts and Server.ClientEvents hold. Server and
 * Application state is static, so Dispose removes both test accounts and restores the platform,
 * keeping one test from leaking into the next.
 */
using System;
using System.Linq;
using clojure.lang;
using Components.GlobalScene;
using GameServer;
using UnityEngine;
using Xunit;
using static IntegratedClient.Tests.Accounts.AccountsClient;
using static IntegratedClient.Tests.DataSync.DataSyncTests;

namespace IntegratedClient.Tests.Accounts
{
    // The account settings popup (BindThirdCtrler, BindThirdView, DeleteAccountView) on a phone, where the WeChat
    // binding shows, against the account server stand-in: bind, unbind, refusals, the deletion request.
    public sealed class BindThirdTests : IDisposable
    {
        const string Popup = "Global UI/BindThird";
        readonly AccountsClient client;

        public BindThirdTests()
        {
            // Set before the client is created, so the client is built while the platform reads
            // Android.
            Application.platform = RuntimePlatform.Android;
            client = new AccountsClient("binder");
        }

        public void Dispose()
        {
            client.Dispose();
            // Both names are removed whatever the test created, because an entry "other" left
            // behind would make the next bind attempt collide.
            Server.Accounts.Remove("binder");
            Server.Accounts.Remove("other");
            Application.platform = RuntimePlatform.LinuxPlayer;
        }

        static GlobalSceneController Global => App.GlobalSceneCtrler;

        static void OpenPopup()
        {
            // One frame runs before Show and one after, so the popup's pages can be found when
            // OpenPopup returns.
            StandInPlayer.RunFrame();
            Global.BindThirdCtrler.Show();
            StandInPlayer.RunFrame();
        }

        [Fact]
        public void A_WeChat_account_is_bound_then_unbound()
        {
            OpenPopup();
            Assert.NotNull(Find(Popup + "/chooseBindChannelPage"));
            Click(Popup + "/bindWeChatBtn/btn");
            RunUntil(() => Find(Popup + "/bindSuccessPage") != null);
            // The id bound for user "binder" is "wechat-binder", which the refusal test relies on.
            Assert.Equal("wechat-binder", Server.Accounts["binder"].Third["wechat"]);
            Click(Popup + "/confirmCloseBtn/btn");
            Assert.Null(Find(Popup));

            // Bound, the same button asks to unbind.
            OpenPopup();
            Click(Popup + "/bindWeChatBtn/btn");
            RunUntil(() => Find(Popup + "/unbindPage") != null);
            Click(Popup + "/unbindBtn/btn");
            RunUntil(() => MessageShown() == "解绑成功!");
            Assert.False(Server.Accounts["binder"].Third.ContainsKey("wechat"));
        }

        [Fact]
        public void A_WeChat_account_of_another_user_is_refused_and_the_phone_binds_the_devices_number()
        {
            // Giving "other" the id "wechat-binder" beforehand means binder's bind hits an id
            // already taken, so it is refused and binder's record stays without a "wechat" entry.
            Server.Accounts["other"] = new Account();
            Server.Accounts["other"].Third["wechat"] = "wechat-binder";
            OpenPopup();
            Click(Popup + "/bindWeChatBtn/btn");
            RunUntil(() => MessageShown() != null);
            Assert.Equal("绑定失败：该账号已绑定其他用户", MessageShown());
            Assert.False(Server.Accounts["binder"].Third.ContainsKey("wechat"));

            OpenPopup();
            // The phone bind takes the number the device reports, 13800000000, and closes the
            // popup once it succeeds.
            Click(Popup + "/bindPhoneBtn/btn");
            RunUntil(() => MessageShown() == "手机绑定成功：13800000000");
            Assert.Equal("13800000000", Server.Accounts["binder"].Phone);
            Assert.Null(Find(Popup));
        }

        [Fact]
        public void The_deletion_request_goes_to_the_server_once_the_reason_is_long_enough()
        {
            OpenPopup();
            Click(Popup + "/deleteAccountBtn/btn");
            const string form = "Global UI/DeleteAccount";
            Assert.Null(Find(Popup));
            Type(form + "/contactText", "13912345678");
            Type(form + "/reasonText", "no");
            Assert.False(Find(form + "/deleteAccountBtn/btn").GetComponent<UnityEngine.UI.Button>().interactable);
            Type(form + "/reasonText", "I play no more");
            Click(form + "/deleteAccountBtn/btn");
            RunUntil(() => MessageShown() != null);

            Assert.Equal("提交申请成功，我们将于7个工作日内完成审核。", MessageShown());
            Assert.Null(Find(form));
            Assert.True(Server.Accounts["binder"].DeletionRequested);
            // The last client event is the deletion request; version and platform come from the
            // client, not from the form.
            var (user, sent) = Server.ClientEvents.Last();
            Assert.Equal("binder", user);
            Assert.Equal("I play no more", RT.get(sent, Keyword.intern("delete-account", "reason")));
            Assert.Equal("13912345678", RT.get(sent, Keyword.intern("delete-account", "contact")));
            Assert.Equal("0.0.0", RT.get(sent, Keyword.intern("client", "version")));
            Assert.Equal("Android", RT.get(sent, Keyword.intern("device", "platform")));
        }
    }
}
