/*
 * Immutable event pairing a GameHyperlink with a DoStatus. Its constructor takes the link first
 * and the status second.
 */
using GameBase;
using Nornerio.CoreData.Hyperlink.Extends.Types;

namespace Components.Topic {
  public class JumpGameEvent {
    public readonly DoStatus Status;
    public readonly GameHyperlink GameHyperlink;

    public JumpGameEvent(GameHyperlink gameHyperlink, DoStatus status) {
      GameHyperlink = gameHyperlink;
      Status = status;
    }
  }
}
