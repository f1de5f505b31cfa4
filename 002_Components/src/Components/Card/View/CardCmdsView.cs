using System.Threading.Tasks;

namespace Components.Card
{
    /// <summary>Runs the room's card commands on the table's cards.</summary>
    public class CardCmdsView : ModelingView<CardCmds>
    {
        public override Task UpdateView(CardCmds model)
        {
            CardManager.Instance?.Run(model);
            return Task.CompletedTask;
        }
    }
}
