using System;
using System.Collections.Generic;
using ChinesePokerAI;

namespace Components.Card
{
    /// <summary>
    /// Commands to the table's cards: clear them all (reset), or make moves in order. Moves of history replayed
    /// run at once, without animation. onMoved gets the cards each move moved.
    /// </summary>
    public class CardCmds
    {
        public bool reset;
        public CardMove[] moves = Array.Empty<CardMove>();
        public bool inGameHistory;
        public Action<List<ICardObject>, CardMove> onMoved;

        public CardCmds()
        {
        }

        public CardCmds(CardMove[] moves, bool inGameHistory)
        {
            this.moves = moves;
            this.inGameHistory = inGameHistory;
        }

        public CardCmds(CardAreaType fromArea, int fromIndex, TCardNo[] cardNos, CardAction action, CardAreaType toArea, int toIndex, bool inGameHistory)
            : this(new[] { new CardMove(fromArea, fromIndex, cardNos, action, toArea, toIndex, 0, null) }, inGameHistory)
        {
        }

        public CardCmds(CardMove move, bool inGameHistory, Action<List<ICardObject>, CardMove> onMoved)
            : this(new[] { move }, inGameHistory)
        {
            this.onMoved = onMoved;
        }
    }
}
