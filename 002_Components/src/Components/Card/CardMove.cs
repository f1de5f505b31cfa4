using ChinesePokerAI;

namespace Components.Card
{
    /// <summary>
    /// Cards going from an area to another: the cards of cardCtxs (the rules engine's cards, numbers cardNos),
    /// or every card of the area when none are named. order places the cards among those of the area they go to
    /// (0 after them).
    /// </summary>
    public class CardMove
    {
        public readonly CardAreaType fromArea;
        public readonly int fromIndex;
        public readonly TCardNo[] cardNos;
        public readonly CardAction action;
        public readonly CardAreaType toArea;
        public readonly int toIndex;
        public readonly int order;
        public readonly object[] cardCtxs;

        public CardMove(CardAreaType fromArea, int fromIndex, TCardNo[] cardNos, CardAction action, CardAreaType toArea, int toIndex, int order, object[] cardCtxs)
        {
            this.fromArea = fromArea;
            this.fromIndex = fromIndex;
            this.cardNos = cardNos;
            this.action = action;
            this.toArea = toArea;
            this.toIndex = toIndex;
            this.order = order;
            this.cardCtxs = cardCtxs;
        }
    }
}
