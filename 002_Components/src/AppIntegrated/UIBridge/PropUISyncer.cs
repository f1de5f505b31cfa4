/*
 * Shows a prop, reward or appearance inside a PropUIView, driven by a Clojure data map for the
 * "prop-ui" type. Sync sets the view's scale and rotation, yields once, then builds the object
 * through the view's own config or, when that is unset, the config passed to the constructor. The
 * result is stored in CurrentObj so the next sync can destroy it.
 */
using System;
using System.Threading.Tasks;
using Components.Prop;
using Nornerio.ClojureTool;
using Nornerio.CoreData.Pattern.Clojure;
using Nornerio.CoreData.Prop;
using Nornerio.UI.Unity;
using Nornerio.UI.Unity.Components;
using UnityEngine;

namespace AppIntegrated.UIBridge {
  public class PropUISyncer: AUISyncer<PropUIView> {
    /// <param name="propCfg">道具外观配置表</param>
    public PropUISyncer(PropAndRewardObjectConfig propCfg) { _defaultCfg = propCfg; }
    private readonly PropAndRewardObjectConfig _defaultCfg;
    public override string SupportType => "prop-ui";

    /// <summary>
    /// async void: exceptions after the yield are not seen by callers. The previous prop is
    /// destroyed first, and a prop that another sync made during the yield is destroyed after it,
    /// so repeated syncs do not stack objects.
    /// </summary>
    public override async void Sync(object data, PropUIView ui) {
      DestroyCurrentProp(ui);

      var transform = ui.transform;
      // A missing rotation defaults to (0, 90, 0) and a missing scale to 1400 on every axis.
      var angle = DataConverter.CastVector3(ClojureObjectConverter.Get(data, UIField.Rotation), new Vector3(0, 90, 0));
      var scale = ClojureObjectConverter.CastFloat(ClojureObjectConverter.Get(data, KeyScale), 1400);
      transform.localScale = new Vector3(scale, scale, scale);
      transform.localRotation = Quaternion.Euler(angle);
      await Task.Yield();
      DestroyCurrentProp(ui);
      // The view's config is used when Unity treats it as set; otherwise the constructor's config
      // is used.
      ui.CurrentObj = CreateProp(ui.config ? ui.config : _defaultCfg, transform, data);
    }

    private static void DestroyCurrentProp(PropUIView ui) {
      var propObj = ui.CurrentObj;
      if (propObj != null && propObj.gameObject != null)
        UnityEngine.Object.Destroy(propObj.gameObject);
    }

    /// <summary>
    /// Keys are checked in a fixed priority of :appearance, then :reward, then :prop, and the first
    /// one present wins. With none present it returns null, leaving CurrentObj null.
    /// </summary>
    public static PropAndRewardObject CreateProp(PropAndRewardObjectConfig config, Transform transform, object data) {
      if (TryGet(data, KeyAppearance, out PropertyAppearance appearance)) return config.CreateAppearance(appearance, transform, false);
      if (TryGet(data, KeyReward, out PropertyReward reward)) 
        return config.CreateReward(reward, transform, false);
      if (TryGet(data, KeyProp, out Property prop)) 
        return config.CreateProp(prop, transform, false);
      return null;
    }

    /// <summary>
    /// A key counts as present only when its value is non-null; that value is then mapped to T with
    /// ClojureMapper.
    /// </summary>
    private static bool TryGet<T>(object data, clojure.lang.Keyword keyword, out T output) {
      object val = ClojureObjectConverter.Get(data, keyword);
      if (val != null) {
        output = ClojureMapper.MapTo<T>(val);
        return true;
      }
      output = default;
      return false;
    }

    private static readonly clojure.lang.Keyword KeyScale = Clj.Keyword("scale");
    private static readonly clojure.lang.Keyword KeyAppearance = Clj.Keyword("appearance");
    private static readonly clojure.lang.Keyword KeyReward = Clj.Keyword("reward");
    private static readonly clojure.lang.Keyword KeyProp = Clj.Keyword("prop");
  }
}
