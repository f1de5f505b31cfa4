/*
 * Three switchers react to the bet level that ABetLevelSwitcher passes to RefreshView on each
 * model update, on enable and one frame after disable. One toggles its GameObject, one swaps
 * renderer materials, and one hands a skybox asset to a consumer. Each picks its setting from
 * serialized per-level entries and falls back to another setting when the level has no entry.
 */
using System.Linq;
using Components.EditorExtension;
using Components.TopicApp.BetLevelApp;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Components.Table.Scripts.BetLevelTool
{
    public class BetLevelModel
    {
        public BetLevel Level;
    }

    public class ActiveByBetLevel: ABetLevelSwitcher
    {
        [SerializeField] private bool activeAtUndefined = true;
        [SerializeField, ShowAs("该级及以上都会显示")]
        private BetLevel showLevel;

        protected override void RefreshView(BetLevel target)
        {
            // Undefined is decided by the flag alone; otherwise enum order decides, so with
            // showLevel set to a middle level, that level and every later one are active.
            var active = target == BetLevel.Undefined ? activeAtUndefined : target >= showLevel;
            if (active != gameObject.activeSelf)
            { 
                gameObject.SetActive(active);
            }
        }
    }

    public class MaterialByBetLevel : ABetLevelSwitcher
    {
        private Renderer meshRenderer; 
        
        [SerializeField, ShowAs("各级材质")]
        private MaterialConfig[] configs;

        protected override void RefreshView(BetLevel target)
        {
            // An exact level match wins; otherwise the entry tagged Undefined is the fallback, and
            // with neither the current materials are left as they are.
            var config = configs.FirstOrDefault(c => c.BetLevel == target) ?? configs.FirstOrDefault(c => c.BetLevel == BetLevel.Undefined);
            if (config == null)
            {
                return;
            }
            // The Renderer is looked up lazily on the first refresh that finds a config, then
            // cached.
            if (meshRenderer == null)
            {
                meshRenderer = GetComponent<Renderer>();
            }
            if (meshRenderer == null)
            {
                return;
            }
            meshRenderer.materials = config.Materials;
        }
        
        [System.Serializable]
        public class MaterialConfig
        {
            public BetLevel  BetLevel;
            public Material[] Materials;
        }
    }

    public class SkyboxByBetLevel: ABetLevelSwitcher
    {
        [System.Serializable]
        private class BetLevelAndAsset
        {
            public BetLevel              BetLevel;
            public AssetReference AssetReference;
        }
        
        [SerializeField] private BetLevelAndAsset[] _skyboxConfig;
        [SerializeField] private AssetReference _defaultSkybox;
        [SerializeField] private Prop.View.StoredItemAddressableSkyboxConsumer _skyboxConsumer;
        
        protected override void RefreshView(BetLevel target)
        {
            // A matching entry whose AssetReference is unset also falls through to the default,
            // and an empty GUID means nothing is consumed.
            var material = _skyboxConfig.FirstOrDefault(c => c.BetLevel == target)?.AssetReference ?? _defaultSkybox;
            if (material != null && !string.IsNullOrEmpty(material.AssetGUID))
            { 
                _skyboxConsumer.ConsumeAsset(material);
            }
        }
    }
}
