using System;
using System.Collections.Generic;
using System.Linq;
using ChinesePokerAI;
using clojure.lang;
using Components.Card;
using Nornerio.ClojureTool;
using Nornerio.CoreData.StoredItem.Extends.GameAssistant;
using ILogger = Nornerio.Bamboo.Debug.ILogger;

namespace Common
{
    /// <summary>
    /// Advises the player on a hand from the rules engine's moves (the shown game's possible moves, or the moves
    /// the hand can make): whether the player may pass or play, the hints (the cards of each move in turn), the
    /// moves picked cards make, and the cards no move takes. Which cards make a move the shown game's
    /// :design/f-instantiate-moves says.
    /// </summary>
    public class NewGameCardAdvisor
    {
        private readonly object[] _moves;
        private readonly object[] _hand;
        private ILogger _logger;
        private GameAssistantFeatures? _pickCard;
        private CardCondition? _rareCard;
        private List<object[]> _advices;
        private int _adviseIndex = -1;

        /// <summary>Whether the player leads the trick (may not pass).</summary>
        public bool IsLeadingCard { get; set; }

        public NewGameCardAdvisor(object moves, object cards)
        {
            _moves = moves.CastEnumerable().ToArray();
            _hand = cards.CastEnumerable().ToArray();
        }

        /// <summary>The advisor of another hand and moves, with this one's logger and helpers.</summary>
        public NewGameCardAdvisor WithHandAndPossibleMoves(object hand, object moves) =>
            new NewGameCardAdvisor(moves, hand) { _logger = _logger, _pickCard = _pickCard, _rareCard = _rareCard };

        public NewGameCardAdvisor WithLogger(ILogger logger)
        {
            _logger = logger;
            return this;
        }

        /// <summary>The user's choice of hints picking cards: off (None) leaves hints without cards.</summary>
        public NewGameCardAdvisor WithAssistantConfig(GameAssistantFeatures? pickCard)
        {
            _pickCard = pickCard;
            return this;
        }

        /// <summary>The wild card: it stands for a card a move lacks.</summary>
        public NewGameCardAdvisor WithRareCardCond(CardCondition rareCard)
        {
            _rareCard = rareCard;
            _advices = null;
            return this;
        }

        public bool CanPass => _moves.Any(MoveCards.IsPass);

        public bool CanSelect => _moves.Any(m => !MoveCards.IsPass(m));

        private bool IsWild(object card) => _rareCard is CardCondition c && MoveCards.IsCard(card, c);

        /// <summary>The cards of the moves the hand can make, weakest first, one set per move.</summary>
        private List<object[]> Advices => _advices ??= _moves
            .Where(m => !MoveCards.IsPass(m))
            .Select(m => (move: m, cards: MoveCards.Pick(m, _hand, IsWild)))
            .Where(a => a.cards != null && Instantiate(new[] { a.move }, a.cards).Any())
            .Select(a => a.cards.CastEnumerable().ToArray())
            .ToList();

        /// <summary>The next hint's cards, round the hints again after the last; none when no move can be made or hints pick no cards.</summary>
        public object[] GetAdvise()
        {
            if (_pickCard == GameAssistantFeatures.None || Advices.Count == 0) return Array.Empty<object>();
            _adviseIndex = (_adviseIndex + 1) % Advices.Count;
            _logger?.Log("hint " + RT.printString(RT.vector(Advices[_adviseIndex])));
            return Advices[_adviseIndex];
        }

        /// <summary>Whether the picked cards make one of the moves.</summary>
        public bool IsValidToOut(object[] cards)
        {
            var valid = GetSelectedMoves(cards).Length > 0;
            _logger?.Log($"valid {valid}: " + RT.printString(RT.vector(cards)));
            return valid;
        }

        /// <summary>Whether the cards make some move, as a group of the hand may.</summary>
        public bool HasSubMatch(object[] cards) => cards.Length > 0 && GetSelectedMoves(cards).Length > 0;

        /// <summary>The moves the cards make: the passes for no cards, else the plays the cards instantiate.</summary>
        public object[] GetSelectedMoves(object[] cards)
        {
            if (cards.Length == 0) return _moves.Where(MoveCards.IsPass).ToArray();
            return _moves.Where(m => !MoveCards.IsPass(m) && Instantiate(new[] { m }, cards).Any()).ToArray();
        }

        /// <summary>The hand's cards that no move takes: of a num no move has (a wild card goes with any move).</summary>
        public object[] GetCannotOutCards()
        {
            var plays = _moves.Where(m => !MoveCards.IsPass(m)).ToArray();
            var nums = new HashSet<object>(plays.SelectMany(MoveCards.Nums));
            return _hand.Where(c => !(plays.Length > 0 && IsWild(c)) && !nums.Contains(c.Get(Clj.Keyword("num")))).ToArray();
        }

        /// <summary>The moves the shown game makes of the moves with the cards.</summary>
        private static IEnumerable<object> Instantiate(object[] moves, object cards)
        {
            var ctx = App.CljSystem.Context;
            var state = ctx.Get(Clj.Keyword("design", "showed-game-state"));
            if (state == null) return Enumerable.Empty<object>();
            return ctx.Get(Clj.Keyword("design", "f-instantiate-moves")).CastFn().invoke(state, RT.vector(moves), cards).CastEnumerable();
        }
    }
}
