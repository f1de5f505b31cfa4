/*
 * Topics for game and RTC hyperlinks. The gameType property reads through link, so link must be
 * set before gameType is read.
 */
using Nornerio.CoreData.Games;
using Nornerio.CoreData.Hyperlink.Extends.Types;

namespace Components.Topic.HyperlinkTopics {
  public class GameHyperlinkTopic {
    public GameHyperlink link;
    public ServerGameType gameType => link.gameType;
    public object hyperlink;
  }

  public class RtcHyperlinkTopic {
    public RealTimeCommunicationHyperlink Hyperlink;
  }
}
