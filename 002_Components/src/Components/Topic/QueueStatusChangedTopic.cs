/*
 * Topic that carries the current queuing state as one mutable boolean.
 */
namespace Components.Topic {
  public class QueueStatusChangedTopic {
    public bool IsQueuing;
  }
}
