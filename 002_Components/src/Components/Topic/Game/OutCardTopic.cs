/*
 * Defines the game context shared by three out-card timing topics, plus the topics themselves,
 * each pairing a GameContext with a long timestamp. OutCardCounterApp keeps an OutCardSelectTopic
 * as the start mark. It then measures the delay to a later UserReqOutCardTopic or OutCardTopic as
 * the difference of their timestamps, but only when the game type and server name match. The
 * history and record flags on the start context turn measuring off.
 */
namespace Components.Topic.Game {
  public class GameContext {
    public readonly Nornerio.CoreData.Games.ServerGameType GameType;
    public readonly string ServerName;
    public readonly bool IsGameHistory;
    public readonly bool IsGameRecord;

    public GameContext(Nornerio.CoreData.Games.ServerGameType gameType, string serverName, bool isGameHistory,
      bool isGameRecord) {
      GameType = gameType;
      ServerName = serverName;
      IsGameHistory = isGameHistory;
      IsGameRecord = isGameRecord;
    }
  }

  public class OutCardSelectTopic {
    public readonly GameContext GameContext;
    public readonly long Timestamp;

    public OutCardSelectTopic(GameContext gameContext, long timestamp) {
      GameContext = gameContext;
      Timestamp = timestamp;
    }
  }

  public class UserReqOutCardTopic {
    public readonly GameContext GameContext;
    public readonly long Timestamp;

    public UserReqOutCardTopic(GameContext gameContext, long timestamp) {
      GameContext = gameContext;
      Timestamp = timestamp;
    }
  }

  public class OutCardTopic {
    public readonly GameContext GameContext;
    public readonly long Timestamp;

    public OutCardTopic(GameContext gameContext, long timestamp) {
      GameContext = gameContext;
      Timestamp = timestamp;
    }
  }
}
