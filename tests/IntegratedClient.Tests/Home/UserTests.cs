using System;
using System.Collections.Generic;
using System.Linq;
using BestHTTP;
using clojure.lang;
using Components;
using Components.GlobalScene;
using Components.Prop;
using Components.Topic.ActionTopic;
using Components.User;
using GameServer;
using UnityEngine;
using Xunit;
using static IntegratedClient.Tests.DataSync.DataSyncTests;
using static IntegratedClient.Tests.Home.HomeClient;

namespace IntegratedClient.Tests.Home
{
    // The user's info: UserCtrler's balances in the info bar (the user's properties from the server), the
    // exchange of coins for wuxing at the server, the recharge buttons opening the store, rewards counting up, and the
    // alias lookup.
    public sealed class UserTests : IDisposable
    {
        readonly HomeClient client = new HomeClient();

        public void Dispose() => client.Dispose();

        /// <summary>
        /// The controller the global scene holds; the reward calls go through it.
        /// </summary>
        static UserCtrler User => App.GlobalSceneCtrler.userCtrler;

        [Fact]
        public void A_coin_exchange_turns_the_coins_into_wuxing_and_the_info_bar_shows_it()
        {
            // The signed-in account starts with 1000 wuxing.
            Assert.Equal("1000", Text("Global UI/MyInfo/wuxingText"));
            Assert.Equal("player1", Text("Global UI/MyInfo/nameView/nameText"));
            Server.Wallets["player1"].Coins = 3;

            Click("Global UI/CoinToMoney/button/btn");
            // The waiting overlay shows as soon as the click goes out, before the server answers.
            Assert.True(Find("Global UI/Waiting").activeSelf);
            // Here 3 coins exchange into 300 wuxing, taking 1000 to 1300; both the local user info
            // and the server wallet end with no coins.
            RunUntil(() => Text("Global UI/MyInfo/wuxingText") == "1300");
            Assert.Equal(0, App.database.UserInfo.coins);
            Assert.False(Find("Global UI/Waiting").activeSelf);
            Assert.Equal(0, Server.Wallets["player1"].Coins);
        }

        [Fact]
        public void An_exchange_the_server_refuses_shows_its_message_and_changes_nothing()
        {
            Server.Wallets["player1"].Coins = 0;
            Click("Global UI/CoinToMoney/button/btn");
            // With no coins the server refuses, its message is shown as is, and wuxing stays at
            // 1000.
            RunUntil(() => Find("Global UI/MessageBox").activeSelf);
            Assert.Equal("没有可兑换的金币", Text("Global UI/MessageBox/messageText"));
            Assert.Equal("1000", Text("Global UI/MyInfo/wuxingText"));
            Assert.False(Find("Global UI/Waiting").activeSelf);
        }

        [Fact]
        public void A_recharge_button_reports_the_click_and_opens_the_store_at_its_reward()
        {
            var clicks = new List<ClickId>();
            // Records the click topics the recharge buttons publish.
            App.Topics.Subscribe<ActionClickTopic>(t => clicks.Add(t.ClickId));
            Click("Global UI/RechargeGem/button/btn");
            RunUntil(() => Find("Global UI/PropStore").activeSelf);
            var store = Find("Global UI/PropStore").GetComponent<PropStoreView>();
            Assert.Equal(PropertyRewardType.Gem, store.Shown.option.rewardType);
            // The store lists the gem seeds one per line in seedsText.
            Assert.Equal("gem-pack-6\ngem-pack-30\ngem-pack-98", Text("Global UI/PropStore/seedsText"));
            Assert.Equal(new[] { ClickId.ClickGemPropStore }, clicks);

            Click("Global UI/RechargeWuxing/button/btn");
            // With the store already open, the wuxing button switches its reward type, and the
            // balance tip stays hidden.
            RunUntil(() => store.Shown.option.rewardType == PropertyRewardType.Wuxing);
            Assert.False(Find("Global UI/UserMoneyTip").activeSelf);
        }

