using Components.Prop;

namespace AppIntegrated
{
  public static partial class UIContext
  {
    /// <summary>The appearances of props and rewards, as prop entities and prop views build them.</summary>
    public static PropAndRewardObjectConfig PropConfig { get; set; }
  }
}
