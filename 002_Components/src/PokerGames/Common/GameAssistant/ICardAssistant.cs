using System.Collections.Generic;
using Components.Card;

namespace PokerGames.Common.GameAssistant
{
    /// <summary>Marks the cards of a hand for the player (e.g. greys those that cannot be played).</summary>
    public interface ICardAssistant
    {
        void Apply(IEnumerable<ICardObject> cards);
    }

    /// <summary>Shows every card as it is.</summary>
    public class ResetCardAssistant : ICardAssistant
    {
        public void Apply(IEnumerable<ICardObject> cards)
        {
            foreach (var card in cards) card.ColorMode = CardColor.Normal;
        }
    }
}
