using System;
using Common;
using Components;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace IntegratedClient.Tests.Home
{
    // The program's start under the host's scenes without a server (the sign-in fails, GlobalDefault is up), and the
    // scene a test asks for loaded.
    public sealed class HomeApp : IDisposable
    {
        public HomeApp(SceneType? scene = null)
        {
            StandInPlayer.Clear();
            StandInScenes.Clear();
            UnityHost.Scenes.Define();
            new GameObject("AppController").AddComponent<AppController>();
            Frames();
            if (scene == null) return;
            App.SceneLoader.LoadScene(scene.Value);
            Frames();
        }

        public void Dispose()
        {
            DataSync.DataSyncTests.EndSyncs();
            StandInPlayer.Clear();
            StandInScenes.Clear();
        }

        public static void Frames(int n = 3)
        {
            for (var i = 0; i < n; i++) StandInPlayer.RunFrame();
        }
    }
}
