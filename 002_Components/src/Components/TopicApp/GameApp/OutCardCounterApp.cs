/*
 * Measures how long each out-card turn takes and reports the result. A select topic stores the
 * start mark. The next user request or out-card topic with the same game type and server name
 * reports the difference in timestamps and clears the mark, so only the first finish after each
 * start is counted. Each measurement goes to App.uniReport under a four-part key and also to the
 * server as an EDN event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nornerio.CoreData;
using Nornerio.CoreData.Games;
using Nornerio.CoreData.Pattern.Extends;
using Robertluo;
using Components.Extend;
using Components.ServerEvent;
using Keyword = Components.ServerEvent.Keyword;
using Components.Topic.Game;
using Components.TopicModel;
using com.rugbbyli.crookshanks;
using Random = UnityEngine.Random;

namespace Components.TopicApp.GameApp {
  public class OutCardCounterApp : ATopicApp {
    /// <summary>
    /// Start mark for the pending measurement; null means nothing is pending. It is set to null for
    /// history or record games and after every report.
    /// </summary>
    private OutCardSelectTopic _start;

    protected override IEnumerable<IDisposable> SubscribeTopic(Nornerio.Bamboo.PubSub.PubSub topics) {
      yield return topics.Subscribe<OutCardSelectTopic>(OnOutCardSelectTopic);
      yield return topics.Subscribe<UserReqOutCardTopic>(OnUserReqOutCardTopic);
      yield return topics.Subscribe<OutCardTopic>(OnOutCardTopic);
    }

    private void OnOutCardSelectTopic(OutCardSelectTopic topic) {
      // 复盘、录像状态下不统计
      var gameContext = topic.GameContext;
      if (gameContext.IsGameHistory || gameContext.IsGameRecord) {
        _start = null;
        return;
      }

      _start = topic;
    }

    private void OnUserReqOutCardTopic(UserReqOutCardTopic topic) {
      if (CheckContext(topic.GameContext)) {
        ReportDelay(true, topic.Timestamp);
      }
    }

    private void OnOutCardTopic(OutCardTopic topic) {
      if (CheckContext(topic.GameContext)) {
        ReportDelay(false, topic.Timestamp);
      }
    }

    /// <summary>
    /// Returns false when no start is pending, so finish topics without an earlier select are
    /// ignored. The finish topic's own history and record flags are not checked here.
    /// </summary>
    private bool CheckContext(GameContext current) {
      var prev = _start?.GameContext;
      return prev != null
             && prev.GameType == current.GameType
             && prev.ServerName == current.ServerName;
    }

    /// <summary>
    /// Example: a start timestamp of 1000 and a finish of 1750 give a Delay of 750, in whatever
    /// unit the timestamps use. This requires _start to be non-null, which CheckContext ensures for
    /// both callers.
    /// </summary>
    private void ReportDelay(bool isFromUser, long finish) {
      var actionData = new OutCardActionData() {
        Username = Database.CurrentUsername,
        ServerGameType = _start.GameContext.GameType,
        ServerGameName = _start.GameContext.ServerName,
        IsFromUser = isFromUser,
        Delay = finish - _start.Timestamp
      };
      App.uniReport.Report(new[] {
        "OutCardCounter",
        isFromUser.ToString(),
        actionData.ServerGameType.ToString(),
        actionData.ServerGameName.ToGAUnicodeString(),
      }, actionData.Delay);
      GameBase.Http.ObservableHttp.ForceRun(
        ClientSendEventComm.SendEvent(actionData.ToEdnKeyValues().ToArray()));
      // Clearing the mark here means a second finish topic for the same start reports nothing.
      _start = null;
    }
  }

  public class OutCardActionData {
    public string Username;
    public ServerGameType ServerGameType;
    public string ServerGameName;
    public bool IsFromUser;
    public long Delay;

    public Edn ActionType => Keyword.Action.OutCard;

    public IEnumerable<Tuple<Edn, Edn>> ToEdnKeyValues() {
      yield return new Tuple<Edn, Edn>(Keyword.Type, ActionType);
      yield return new Tuple<Edn, Edn>(Edn.Kw("user", "name"), Username.ToEString());
      yield return new Tuple<Edn, Edn>(Edn.Kw("game", "type"), ServerGameType.ToCommFieldKw());
      yield return new Tuple<Edn, Edn>(Edn.Kw("server", "name"), ServerGameName.ToEString());
      yield return new Tuple<Edn, Edn>(Edn.Kw("action", "is-from-user"), Edn.NewEBool(IsFromUser));
      yield return new Tuple<Edn, Edn>(Edn.Kw("action", "delay"), Edn.NewEInteger(Delay));
    }
  }
}
