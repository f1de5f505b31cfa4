/*
 * Topic with a single mutable IsShow flag for its subscribers.
 */
namespace Components.Topic {
  public class RankBoardListTopic {
    public bool IsShow;
  }
}
