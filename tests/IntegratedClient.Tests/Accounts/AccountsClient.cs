using System;
using System.Linq;
using BestHTTP;
using Common;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static IntegratedClient.Tests.DataSync.DataSyncTests;

namespace IntegratedClient.Tests.Accounts
{
    // The app under the host's scenes, signed in as user against the game server stand-in, started in-process on a
    // free port that the settings map the game, account, event, prop and report hosts to.
    public sealed class AccountsClient : IDisposable
    {
        public readonly string User;
        public readonly int Port;

        public AccountsClient(string user)
        {
            User = user;
            Port = StartGameServer();
            foreach (var (host, prefix) in Server.AccountHosts) Settings.Hosts[host] = $"http://127.0.0.1:{Port}{prefix}";
            Settings.User = user;
            new GameObject("AppController").AddComponent<AppController>();
            RunUntil(() => App.database.CurrentUsername == user && App.openerHub.Opens(typeof(Nornerio.CoreData.Hyperlink.Extends.Types.RankBoardHyperlink)));
        }

        public void Dispose()
        {
            StopGameServer();
            Settings.User = "player1";
            foreach (var host in Server.AccountHosts.Keys) Settings.Hosts.TryRemove(host, out _);
        }


        public static GameObject Find(string path) => GameObject.Find("/" + path);

        /// <summary>Clicks the shown, interactable button at path, as the host's click does.</summary>
        public static void Click(string path)
        {
            var button = Find(path)?.GetComponent<Button>();
            Assert.True(button != null && button.IsInteractable(), "no button to click at " + path);
            button.onClick.Invoke();
            StandInPlayer.RunFrame();
        }

        /// <summary>Types into the shown input field at path, as the host's type does.</summary>
        public static void Type(string path, string text)
        {
            var input = Find(path)?.GetComponent<InputField>();
            Assert.True(input != null, "no input field at " + path);
            input.text = text;
            input.onEndEdit.Invoke(text);
            StandInPlayer.RunFrame();
        }

        /// <summary>The text of the shown flag view at path, else null.</summary>
        public static string Shown(string path) => Find(path)?.transform.Find("text")?.GetComponent<Text>().text;

        public static string MessageShown() =>
            Find("Global UI/MessageBox") == null ? null : Find("Global UI/MessageBox/messageText").GetComponent<Text>().text;
    }
}
