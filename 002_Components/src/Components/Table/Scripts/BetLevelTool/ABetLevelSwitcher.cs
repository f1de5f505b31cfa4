using System.Threading.Tasks;
using Components.TopicApp.BetLevelApp;
using UnityEngine;

namespace Components.Table.Scripts.BetLevelTool
{
    /// <summary>
    /// Base for views that follow the bet level, whether pushed through a model or read on enable.
    /// </summary>
    public abstract class ABetLevelSwitcher : ModelingView<BetLevelModel>
    {
        public override Task UpdateView(BetLevelModel model)
        {
            RefreshView(model.Level);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Syncs with the current level on enable, because changes made while disabled may have
        /// been missed.
        /// </summary>
        private void OnEnable()
        {
            RefreshView(BetLevelMonitor.CurrentLevel);
        }

        /// <summary>
        /// Also refreshed just after disable, so ActiveByBetLevel can switch itself back on, or leave
        /// itself off, to match the level.
        /// </summary>
        private async void OnDisable()
        {
            await Task.Yield();
            if (this != null)
                RefreshView(BetLevelMonitor.CurrentLevel);
        }
        
        protected abstract void RefreshView(BetLevel target);
    }
}
