using System;
using ChinesePokerAI;
using GameBase;
using Nornerio.CoreData.StoredItem.Extends.GameAction;

namespace Components.Card
{
    /// <summary>
    /// A play's cards going out at a view seat, with the effect of its game action scene; onStartAction runs as
    /// the cards go out.
    /// </summary>
    public class OutCardEffectModel
    {
        public TSeatType viewSeat;
        public TCardNo[] cardNos;
        public object[] cardCtxs;
        public bool isInGameHistroy;
        public Action onStartAction;
        public StoredGameActionScene gameActionScene;

        /// <summary>The seat's hand cards of the play go out to its table area.</summary>
        public CardCmds GetCardCmds() =>
            new CardCmds(new CardMove(CardAreaType.Hand, viewSeat.index, cardNos, CardAction.Out, CardAreaType.Out, viewSeat.index, 0, cardCtxs),
                isInGameHistroy, (_, _) => onStartAction?.Invoke());
    }
}
