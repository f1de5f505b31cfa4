using System;
using System.Threading.Tasks;
using AppIntegrated;
using UnityEngine;

namespace Common
{
    public partial class AppController
    {
        /// <summary>
        /// Once GlobalDefault is up, the UI context is built from its UIContextConfig: the input fields' events go
        /// to the client system, and entity photos find the rendered entities and open their hyperlinks through it.
        /// </summary>
        async Task InitUIContext()
        {
            try
            {
                await _globalSceneLoaded;
                var config = UIContextConfig.FindInstance;
                UIContext.PropConfig = config.PropConfig;
                UIContext.Init(config.Prefabs, config, config.DefaultFont, App.CljSystem.Dispatch, RenderContext.FindEntity, null,
                    HyperlinkContext.OpenHyperlinks);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
