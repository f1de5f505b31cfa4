using System;
using System.Linq;
using BestHTTP;
using clojure.lang;
using Common;
using Components;
using GameServer;
using Nornerio.ClojureTool;
using UnityEngine;
using UnityEngine.UI;
using static IntegratedClient.Tests.DataSync.DataSyncTests;

namespace IntegratedClient.Tests.Home
{
    // The program's start under the host's scenes against the game server stand-in (in-process, on a free port that
    // game.example and vol.example are mapped to): the user is signed in, Home is up and the user's game servers and
    // fields have come.
    public sealed class HomeClient : IDisposable
    {
        public HomeClient()
        {
            var port = StartGameServer();
            Server.ResetHome();
            Settings.Hosts["vol.example"] = "http://127.0.0.1:" + port + "/vol";
            new GameObject("AppController").AddComponent<AppController>();
            RunUntil(() => App.SceneLoader.NowSceneName == SceneType.Home && RT.count(Design("game-field-map")) > 0
                           && Find("Global UI/GameEntranceList/root/big-two") != null && App.database.UserData.UserInfoVersion > 0);
        }

        public void Dispose()
        {
            StopGameServer();
            Server.ResetHome();
            Settings.Hosts.TryRemove("vol.example", out _);
        }

        public static object Design(string name) => App.CljSystem.Context.Get(Clj.Keyword("design", name));

        /// <summary>The object at the path of names from a root (active or not), or null.</summary>
        public static GameObject Find(string path) =>
            StandInPlayer.Roots.Select(r => path.StartsWith(r.name + "/") ? r.transform.Find(path.Substring(r.name.Length + 1)) : null)
                .FirstOrDefault(t => t != null)?.gameObject;

        public static void Click(string path)
        {
            StandInPlayer.RunFrame(0.005f);
            Find(path).GetComponent<Button>().onClick.Invoke();
        }

        public static string Text(string path) => Find(path).GetComponent<Text>().text;
    }
}
