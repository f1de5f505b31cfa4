/*
 * Subtype of SceneChangeTopic that reuses its From and To and adds nothing.
 */
namespace Components.Topic {
  public class SceneChangedTopic : SceneChangeTopic { }
}
