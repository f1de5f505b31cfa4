using System.Collections.Generic;
using System.Linq;
using ChinesePokerAI;
using UnityEngine;

namespace Components.Card
{
    /// <summary>The cards of one area of a view seat, in order, laid out in a row along the area.</summary>
    public class CardArea : MonoBehaviour
    {
        /// <summary>The space between two cards of the row.</summary>
        const float Spacing = 0.3f;

        public CardAreaType type;
        public int index;
        public readonly List<CardObject> cards = new List<CardObject>();

        /// <summary>The place of the i-th of n cards: the row centred on the area.</summary>
        public Vector3 SlotPosition(int i, int n) => new Vector3((i - (n - 1) / 2f) * Spacing, 0, 0);

        /// <summary>Sorts the cards by point, then colour, and lays them out again.</summary>
        public void ReSort(bool animate)
        {
            cards.Sort((a, b) => a.Value % 100 != b.Value % 100 ? (a.Value % 100).CompareTo(b.Value % 100) : (a.Value / 100).CompareTo(b.Value / 100));
            CardManager.Instance?.Layout(this, animate);
        }

        /// <summary>The cards of the rules engine's cards (by :id); for a card the area lacks, one of its cards not yet taken.</summary>
        public List<CardObject> Find(object[] cardCtxs)
        {
            if (cardCtxs == null) return cards.ToList();
            var found = new List<CardObject>();
            foreach (var ctx in cardCtxs)
            {
                var id = Nornerio.ClojureTool.ClojureObjectConverter.Get(ctx, Nornerio.ClojureTool.Clj.Keyword("id"));
                var card = cards.FirstOrDefault(c => !found.Contains(c) && Equals(Nornerio.ClojureTool.ClojureObjectConverter.Get(c.CardContext, Nornerio.ClojureTool.Clj.Keyword("id")), id))
                           ?? cards.FirstOrDefault(c => !found.Contains(c) && !cardCtxs.Contains(c.CardContext));
                if (card != null) found.Add(card);
            }
            return found;
        }
    }
}
