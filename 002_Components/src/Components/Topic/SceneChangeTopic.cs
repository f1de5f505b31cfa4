/*
 * Mutable topic holding the From and To SceneType values as settable properties.
 */
namespace Components.Topic {
  public class SceneChangeTopic {
    public SceneType From { get; set; }
    public SceneType To { get; set; }
  }
}
