/*
 * Shows the wuxing recharge button on every update and passes each click to the model's onClick,
 * doing nothing when onClick is unset.
 */
using System.Threading.Tasks;
using Components.UI;
using UnityEngine;

namespace Components.User
{
    /// <summary>The button that opens the store to add wuxing.</summary>
    public class RechargeWuxingView : ModelingView<RechargeWuxingModel>
    {
        [SerializeField] private FlagView button;

        public override Task UpdateView(RechargeWuxingModel model)
        {
            button.Show(true, -1).SetSingleListener(() => model.onClick?.Invoke());
            return Task.CompletedTask;
        }
    }
}
