using System;
using Components.HomeScene;
using Home;
using UniRx;

namespace Components.GlobalScene
{
    public partial class GlobalSceneController
    {
        /// <summary>The guild's controller. It follows App.Topics from the start, before the first sign-in ends.</summary>
        public ConsortiaCtrler ConsortiaCtrler { get; } = Follow(new ConsortiaCtrler());

        /// <summary>The controller follows the app's topics; each Home that loads gets the guild button, which opens
        /// the guild.</summary>
        static ConsortiaCtrler Follow(ConsortiaCtrler ctrler)
        {
            ctrler.Subscribe(App.Topics);
            App.SceneLoader.OnSceneLoadFinish.Where(scene => scene == SceneType.Home)
                .Subscribe(_ => App.viewModelPubsub.Publish(new ConsortiaBtnView.Model { clickCall = ctrler.OpenConsortiaView }));
            return ctrler;
        }
    }
}
