/*
 * Topic with one mutable isGuiding flag, which is false by default.
 */
namespace Components.Topic {
  public class KickOutTopic {
    public bool isGuiding;
  }
}
