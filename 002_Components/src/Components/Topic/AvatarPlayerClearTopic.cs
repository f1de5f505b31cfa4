/*
 * Topic that carries a single mutable AvatarPlayer reference to its subscribers.
 */
using Components.Avatar;

namespace Components.Topic {
  public class AvatarPlayerClearTopic {
    public AvatarPlayer AvatarPlayer;
  }
}
