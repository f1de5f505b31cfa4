/*
 * Topic with a single mutable AutoQueue flag, which is false unless set.
 */
namespace Components.Topic.GamePlay {
  public class EnterGameHallTopic {
    public bool AutoQueue;
  }
}
