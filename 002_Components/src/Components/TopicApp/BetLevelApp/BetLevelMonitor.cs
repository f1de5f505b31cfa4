/*
 * Publishes a BetLevelModel each time a scene finishes loading or the user scene is updated. The
 * level is computed from the server game name of the database's current user scene. That name is
 * matched exactly against five fixed names, each mapped to the BetLevel member spelled the same
 * way. A missing scene, a missing name or any other name gives BetLevel.Undefined.
 */
using System;
using System.Collections.Generic;
using Components.DataCenter;
using Components.Table.Scripts.BetLevelTool;
using Components.TopicModel;
using UniRx;

namespace Components.TopicApp.BetLevelApp {
  public class BetLevelMonitor : ATopicApp {
    
    /// <summary>
    /// Recomputed from App.database on every read and never cached.
    /// </summary>
    public static BetLevel CurrentLevel => UserSceneToBetType(App.database);

    protected override IEnumerable<IDisposable> SubscribeTopic(Nornerio.Bamboo.PubSub.PubSub topics) {
      yield return App.SceneLoader.OnSceneLoadFinish.Subscribe(OnSceneLoaded);
      
      yield return topics.Subscribe<UserSceneUpdatedTopic>(RefreshBetType);
    }

    private void OnSceneLoaded(SceneType sceneType) {
      RefreshBetType();
    }

    private void RefreshBetType() {
      PublishViewModel(new BetLevelModel() { Level = CurrentLevel});
    }

    private static BetLevel UserSceneToBetType(GlobalDataCenter db) {
      var val = db.NowUserScene?.ServerGameName;
      if (val == null) return BetLevel.Undefined;
      switch (val) {
        case "新手区":
          return BetLevel.新手区;
        case "高手入门":
          return BetLevel.高手入门;
        case "初级高手":
          return BetLevel.初级高手;
        case "中级高手":
          return BetLevel.中级高手;
        case "超级高手":
          return BetLevel.超级高手;
        default:
          return BetLevel.Undefined;
      }
    }
  }
}
