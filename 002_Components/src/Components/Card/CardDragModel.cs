using System;
using System.Collections.Generic;

namespace Components.Card
{
    /// <summary>Whether the cards of an area may be dragged into groups, of at most groupLimit groups that CanBeGroupedDelegate allows.</summary>
    public class CardDragModel
    {
        public bool canDrag;
        public CardAreaType cardArea;
        public int cardAreaIndex;
        public int groupLimit;
        public Func<IEnumerable<ICardObject>, bool> CanBeGroupedDelegate;
    }
}
