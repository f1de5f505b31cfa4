using System;
using System.Collections.Generic;
using System.Linq;
using Components.ServerEvent;
using Components.Topic.ActionTopic;
using Components.TopicModel;

namespace Components.TopicApp.ActionApp {
  /// <summary>
  /// Sends each published click record to the game server's client events, as its EDN key-value pairs.
  /// </summary>
  public class ActionClickApp : ATopicApp {
    protected override IEnumerable<IDisposable> SubscribeTopic(Nornerio.Bamboo.PubSub.PubSub topics) {
      yield return topics.Subscribe<ActionClickTopic>(OnActionClickTopic);
    }

    private void OnActionClickTopic(ActionClickTopic topic) {
      GameBase.Http.ObservableHttp.ForceRun(ClientSendEventComm.SendEvent(topic.ToEdnKeyValues().ToArray()));
    }
  }
}
