using System;
using Components;
using Components.DataCenter;
using Components.Table.Scripts.BetLevelTool;
using Components.TopicApp.BetLevelApp;
using UnityEngine;
using Xunit;

namespace IntegratedClient.Tests.Home
{
    // The table's bet-level objects: BetLevelMonitor tells the level of the room's field (the user's scene) and
    // the switchers of RoomScene show their objects and materials for it.
    public sealed class TableTests : IDisposable
    {
        readonly HomeApp app = new HomeApp(SceneType.RoomScene);

        public void Dispose() => app.Dispose();

        static void EnterField(string name)
        {
            App.dataUpdater.UpdateNowSceneData(new UserScene { SceneType = SceneType.RoomScene, ServerGameName = name });
            HomeApp.Frames(1);
        }

        static GameObject HighBet => GameObject.Find("Table").transform.Find("HighBetDecoration").gameObject;

        static string Cloth => GameObject.Find("Table/TableCloth").GetComponent<MeshRenderer>().materials[0].name;

        [Fact]
        public void The_bet_level_of_the_rooms_field_switches_the_tables_objects()
        {
            Assert.Equal(BetLevel.Undefined, BetLevelMonitor.CurrentLevel);
            Assert.False(HighBet.activeSelf);
            Assert.Equal("cloth-green", Cloth);

            EnterField("高手入门");
            Assert.Equal(BetLevel.高手入门, BetLevelMonitor.CurrentLevel);
            Assert.True(HighBet.activeSelf);
            Assert.Equal("cloth-red", Cloth);

            // A level with no material of its own takes the undefined one; the decoration shows from its level up.
            EnterField("超级高手");
            Assert.True(HighBet.activeSelf);
            Assert.Equal("cloth-green", Cloth);
            EnterField("新手区");
            Assert.False(HighBet.activeSelf);
            EnterField("别的场");
            Assert.Equal(BetLevel.Undefined, BetLevelMonitor.CurrentLevel);
        }
    }
}
