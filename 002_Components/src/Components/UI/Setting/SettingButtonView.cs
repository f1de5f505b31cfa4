/*
 * Shows the settings button and passes its click to the model's async handler.
 */
using System;
using System.Threading.Tasks;
using Components.Extend;
using UnityEngine;

namespace Components.UI.Setting
{
    /// <summary>The settings button each scene shows.</summary>
    public class SettingButtonView : ModelingView<SettingButtonView.Model>
    {
        public class Model
        {
            public Func<Task> onClick;
        }

        [SerializeField] private FlagView button;

        public override Task UpdateView(Model model)
        {
            // The handler's task goes to Ignore, tagged with the view's name. When onClick is
            // null, ?. skips both the call and Ignore.
            button.Show(true, -1).SetSingleListener(() => model.onClick?.Invoke().Ignore(nameof(SettingButtonView)));
            return Task.CompletedTask;
        }
    }
}
