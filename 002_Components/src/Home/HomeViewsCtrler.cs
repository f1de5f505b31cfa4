using System;
using System.Collections.Generic;
using Components;
using Components.Browser;
using Components.common;
using Components.Topic;
using Home3D;
using Nornerio.Bamboo.PubSub;
using UniRx;

namespace Home
{
    /// <summary>
    /// The home's part of the GlobalDefault controller: each Home that loads gets its help button, the delegate its
    /// entrance groups hide the entrance list with, and its entrance bar (its guild button is the guild's part's);
    /// each sign-in syncs the user's properties and fetches the home config.
    /// </summary>
    public class HomeViewsCtrler : SubCtrler
    {
        /// <summary>The games' help pages.</summary>
        public const string HelpUrl = "https://gamesite.example/help";

        /// <summary>The home config fetched last; null until one came.</summary>
        public HomeConfig HomeConfig { get; private set; }

        protected override IEnumerable<IDisposable> SubscribeTopic(PubSub topics)
        {
            yield return App.SceneLoader.OnSceneLoadFinish.Where(scene => scene == SceneType.Home).Subscribe(_ => OnHomeLoaded());
            yield return topics.Subscribe<LoginSuccessTopic>(OnLogin);
        }

        private void OnHomeLoaded()
        {
            PushToViewNoBlocking(new GameHelpButtonView.Model { isShow = true, onClick = () => BrowserHelper.OpenURL(HelpUrl, "帮助") });
            PushToViewNoBlocking(new EntranceVisibilityDelegateModel
            {
                SetEntranceVisibilityDelegate = visible => App.database.NeedTempHideEntranceUI = !visible,
            });
            EntranceBarView.Refresh();
        }

        private void OnLogin(LoginSuccessTopic topic)
        {
            App.dataUpdater.GetOrSyncUserInfo(topic.NewUsername).Subscribe(_ => { }, MessageBox.SilentBadNetwork);
            HomeConfigComm.Pull().Subscribe(config => HomeConfig = config);
        }
    }
}
