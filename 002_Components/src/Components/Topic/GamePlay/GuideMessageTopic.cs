/*
 * Topic that wraps one TGuideMessage in a mutable public field.
 */
using GameBase;
using Nornerio.CoreData.Games;

namespace Components.Topic.GamePlay {
  public class GuideMessageTopic {
    public TGuideMessage message;
  }
}
