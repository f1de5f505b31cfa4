using System;
using System.Collections.Generic;
using System.Linq;
using Components.Card;

namespace PokerGames.Common.GameAssistant
{
    /// <summary>Greys the cards that cannot be played this turn (the rules engine's cards InvalidCards); the others show as they are.</summary>
    public class InvalidCardAssistant : ICardAssistant
    {
        public object[] InvalidCards = Array.Empty<object>();

        public void Apply(IEnumerable<ICardObject> cards)
        {
            foreach (var card in cards)
                card.ColorMode = InvalidCards.Any(c => clojure.lang.Util.equiv(c, card.CardContext)) ? CardColor.Invalid : CardColor.Normal;
        }
    }
}
