using System;
using System.Collections.Generic;
using System.Linq;
using AppIntegrated;
using PokerGames.BT.Script;
using Nornerio.ClojureTool;
using UnityEngine;

namespace Components.Card
{
    /// <summary>
    /// The table's cards: the areas of each view seat (made as they are first used, named like "Hand_0"), the
    /// card objects dealt into them, and the player's pick. A card's object is an entity of the client's
    /// rendering: its face is synced from its card (:poker-card), and it moves to its place by :move.
    /// </summary>
    public class CardManager : MonoBehaviour
    {
        public static CardManager Instance { get; private set; }

        /// <summary>The card object each card is made from; a blank card without it.</summary>
        [SerializeField] private CardObject cardPrefab;
        /// <summary>How long a card takes to reach its place, in milliseconds.</summary>
        [SerializeField] private long moveDuration = 250;

        private readonly Dictionary<(CardAreaType, int), CardArea> _areas = new Dictionary<(CardAreaType, int), CardArea>();

        /// <summary>The area whose cards the player may pick now, if any.</summary>
        public CardArea SelectableArea { get; set; }

        void Awake()
        {
            Instance = this;
            if (cardPrefab != null) cardPrefab.gameObject.SetActive(false);
        }

        void OnDestroy()
        {
            if (Instance == this) Instance = null;
        }

        /// <summary>The area of a view seat; made the first time it is asked for, placed by the seat.</summary>
        public CardArea GetCardArea(CardAreaType type, int index)
        {
            if (_areas.TryGetValue((type, index), out var area) && area != null) return area;
            var go = new GameObject($"{type}_{index}");
            go.transform.SetParent(transform, false);
            go.transform.localPosition = AreaPosition(type, index);
            go.transform.localRotation = Quaternion.Euler(0, -90 * index, 0);
            area = go.AddComponent<CardArea>();
            area.type = type;
            area.index = index;
            return _areas[(type, index)] = area;
        }

        /// <summary>The areas of the seat at the bottom (0) and counterclockwise: hands at the edge, played cards nearer the middle.</summary>
        static Vector3 AreaPosition(CardAreaType type, int seat)
        {
            var distance = type switch
            {
                CardAreaType.Hand => 3f,
                CardAreaType.HandShow => 2.5f,
                CardAreaType.Out => 1.5f,
                _ => 0f,
            };
            var angle = seat * Mathf.PI / 2;
            var y = type == CardAreaType.Discard ? -1f : 0f;
            return new Vector3(-(float)Math.Sin(angle) * distance, y, -(float)Math.Cos(angle) * distance);
        }

        public IEnumerable<CardArea> Areas => _areas.Values.Where(a => a != null);

        /// <summary>Runs card commands: a reset, then each move in order.</summary>
        public void Run(CardCmds cmds)
        {
            if (cmds.reset) Clear();
            foreach (var move in cmds.moves ?? Array.Empty<CardMove>())
            {
                if (move == null) continue;
                var moved = move.action == CardAction.Deal ? Deal(move, !cmds.inGameHistory) : Move(move, !cmds.inGameHistory);
                cmds.onMoved?.Invoke(moved.Cast<ICardObject>().ToList(), move);
            }
        }

        /// <summary>Takes every card off the table.</summary>
        public void Clear()
        {
            foreach (var area in Areas)
            {
                foreach (var card in area.cards) Destroy(card.gameObject);
                area.cards.Clear();
            }
            SelectableArea = null;
        }

        /// <summary>Makes the cards of the move in the area it goes to, each from the deck's place.</summary>
        private List<CardObject> Deal(CardMove move, bool animate)
        {
            var from = GetCardArea(move.fromArea, move.fromIndex);
            var to = GetCardArea(move.toArea, move.toIndex);
            var made = new List<CardObject>();
            foreach (var ctx in move.cardCtxs ?? Array.Empty<object>())
            {
                var card = NewCard(ctx);
                card.transform.SetParent(to.transform, false);
                card.transform.position = from.transform.position;
                made.Add(card);
            }
            Insert(to, made, move.order);
            Layout(to, animate);
            return made;
        }

