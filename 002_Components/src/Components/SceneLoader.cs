using System;
using System.Threading.Tasks;
using clojure.lang;
using Components.Topic;
using Nornerio.ClojureTool;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Components
{
    /// <summary>
    /// Loads the app's scenes (App.SceneLoader, the same object as Instance). GlobalDefault loads once and stays;
    /// Home and RoomScene replace each other. When a scene is up its views are registered with
    /// ModelingViewRouter and its controller is built, then OnSceneLoadFinish tells the scene. The client
    /// system hears when RoomScene loads and unloads.
    /// </summary>
    public class SceneLoader
    {
        private static readonly Keyword EventId = Clj.Keyword("event-id");
        private static readonly Keyword SceneName = Clj.Keyword("scene-name");
        private static readonly Keyword GameType = Clj.Keyword("game-type");

        private readonly Subject<SceneType> _onSceneLoadFinish = new Subject<SceneType>();
        private Task _last = Task.CompletedTask;
        private SceneType? _mainScene;

        public static SceneLoader Instance { get; private set; }

        public SceneLoader()
        {
            Instance = this;
        }

        /// <summary>The scene loaded last, or being loaded.</summary>
        public SceneType NowSceneName { get; private set; } = SceneType.GlobalDefault;

        /// <summary>The scene before NowSceneName.</summary>
        public SceneType LastSceneName { get; private set; } = SceneType.GlobalDefault;

        public bool IsLoading { get; private set; }

        /// <summary>Each scene once it is up: its views registered and its controller built.</summary>
        public IObservable<SceneType> OnSceneLoadFinish => _onSceneLoadFinish;

        /// <summary>
        /// Loads the scene after the loads asked for before it. GlobalDefault loads beside the others; Home or
        /// RoomScene unloads the one of them that is loaded. gameType is the keyword of the game RoomScene shows.
        /// A scene the build lacks fails the load and leaves the loaded scenes as they are.
        /// </summary>
        public Task LoadScene(SceneType scene, object gameType = null)
        {
            _last = Load(_last, scene, gameType);
            return _last;
        }

        private async Task Load(Task before, SceneType scene, object gameType)
        {
            try { await before; }
            catch (Exception) { }

            if (!Application.CanStreamedLevelBeLoaded(scene.ToString()))
                throw new InvalidOperationException("the build has no scene " + scene);
            IsLoading = true;
            LastSceneName = NowSceneName;
            NowSceneName = scene;
            try
            {
                await App.Topics.Publish(new SceneChangeTopic { From = LastSceneName, To = scene });
                if (scene != SceneType.GlobalDefault && _mainScene is SceneType old) await Unload(old);

                await Done(SceneManager.LoadSceneAsync(scene.ToString(), LoadSceneMode.Additive));
                var loaded = SceneManager.GetSceneByName(scene.ToString());
                if (scene != SceneType.GlobalDefault)
                {
                    _mainScene = scene;
                    SceneManager.SetActiveScene(loaded);
                }
                foreach (var root in loaded.GetRootGameObjects()) ModelingViewRouter.Register(root);
                App.controllerHub.OnSceneLoaded(scene);
                if (scene == SceneType.RoomScene)
                {
                    App.CljSystem.Dispatch(Clj.Map(EventId, Clj.Keyword("event-id", "scene-loaded"),
                        SceneName, Clj.Keyword("scene-name", "RoomScene"), GameType, gameType));
                }
            }
            finally
            {
                IsLoading = false;
            }
            await App.Topics.Publish(new SceneChangedTopic { From = LastSceneName, To = scene });
            _onSceneLoadFinish.OnNext(scene);
        }

        private async Task Unload(SceneType scene)
        {
            App.controllerHub.OnSceneUnloaded(scene);
            _mainScene = null;
            await Done(SceneManager.UnloadSceneAsync(scene.ToString()));
            if (scene == SceneType.RoomScene)
            {
                App.CljSystem.Dispatch(Clj.Map(EventId, Clj.Keyword("event-id", "scene-unloaded"),
                    SceneName, Clj.Keyword("scene-name", "RoomScene")));
            }
        }

        private static Task Done(AsyncOperation operation)
        {
            var done = new TaskCompletionSource<bool>();
            operation.completed += _ => done.TrySetResult(true);
            return done.Task;
        }
    }
}
