using System;
using System.Collections.Generic;
using Nornerio.ResourceManager;
using Nornerio.UI.Unity;
using Nornerio.UI.Unity.BasicViews;
using TMPro;
using UnityEngine;

namespace AppIntegrated
{
  /// <summary>
  /// The app's UI syncers, built once by Init, and the registry that syncs prefab view trees with them.
  /// </summary>
  public static partial class UIContext
  {
    public static ImageSyncer SyncerImage { get; private set; }
    public static UISyncerRegistry Syncers { get; private set; }

    /// <summary>
    /// Builds the syncers, each after those it uses: image, mask, scroll view, text, input, then entity photo; and
    /// the props' views, with PropConfig's appearances.
    /// </summary>
    /// <param name="prefabs">The prefab of each UI type (the data's :type).</param>
    /// <param name="onEvent">Runs the events that input fields send.</param>
    /// <param name="entityIndexer">Finds an entity's object by id; entitySubIndexer a part of it by key.</param>
    /// <param name="hyperlinkOpener">Opens the entity hyperlinks of entity photos.</param>
    public static void Init(IReadOnlyDictionary<string, APrefabView> prefabs, IResourceProvider resources,
      TMP_FontAsset defaultFont, Action<object> onEvent, Func<object, Transform> entityIndexer,
      Func<object, Transform, Transform> entitySubIndexer, Action<object> hyperlinkOpener)
    {
      var resourceProvider = ResourceProviderBridge.CreateResourceProvider(resources);
      SyncerImage = new ImageSyncer(resourceProvider);
      var mask = new MaskSyncer(SyncerImage);
      var scrollView = new ScrollViewSyncer(SyncerImage);
      var text = new TextSyncer(defaultFont, resourceProvider);
      var input = new InputSyncer(text, SyncerImage, onEvent);
      var entityPhoto = new EntityPhotoSyncer(entityIndexer, entitySubIndexer, hyperlinkOpener);
      Syncers = new UISyncerRegistry(prefabs, SyncerImage, mask, scrollView, text, input, entityPhoto, new UIBridge.PropUISyncer(PropConfig));
    }
  }
}
