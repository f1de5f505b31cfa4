using System;
using System.Collections.Generic;
using ChinesePokerAI;
using clojure.lang;
using Components.Card;
using Nornerio.CoreData.StoredItem.Extends.GameAssistant;

namespace PokerGames.GD
{
    /// <summary>
    /// The hand's rules as the cards in hand need them: the combinations cards make, the cards of the hand
    /// making a combination type, the wild card, the level cards, and the user's straight-flush sorting.
    /// </summary>
    public class GuandanRuleContextModel
    {
        public Func<IEnumerable<ICardObject>, IEnumerable<object>> CardsToComb;
        public Func<IEnumerable<object>, Keyword, List<object>> CombiValidCards;
        public Func<TCardNo, bool> IsReplaceableCard;
        public Func<TCardNo, bool> IsLevelCard;
        public Func<GameAssistantFeatures?> GetStraightFlushAssistant;
    }
}
