/*
 * Wires the gem recharge flag button to a RechargeGemModel; each update completes at once, since
 * nothing is awaited.
 */
using System.Threading.Tasks;
using Components.UI;
using UnityEngine;

namespace Components.User
{
    /// <summary>The button that opens the store to add gems.</summary>
    public class RechargeGemView : ModelingView<RechargeGemModel>
    {
        [SerializeField] private FlagView button;

        public override Task UpdateView(RechargeGemModel model)
        {
            // onClick is read when clicked, so a null one does nothing.
            button.Show(true, -1).SetSingleListener(() => model.onClick?.Invoke());
            return Task.CompletedTask;
        }
    }
}
