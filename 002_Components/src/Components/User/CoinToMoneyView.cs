/*
 * Shows the coin exchange button on every update and passes each click to the model's onClick,
 * doing nothing when onClick is unset.
 */
using System.Threading.Tasks;
using Components.UI;
using UnityEngine;

namespace Components.User
{
    /// <summary>The button that exchanges the user's coins for wuxing.</summary>
    public class CoinToMoneyView : ModelingView<CoinToMoneyModel>
    {
        [SerializeField] private FlagView button;

        public override Task UpdateView(CoinToMoneyModel model)
        {
            button.Show(true, -1).SetSingleListener(() => model.onClick?.Invoke());
            return Task.CompletedTask;
        }
    }
}
