using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using clojure.lang;
using Common;
using Components;
using Components.DataCenter;
using Components.Topic;
using Home;
using IntegratedClient.Tests.Home;
using Nornerio.ClojureTool;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static IntegratedClient.Tests.Home.HomeApp;

namespace IntegratedClient.Tests.AppStart
{
    // The program's start: AppController wakes under the host's scenes (example/UnityHost), builds App's
    // services, loads GlobalDefault, goes on to Home when the client system signs in, and to RoomScene when it
    // opens a game.
    public class AppStartTests : IDisposable
    {
        readonly HomeApp app = new HomeApp();

        public void Dispose() => app.Dispose();

        /// <summary>Dispatches on the frame thread's context, as the app does: the event stream a sign-in
        /// opens reconnects on its own (async void) and belongs to the frames, not to the test.</summary>
        static void Dispatch(string edn)
        {
            StandInPlayer.RunFrame(0f);
            App.CljSystem.Dispatch(Clj.Read(edn));
        }

        /// <summary>A sign-in starts the client system's data syncs; this branch serves none of their networks, so
        /// they get one that never answers unless the app serves it.</summary>
        static void SignIn(string username)
        {
            var execute = (MultiFn)RT.var("nornerio.data-sync.effect.protocol", "execute-sync-req").getRawRoot();
            foreach (var network in new[] { Keyword.intern("sse"), Keyword.intern("api") })
                if (!execute.getMethodTable().containsKey(network)) execute.addMethod(network, new clojure.core.Fn { F3 = (req, fResp, fExp) => null });
            Dispatch("{:event-id :event-id/sign-in :username \"" + username + "\" :oauth \"token-of-" + username + "\"}");
            Frames();
        }

        static void OpenGame(string gameType) =>
            Dispatch("{:event-id :event-id/open-hyperlink :hyperlink {:hyperlink/type :hyperlink.type/game :game-id \"g1\"" +
                     " :game/type " + gameType + " :field-id \"f1\" :server-url \"http://127.0.0.1:1\"}}");

        static GameObject Find(string path) => StandInPlayer.Roots.Select(r => path.StartsWith(r.name + "/") ? r.transform.Find(path.Substring(r.name.Length + 1)) : null)
            .FirstOrDefault(t => t != null)?.gameObject;

        [Fact]
        public void The_start_builds_the_services_loads_GlobalDefault_and_a_sign_in_goes_on_to_Home()
        {
            Assert.Same(AppController.Instance, App.appController);
            Assert.Same(SceneLoader.Instance, App.SceneLoader);
            Assert.All(new object[] { App.database, App.dataUpdater, App.controllerHub, App.audioPlayer,
                App.AudioManager, App.VersionUpdate, App.WorldInputManager, App.GameLoader,
                App.openerHub, App.gameArchive }, Assert.NotNull);
            Assert.NotNull(GameObject.Find("Global UI/TaskListEntrance"));
            Assert.NotNull(Find("Global UI/MessageBox"));
            Assert.Same(App.GlobalSceneCtrler, App.controllerHub.GetSceneController(SceneType.GlobalDefault));
            Assert.Null(App.controllerHub.GetSceneController(SceneType.Home));

            var logins = new List<(LoginSuccessTopic topic, bool homeUp)>();
            var finished = new List<SceneType>();
            App.Topics.Subscribe<LoginSuccessTopic>(t => logins.Add((t, Find("Home UI/ConsortiaBtn") != null)));
            App.SceneLoader.OnSceneLoadFinish.Subscribe(finished.Add);
            SignIn("ann");
            Assert.Equal(SceneType.Home, App.SceneLoader.NowSceneName);
            Assert.Equal(SceneType.GlobalDefault, App.SceneLoader.LastSceneName);
            Assert.Equal(new[] { SceneType.Home }, finished);
            var (login, homeUp) = Assert.Single(logins);
            Assert.True(homeUp);
            Assert.Null(login.OldUsername);
            Assert.Equal("ann", login.NewUsername);
            Assert.Equal("ann", AppController.Instance.getUserLoginInfo().userName);

            // Another user signing in changes the user; Home stays.
            SignIn("bob");
            Assert.Equal(("ann", "bob"), (logins[1].topic.OldUsername, logins[1].topic.NewUsername));
            Assert.Equal("bob", App.database.CurrentUsername);
            Assert.Single(finished);
        }

