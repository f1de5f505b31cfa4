using System.Threading.Tasks;
using Components.GameAction;

namespace Components.Card
{
    /// <summary>Plays a play's game action (a bomb's effect): its cards go out as the effect starts.</summary>
    public class OutCardActionView : ModelingView<GameActionModel<OutCardEffectModel>>
    {
        public override Task UpdateView(GameActionModel<OutCardEffectModel> model)
        {
            CardManager.Instance?.Run(model.Data.GetCardCmds());
            return Task.CompletedTask;
        }
    }
}
