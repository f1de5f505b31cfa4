namespace Components.Topic {
  /// <summary>The player switched a graphics feature in the settings.</summary>
  public class GraphicsFeatureTopic {
    public bool EnableAntiAliasing;
  }
}