        [Fact]
        public void A_recharge_click_reaches_the_servers_client_events_as_an_action_click()
        {
            foreach (var (host, prefix) in Server.AccountHosts) Settings.Hosts[host] = Settings.Hosts["game.example"] + prefix;
            try
            {
                Click("Global UI/RechargeWuxing/button/btn");
                // Takes the last event the server got whose :type is :action/click, or null if
                // there is none yet.
                object Clicked() => Server.ClientEvents.Select(e => e.evt)
                    .LastOrDefault(e => Keyword.intern("action", "click").Equals(RT.get(e, Keyword.intern("type"))));
                RunUntil(() => Clicked() != null);
                // The click id is sent as a keyword named after the ClickId.
                Assert.Equal(Keyword.intern("ClickWuxingPropStore"), RT.get(Clicked(), Keyword.intern("action", "id")));
            }
            finally
            {
                foreach (var host in Server.AccountHosts.Keys) Settings.Hosts.TryRemove(host, out _);
            }
        }

        [Fact]
        public void Rewards_count_up_from_the_balances_without_them()
        {
            // At the sign-in two of the app's parts ask for the user's properties; the later answer replaces UserInfo and
            // refreshes the info bar, so it is let come first.
            var answered = DateTime.Now.AddMilliseconds(500);
            RunUntil(() => DateTime.Now > answered);
            // The balance is set only after the sign-in answers; 1050 includes both wuxing
            // rewards.
            App.database.UserInfo.wuxing = 1050;
            var rewards = new List<PropertyReward>
            {
                new PropertyReward { type = PropertyRewardType.Wuxing, wuxingAmount = 30 },
                new PropertyReward { type = PropertyRewardType.Gem, gemAmount = 5 },
                new PropertyReward { type = PropertyRewardType.Wuxing, wuxingAmount = 20 },
            };
            // Balances before the rewards: wuxing 1050 minus 30 and 20 gives 1000, and gem comes
            // back as 5, its balance less the 5 rewarded.
            var (wuxing, gem) = User.SaveUserInfoBeforeUpdate(rewards);
            Assert.Equal((1000L, 5L), (wuxing, gem));

            var shown = new List<string>();
            foreach (var reward in rewards)
            {
                // Each call adds the reward to the ref total of its kind; a short frame lets the
                // info bar draw it.
                User.MakeAddUserReward(reward, ref wuxing, ref gem);
                StandInPlayer.RunFrame(0.005f);
                shown.Add(Text("Global UI/MyInfo/wuxingText") + "/" + Text("Global UI/MyInfo/gemText"));
            }
            // The balances rise one reward at a time: 1000+30, then 5+5, then 1030+20.
            Assert.Equal(new[] { "1030/5", "1030/10", "1050/10" }, shown);
            // A reward of another kind changes nothing.
            User.MakeAddUserReward(new PropertyReward { type = PropertyRewardType.None, wuxingAmount = 99 }, ref wuxing, ref gem);
            Assert.Equal((1050L, 10L), (wuxing, gem));
        }

        [Fact]
        public void The_alias_lookup_names_a_user_by_nick_and_name_only_when_a_nick_is_set()
        {
            Server.Wallets["bob"] = new Wallet { NickName = "Bobby" };
            Server.Wallets["eve"] = new Wallet();
            var named = new List<string>();
            // The callback is called in the nick-name form only for a wallet with a NickName; the
            // other lookup calls back nothing.
            UserCtrler.UpdateAsAliasAndUsername("bob", named.Add);
            UserCtrler.UpdateAsAliasAndUsername("eve", named.Add);
            // Also waits until the nickless user's data has been fetched, so its missing callback
            // is not merely a late one.
            RunUntil(() => App.database.GetUserData("eve").UserInfoVersion > 0 && named.Count > 0);
            Assert.Equal(new[] { "Bobby-bob" }, named);
        }
    }
}
