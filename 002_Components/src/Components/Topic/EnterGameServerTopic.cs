/*
 * Topic with no fields; subscribers react only to its type.
 */
namespace Components.Topic {
  public class EnterGameServerTopic {
  }
}
