using System;
using System.Collections.Generic;
using System.Linq;
using clojure.lang;
using Nornerio.ClojureTool;

namespace Components.Card
{
    /// <summary>What the room does with sets of the rules engine's cards and moves.</summary>
    public static class CardExtensions
    {
        /// <summary>The cards in an order of their own, whatever order they were picked in: by their hash.</summary>
        public static object[] OrderByObjHash(this object[] cards) => cards.OrderBy(Util.hasheq).ToArray();

        /// <summary>Shuffles the cards in place, once through.</summary>
        public static void shuffleOnce(this object[] cards, Random random)
        {
            for (var i = cards.Length - 1; i > 0; i--)
            {
                var j = random.Next(i + 1);
                (cards[i], cards[j]) = (cards[j], cards[i]);
            }
        }

        /// <summary>
        /// The cards of the hand each move of the combination type takes, one set of cards per move; a move the
        /// hand cannot make is left out.
        /// </summary>
        public static List<object> FilterCardsByCombiType(this IEnumerable<object> moves, Keyword combiType, object[] handCards) =>
            moves.Where(m => combiType.Equals(m.Get(Clj.Keyword("combi-type")).Get(Clj.Keyword("combi-type"))))
                .Select(m => (object)MoveCards.Pick(m, handCards, null))
                .Where(c => c != null)
                .ToList();
    }

    /// <summary>The cards a move takes from a hand.</summary>
    public static class MoveCards
    {
        static readonly Keyword KeyCards = Clj.Keyword("cards");
        static readonly Keyword KeyCardsCond = Clj.Keyword("cards-cond");
        static readonly Keyword KeyNums = Clj.Keyword("nums");
        static readonly Keyword KeyNum = Clj.Keyword("num");
        static readonly Keyword KeySuit = Clj.Keyword("suit");

        /// <summary>
        /// A move with its cards takes those cards when the hand holds them all. A move of nums (:cards-cond
        /// {:nums [...]}) takes a card of each num, the wild card (when given) for a num the hand lacks. Null when
        /// the hand cannot.
        /// </summary>
        public static IPersistentVector Pick(object move, object[] hand, Func<object, bool> isWild)
        {
            var cards = move.Get(KeyCards);
            if (cards != null)
            {
                var given = cards.CastEnumerable().ToArray();
                return given.All(c => hand.Any(h => Util.equiv(h, c))) ? RT.vector(given) : null;
            }
            var nums = move.Get(KeyCardsCond).Get(KeyNums);
            if (nums == null) return null;
            var left = hand.ToList();
            var picked = new List<object>();
            foreach (var num in nums.CastEnumerable())
            {
                var card = left.FirstOrDefault(c => Equals(c.Get(KeyNum), num) && !(isWild?.Invoke(c) ?? false))
                           ?? left.FirstOrDefault(c => isWild?.Invoke(c) ?? false);
                if (card == null) return null;
                left.Remove(card);
                picked.Add(card);
            }
            return RT.vector(picked.ToArray());
        }

        /// <summary>Whether the move is a pass: of the combination type :pass, or of no cards.</summary>
        public static bool IsPass(object move)
        {
            var type = move.Get(Clj.Keyword("combi-type")).Get(Clj.Keyword("combi-type"));
            if (type != null) return Clj.Keyword("pass").Equals(type);
            var cards = move.Get(KeyCards);
            return cards != null && RT.count(cards) == 0;
        }

        /// <summary>The nums a move takes: those of its cards, or of its :cards-cond.</summary>
        public static IEnumerable<object> Nums(object move)
        {
            var cards = move.Get(KeyCards);
            return cards != null ? cards.CastEnumerable().Select(c => c.Get(KeyNum)) : move.Get(KeyCardsCond).Get(KeyNums).CastEnumerable();
        }

        public static bool IsCard(object card, ChinesePokerAI.CardCondition cond) =>
            PokerGames.BT.Script.ExtendPokerCard.ToUCardNo(card.Get(KeyNum)) == cond.Num && Equals(card.Get(KeySuit), cond.Suit);
    }
}