        [Fact]
        public void A_published_model_reaches_the_active_views_of_its_type_hidden_or_shown_and_no_other()
        {
            SignIn("ann");
            var homeButton = Find("Home UI/ConsortiaBtn");
            // Home got the guild button's model when it loaded; hidden again, it waits for the next.
            Assert.True(homeButton.activeSelf);
            homeButton.SetActive(false);

            // A prefab's views join only when it registers them. This one is kept across scene loads.
            var prefab = new GameObject("Prefab", typeof(RectTransform));
            UnityEngine.Object.DontDestroyOnLoad(prefab);
            prefab.AddComponent<ModelingViewRegHelper>();
            var copy = new GameObject("CopyBtn", typeof(RectTransform));
            copy.transform.SetParent(prefab.transform, false);
            copy.SetActive(false);
            copy.AddComponent<ConsortiaBtnView>();

            var clicks = 0;
            App.viewModelPubsub.Publish(new ConsortiaBtnView.Model { clickCall = () => clicks++ }).Wait();
            Assert.True(homeButton.activeSelf);
            Assert.False(copy.activeSelf);
            homeButton.GetComponent<ConsortiaBtnView>().OnClickBtn();
            Assert.Equal(1, clicks);

            prefab.GetComponent<ModelingViewRegHelper>().Register();
            App.viewModelPubsub.Publish(new ConsortiaBtnView.Model()).Wait();
            Assert.True(copy.activeSelf);

            // Home's views leave with Home: the model reaches the prefab's view alone.
            OpenGame(":gd");
            Frames();
            Assert.False(homeButton);
            copy.SetActive(false);
            App.viewModelPubsub.Publish(new ConsortiaBtnView.Model()).Wait();
            Assert.True(copy.activeSelf);
        }

        public class SlowView : ModelingViewInTime<SlowView.Model>
        {
            public class Model
            {
                public string Name;
                public float Seconds;
            }

            public readonly List<(string name, float at)> Shown = new List<(string, float)>();

            protected override void UpdateModel(Model model, ref float timeTaken)
            {
                Shown.Add((model.Name, Time.time));
                timeTaken = model.Seconds;
            }
        }

        [Fact]
        public void A_view_in_time_takes_its_model_over_frames_and_the_scene_controller_queues_the_next_behind_it()
        {
            var root = new GameObject("Slow", typeof(RectTransform));
            root.AddComponent<ModelingViewRegHelper>();
            var view = root.AddComponent<SlowView>();
            root.GetComponent<ModelingViewRegHelper>().Register();

            var start = Time.time;
            var first = App.GlobalSceneCtrler.PushToView(new SlowView.Model { Name = "a", Seconds = 0.5f });
            var second = App.GlobalSceneCtrler.PushToView(new SlowView.Model { Name = "b" });
            Assert.Equal(new[] { "a" }, view.Shown.Select(s => s.name));
            Frames(10);
            Assert.False(first.IsCompleted);
            Assert.Single(view.Shown);
            Frames(8);
            Assert.True(first.IsCompletedSuccessfully);
            Assert.True(second.IsCompletedSuccessfully);
            Assert.Equal("b", view.Shown[1].name);
            Assert.InRange(view.Shown[1].at - start, 0.49f, 0.6f);

            // A model published directly does not wait for the queue.
            App.viewModelPubsub.Publish(new SlowView.Model { Name = "c" }).Wait();
            Assert.Equal("c", view.Shown.Last().name);
        }

