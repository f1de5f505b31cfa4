using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Components.Prop;
using GameBase;
using Nornerio.ResourceManager;
using Nornerio.UI.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace AppIntegrated
{
  /// <summary>
  /// What the UI context is built from, as GlobalDefault holds it (the scene's one instance): the prefab of each UI
  /// type, named after the type; the texts' default font; the props' appearances. The images that UI data names by
  /// id are sprites of the app's addressable assets.
  /// </summary>
  public class UIContextConfig : SingletonSceneMonoBehaviour<UIContextConfig>, IResourceProvider
  {
    [SerializeField] APrefabView[] prefabs = new APrefabView[0];
    [SerializeField] TMP_FontAsset defaultFont;
    [SerializeField] PropAndRewardObjectConfig propConfig;

    public IReadOnlyDictionary<string, APrefabView> Prefabs => prefabs.ToDictionary(p => p.name);

    public TMP_FontAsset DefaultFont => defaultFont;

    public PropAndRewardObjectConfig PropConfig => propConfig;

    public async Task<object> Load(object resourceId) => await Addressables.LoadAssetAsync<Sprite>(resourceId).Task;
  }
}
