/*
 * Shows a table set mesh only for listed game types and textures it from a resource config keyed
 * by game type and rule index.
 */
using System;
using System.Threading.Tasks;
using Common;
using UnityEngine;

namespace Components.Table.Scripts
{
    public class GameSetView : ModelingView<GameSetView.Model>
    {
        public class Model
        {
            public bool ClearShow;
            public GameType GameType;
            public int     RuleIndex;
        }

        [SerializeField] private ServerGameResourceConfig config;
        [SerializeField] private MeshRenderer             meshRenderer;
        [SerializeField] private GameType[] showSetInGameTypes;

        public override Task UpdateView(Model model)
        {
            // ClearShow hides it even for a listed type, and hiding returns before any texture
            // work.
            var show = Array.Exists( showSetInGameTypes, type => type == model.GameType) && ! model.ClearShow;
            gameObject.SetActive(show);
            if (! show)
            {
                return Task.CompletedTask;
            }
            
            // With no config assigned, the mesh keeps whatever texture it already has.
            if (config != null)
            {
                meshRenderer.material.mainTexture = config.GetTexture(model.GameType, model.RuleIndex);
            }

            return Task.CompletedTask;
        }
    }
}
