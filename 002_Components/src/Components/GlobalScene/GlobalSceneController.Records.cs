using Common;
using Components.HomeScene;
using System;
using UniRx;

namespace Components.GlobalScene
{
    public partial class GlobalSceneController
    {
        /// <summary>The record manager's controller. It follows App.Topics from the start, before the first sign-in
        /// ends, until the app goes; its friend list is this controller's.</summary>
        public GameRecordCtrler GameRecordCtrler { get; } = FollowRecords(new GameRecordCtrler().Init());

        static GameRecordCtrler FollowRecords(GameRecordCtrler ctrler)
        {
            ctrler.Subscribe(App.Topics).AddTo(AppController.Instance);
            App.SceneLoader.OnSceneLoadFinish.Where(scene => scene == SceneType.GlobalDefault)
                .Subscribe(_ => ctrler.FriendsViewCtrler = App.GlobalSceneCtrler.FriendsViewCtrler).AddTo(AppController.Instance);
            return ctrler;
        }
    }
}
