using System;
using Components.GameEntrance;
using Components.TaskList;
using Components.User;
using Home;
using UniRx;

namespace Components.GlobalScene
{
    public partial class GlobalSceneController
    {
        private readonly HomeParts _homeParts = new HomeParts();

        /// <summary>The signed-in user's views: info, balances and their buttons.</summary>
        public UserCtrler userCtrler => _homeParts.User;

        public TaskListCtrler taskListCtrler => _homeParts.TaskList;

        public GameEntranceCtrler GameEntranceCtrler => _homeParts.GameEntrance;

        public ThemeAvatarCamCtrler ThemeAvatarCamCtrler => _homeParts.ThemeAvatarCam;

        public SettingPanelCtrler SettingPanelCtrler => _homeParts.Settings;

        public override void Dispose()
        {
            _homeParts.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// The controllers of the home, the entrance, the user, the task list, the settings and the theme camera: they
        /// follow App.Topics from the start, before the first sign-in ends, until the controller or the app goes.
        /// </summary>
        private sealed class HomeParts : IDisposable
        {
            public readonly UserCtrler User = new UserCtrler();
            public readonly TaskListCtrler TaskList = new TaskListCtrler();
            public readonly GameEntranceCtrler GameEntrance = new GameEntranceCtrler();
            public readonly ThemeAvatarCamCtrler ThemeAvatarCam = new ThemeAvatarCamCtrler().Init();
            public readonly SettingPanelCtrler Settings = new SettingPanelCtrler().Init();
            public readonly HomeViewsCtrler HomeViews = new HomeViewsCtrler();
            private readonly CompositeDisposable _subscriptions = new CompositeDisposable();

            public HomeParts()
            {
                _subscriptions.Add(User.Subscribe(App.Topics));
                _subscriptions.Add(TaskList.Subscribe(App.Topics));
                _subscriptions.Add(GameEntrance.Subscribe(App.Topics));
                _subscriptions.Add(ThemeAvatarCam.Subscribe(App.Topics));
                _subscriptions.Add(HomeViews.Subscribe(App.Topics));
                // The settings' bind screen is the controller's, which is up when GlobalDefault is.
                _subscriptions.Add(App.SceneLoader.OnSceneLoadFinish.Where(scene => scene == SceneType.GlobalDefault)
                    .Subscribe(_ => Settings.BindThirdCtrler = App.GlobalSceneCtrler.BindThirdCtrler));
                // The entrance follows the frames: it stops when the app goes, as well as with the controller.
                _subscriptions.AddTo(Common.AppController.Instance);
            }

            public void Dispose() => _subscriptions.Dispose();
        }
    }
}
