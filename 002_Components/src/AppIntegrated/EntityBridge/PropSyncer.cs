/*
 * Builds prop UI under the renderer from entity data and the shared prop config. It returns a
 * cleanup action that destroys the UI's GameObject if it still exists.
 */
using System;
using Nornerio.ClojureTool;
using UnityEngine;

namespace AppIntegrated.EntityBridge
{
  public static class PropSyncer
  {
    public static Action SyncProp(Transform renderer, object data)
    {
      var ui = AppIntegrated.UIBridge.PropUISyncer.CreateProp(UIContext.PropConfig, renderer.transform, data);
      return () =>
      {
        if (ui != null && ui.gameObject!=null)
        {
          UnityEngine.Object.Destroy(ui.gameObject);
        }
      };
    }
  }
}
