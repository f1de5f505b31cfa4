/*
 * Holds a view's optional prop config and the object it currently displays.
 */
using Components.Prop;
using Nornerio.UI.Unity;

namespace AppIntegrated.UIBridge {
  public class PropUIView: APrefabView {
    public PropAndRewardObjectConfig? config;
    public PropAndRewardObject? CurrentObj { get; set; }
  }
}
