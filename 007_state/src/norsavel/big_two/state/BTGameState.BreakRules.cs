using clojure.lang;

namespace norsavel.big_two.state
{
    public partial class BTGameState
    {
        internal static Keyword IdKey = Keyword.intern((string)null, "id");

        /// <summary>
        /// Why move (a map with :pos and :cards, no cards for a pass) may not be made in this state:
        /// a map with the :reason and the data behind it, or nil when the move is legal. The checks
        /// run in order: the game has ended, not the mover's turn, a pass on a fresh table, unknown
        /// cards, cards not in the mover's hand, the first play without the start card, cards that
        /// make no combination, and a combination that cannot beat the table.
        /// </summary>
        public object _break_rules_QMARK_(object move)
        {
            object pos = ((IFn)PosKey).invoke(move);
            object cards = ((IFn)CardsKey).invoke(move);
            if (RT.booleanCast(this.GameOver))
            {
                return RT.mapUniqueKeys(ReasonKey, GameHasEndedKey);
            }
            if (!Util.equiv(pos, this.NextPos))
            {
                return RT.mapUniqueKeys(ReasonKey, NotOnPosKey, PosKey, pos, NextPosKey, this.NextPos);
            }
            if (RT.booleanCast(((IFn)PassVar.getRawRoot()).invoke(move)))
            {
                return RT.booleanCast(((IFn)PassValidVar.getRawRoot()).invoke(this, move)) ? null
                    : RT.mapUniqueKeys(ReasonKey, CannotPassKey, PassValidKey, false, PassEnabledKey, ((IFn)PassEnabledVar.getRawRoot()).invoke(this));
            }
            if (RT.booleanCast(((IFn)SomeVar.getRawRoot()).invoke(UnknownCardVar.getRawRoot(), cards)))
            {
                return RT.mapUniqueKeys(ReasonKey, UnknownCardCannotBePlayedKey, CardsPlayedKey, cards);
            }
            object hand = ((IFn)HandOfVar.getRawRoot()).invoke(this, pos);
            object ids = ((IFn)MapVar.getRawRoot()).invoke(IdKey, cards);
            if (RT.count(((IFn)SetVar.getRawRoot()).invoke(ids)) != RT.count(cards) || !RT.booleanCast(((IFn)CombiContainsVar.getRawRoot()).invoke(hand, RT.mapUniqueKeys(CardsKey, cards))))
            {
                return RT.mapUniqueKeys(ReasonKey, NotHaveCardsKey, CardsPlayedKey, cards, PlayerCardsKey, ((IFn)CardsKey).invoke(hand));
            }
            if (!RT.booleanCast(((IFn)FirstMoveValidVar.getRawRoot()).invoke(this, move)))
            {
                object startCard = RT.get(this.rules, StartCardKey);
                return RT.mapUniqueKeys(ReasonKey, MissingStarterCardKey, MustContainKey, startCard, StartCardKey, startCard);
            }
            object combi = ((IFn)AssocVar.getRawRoot()).invoke(hand, CardsKey, cards);
            if (((IFn)TypeVar.getRawRoot()).invoke(combi) == null)
            {
                return RT.mapUniqueKeys(ReasonKey, InvalidCombinationKey, CardsPlayedKey, cards);
            }
            object onTable = ((IFn)OnTableVar.getRawRoot()).invoke(this);
            if (!RT.booleanCast(((IFn)CanBeatVar.getRawRoot()).invoke(combi, onTable)))
            {
                return RT.mapUniqueKeys(ReasonKey, CanNotBeatKey, CardsPlayedKey, cards, CardsToBeatKey, ((IFn)CardsKey).invoke(onTable));
            }
            return null;
        }

        public object datafy()
        {
            object fields = ((IFn)IntoVar.getRawRoot()).invoke(RT.mapUniqueKeys(PlayersKey, this.players, OnTableKey, this.OnTable, OnTurnKey, this.OnTurn, NextPosKey, this.NextPos,
                MoveCountKey, this.MoveCount, GameOverKey, this.GameOver, RulesKey, this.rules), this.__extmap);
            return ((IFn)WithMetaVar.getRawRoot()).invoke(((IFn)PostwalkVar.getRawRoot()).invoke(DatafyVar.getRawRoot(), fields),
                RT.mapUniqueKeys(Keyword.intern(null, "ctor"), Symbol.intern(null, "map->BTGameState")));
        }
    }
}