        /// <summary>Moves the move's cards (all of the area for none) to the area it goes to, showing the cards they are.</summary>
        private List<CardObject> Move(CardMove move, bool animate)
        {
            var from = GetCardArea(move.fromArea, move.fromIndex);
            var to = GetCardArea(move.toArea, move.toIndex);
            var cards = from.Find(move.cardCtxs);
            for (var i = 0; i < cards.Count; i++)
            {
                var card = cards[i];
                from.cards.Remove(card);
                card.Selected = false;
                if (move.cardCtxs != null && i < move.cardCtxs.Length && !Equals(card.CardContext, move.cardCtxs[i])) Face(card, move.cardCtxs[i]);
                card.transform.SetParent(to.transform, true);
            }
            Insert(to, cards, move.order);
            Layout(from, animate);
            Layout(to, animate);
            return cards;
        }

        static void Insert(CardArea area, List<CardObject> cards, int order)
        {
            if (order <= 0 || order > area.cards.Count) area.cards.AddRange(cards);
            else area.cards.InsertRange(order - 1, cards);
        }

        private CardObject NewCard(object ctx)
        {
            CardObject card;
            if (cardPrefab != null)
            {
                card = Instantiate(cardPrefab);
                card.gameObject.SetActive(true);
            }
            else
            {
                card = new GameObject("card").AddComponent<CardObject>();
            }
            Face(card, ctx);
            return card;
        }

        /// <summary>Shows the card: its face from the rules engine's card, named by the card's id.</summary>
        private static void Face(CardObject card, object ctx)
        {
            card.CardContext = ctx;
            card.name = ctx.Get(Clj.Keyword("id")).CastString() ?? ((int)ctx.ToCardNo()).ToString();
            RenderContext.Sync(card.transform, Clj.Map(Clj.Keyword("type"), Clj.Keyword("poker-card"), Clj.Keyword("card"), ctx));
        }

        /// <summary>Sends each card of the area to its place, by a move of the rendering (at once without animation); picked cards stand out.</summary>
        public void Layout(CardArea area, bool animate)
        {
            var n = area.cards.Count;
            for (var i = 0; i < n; i++)
            {
                var card = area.cards[i];
                card.transform.SetSiblingIndex(i);
                var place = area.SlotPosition(i, n) + (card.Selected ? new Vector3(0, 0, 0.2f) : Vector3.zero);
                var target = Clj.Map(Clj.Keyword("type"), Clj.Keyword("move"),
                    Clj.Keyword("position"), clojure.lang.RT.vector((double)place.x, (double)place.y, (double)place.z));
                if (animate)
                    target = target.assoc(Clj.Keyword("move"), Clj.Map(Clj.Keyword("start-at"), Clj.Keyword("debug-time-id", "now"),
                        Clj.Keyword("duration"), moveDuration, Clj.Keyword("from"), Clj.Map()));
                RenderContext.Sync(card.transform, target);
            }
        }

        /// <summary>Picks the card, or puts it back, when its area is the one the player may pick from.</summary>
        public void OnCardClicked(CardObject card)
        {
            if (SelectableArea == null || !SelectableArea.cards.Contains(card)) return;
            card.Selected = !card.Selected;
            Layout(SelectableArea, false);
        }

        /// <summary>The rules engine's cards of the picked cards, in the area's order.</summary>
        public object[] SelectedCards() => SelectableArea == null
            ? Array.Empty<object>()
            : SelectableArea.cards.Where(c => c.Selected).Select(c => c.CardContext).ToArray();

        /// <summary>Picks exactly the cards of the area that are the rules engine's cards given.</summary>
        public void Select(object[] cards)
        {
            if (SelectableArea == null) return;
            var chosen = SelectableArea.Find(cards ?? Array.Empty<object>());
            foreach (var card in SelectableArea.cards) card.Selected = chosen.Contains(card);
            Layout(SelectableArea, false);
        }
    }
}