        [Fact]
        public void The_app_status_reaches_OnAppStatusChanged_when_it_changes()
        {
            var seen = new List<GameStatus>();
            App.database.OnAppStatusChanged += seen.Add;
            Assert.Equal(GameStatus.Idle, App.database.CurrentGameStatus);
            App.database.CurrentGameStatus = GameStatus.PlayingGame;
            App.database.CurrentGameStatus = GameStatus.PlayingGame;
            App.database.CurrentGameStatus = GameStatus.ShowBalance;
            Assert.Equal(new[] { GameStatus.PlayingGame, GameStatus.ShowBalance }, seen);
        }

        [Fact]
        public void A_game_opens_RoomScene_the_client_system_hears_it_load_and_unload_and_Home_comes_back()
        {
            SignIn("ann");
            var heard = new List<object>();
            App.CljSystem.ListenEvent(Clj.Keyword("event-id", "scene-loaded"), (ctx, e) => heard.Add(e));
            App.CljSystem.ListenEvent(Clj.Keyword("event-id", "scene-unloaded"), (ctx, e) => heard.Add(e));
            var finished = new List<SceneType>();
            var changes = new List<(SceneType, SceneType)>();
            App.SceneLoader.OnSceneLoadFinish.Subscribe(finished.Add);
            App.Topics.Subscribe<SceneChangedTopic>(t => changes.Add((t.From, t.To)));

            OpenGame(":gd");
            Assert.True(App.SceneLoader.IsLoading);
            Frames();
            Assert.False(App.SceneLoader.IsLoading);
            Assert.Equal((SceneType.RoomScene, SceneType.Home), (App.SceneLoader.NowSceneName, App.SceneLoader.LastSceneName));
            Assert.Equal(new[] { SceneType.RoomScene }, finished);
            Assert.Equal(new[] { (SceneType.Home, SceneType.RoomScene) }, changes);
            Assert.Null(Find("Home UI/ConsortiaBtn"));
            Assert.NotNull(GameObject.Find("Table/RoomTable"));
            Assert.NotNull(GameObject.Find("Global UI/TaskListEntrance"));
            Assert.True(Clj.Equiv(Clj.Read("[{:event-id :event-id/scene-loaded :scene-name :scene-name/RoomScene :game-type :gd}]"), Clj.Vector(heard.ToArray())));

            // The next game of the room opens in the room as it is.
            OpenGame(":gd");
            Frames();
            Assert.Single(finished);

            AppController.Instance.ExitHallToHome();
            Frames();
            Assert.Equal(new[] { SceneType.RoomScene, SceneType.Home }, finished);
            Assert.True(Clj.Equiv(Clj.Read("{:event-id :event-id/scene-unloaded :scene-name :scene-name/RoomScene}"), heard[1]));
            Assert.Null(GameObject.Find("Table"));
            Assert.NotNull(Find("Home UI/ConsortiaBtn"));
        }

        [Fact]
        public void Loads_run_in_the_order_asked_and_a_scene_the_build_lacks_fails_without_unloading_any()
        {
            SignIn("ann");
            var finished = new List<SceneType>();
            App.SceneLoader.OnSceneLoadFinish.Subscribe(finished.Add);
            var room = App.SceneLoader.LoadScene(SceneType.RoomScene);
            var home = App.SceneLoader.LoadScene(SceneType.Home);
            Frames(6);
            Assert.True(room.IsCompletedSuccessfully && home.IsCompletedSuccessfully);
            Assert.Equal(new[] { SceneType.RoomScene, SceneType.Home }, finished);
            Assert.Null(GameObject.Find("Table"));

            StandInScenes.Clear();
            var missing = App.SceneLoader.LoadScene(SceneType.RoomScene);
            Frames();
            Assert.IsType<InvalidOperationException>(missing.Exception?.InnerException);
            Assert.False(App.SceneLoader.IsLoading);
            Assert.Equal(SceneType.Home, App.SceneLoader.NowSceneName);
            Assert.NotNull(Find("Home UI/ConsortiaBtn"));
        }
    }
}
