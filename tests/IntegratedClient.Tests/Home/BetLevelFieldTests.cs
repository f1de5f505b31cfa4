using System;
using BestHTTP;
using Components;
using GameServer;
using UnityEngine;
using Xunit;
using static IntegratedClient.Tests.DataSync.DataSyncTests;
using static IntegratedClient.Tests.Home.HomeClient;

namespace IntegratedClient.Tests.Home
{
    // Against the game server stand-in: its field at a higher bet level asks for more wuxing than the user has,
    // which the entrance tells instead of queueing; a game there shows the table of that level, with its game's rule.
    public sealed class BetLevelFieldTests : IDisposable
    {
        readonly HomeClient client = new HomeClient();

        public void Dispose() => client.Dispose();

        [Fact]
        public void A_field_above_the_users_wuxing_is_refused_at_the_entrance_and_its_table_shows_its_level()
        {
            Assert.Equal("掼蛋 高手入门", Text("Global UI/GameEntranceList/root/guandan-high/text"));
            Click("Global UI/GameEntranceList/root/guandan-high/btn");
            Assert.Equal("掼蛋高手入门需要2000悟性，去充值？", Text("Global UI/ConfirmationBox/messageText"));
            Click("Global UI/ConfirmationBox/noButton");
            Assert.Equal(SceneType.Home, App.SceneLoader.NowSceneName);

            Server.Match(Settings.User, "guandan-high");
            RunUntil(() => Find("Table/GameSet")?.activeSelf == true);
            Assert.Equal("rule-guandan", Find("Table/GameSet/meshRenderer").GetComponent<MeshRenderer>().material.mainTexture.name);
            Assert.True(Find("Table/HighBetDecoration").activeSelf);
            Assert.Equal("cloth-red", Find("Table/TableCloth").GetComponent<MeshRenderer>().materials[0].name);
        }
    }
}
