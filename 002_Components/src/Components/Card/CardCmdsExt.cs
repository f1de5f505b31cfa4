using System.Linq;
using ChinesePokerAI;

namespace Components.Card
{
    /// <summary>Card commands the room gives often.</summary>
    public static class CardCmdsExt
    {
        /// <summary>Clears the cards out on the table at each of the seats.</summary>
        public static CardCmds BuildDiscardOutCards(int seatCount, bool inGameHistory) =>
            new CardCmds(Enumerable.Range(0, seatCount)
                .Select(seat => new CardMove(CardAreaType.Out, seat, null, CardAction.DisCard, CardAreaType.Discard, 0, 0, null))
                .ToArray(), inGameHistory);

        /// <summary>Shows a seat's hand face up in an area of the seat: the seat's hand cards go there as the cards given.</summary>
        public static CardMove BuildShowHandMove(TCardNo[] cardNos, int viewSeat, CardAreaType toArea, object[] cards) =>
            new CardMove(CardAreaType.Hand, viewSeat, cardNos, CardAction.Out, toArea, viewSeat, 0, cards);
    }
}
