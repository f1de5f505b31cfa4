/*
 * Holds one game state as an immutable value with five fixed fields (rules, players, on-turn,
 * next-acts, end?) and an extension map for any other keys. The same value works as a Clojure
 * persistent map, a .NET IDictionary and a GameState. Every lookup, seq, count, assoc and equality
 * path maps the five keywords to the fields and sends any other key to __extmap, so a change to
 * one path has to be mirrored in the others. The underscore methods answer game queries by reading
 * the fields and passing them to functions in other namespaces through the Vars resolved once in
 * the static constructor. Changes produce new instances through assoc or withMeta and never alter
 * the fields of an existing one.
 */
using Magic;
using System;
using System.Collections.Generic;

namespace nornerio.gd {
	
	public partial class GdGameState : clojure.lang.Associative, GameState, clojure.lang.IObj, clojure.lang.IPersistentMap, clojure.lang.ILookup, clojure.lang.IPersistentCollection, System.Collections.IDictionary, clojure.core.protocols.Datafiable, clojure.lang.IRecord, clojure.lang.IHashEq, clojure.lang.IKeywordLookup, clojure.lang.Counted {
		// Start of variables.
		
		public readonly Object rules;
		
		/// <summary>
		/// Treated as a seat-indexed sequence: _cards reads an entry with nth by position and then
		/// its :cards, _hide_others_hand_cards maps over it with each index, and _cards also
		/// collects :flop-card from every entry.
		/// </summary>
		public readonly Object players;
		
		/// <summary>
		/// Exposed under the :on-turn keyword, not under its field name. _on_turn_moves treats it
		/// as a collection of acts that it filters, reverses and counts.
		/// </summary>
		public readonly Object TurnSeat;
		
		/// <summary>
		/// Exposed under the :next-acts keyword in valAt, seq, datafy and assoc.
		/// </summary>
		public readonly Object NextActList;
		
		/// <summary>
		/// Exposed as :end?. It is read with Clojure truthiness, so any value except null and false
		/// counts as ended and makes _game_result compute a result.
		/// </summary>
		public readonly Object Ended;
		
		/// <summary>
		/// Metadata map. It takes no part in Equals, equiv or the hashes, so withMeta can copy the
		/// cached hashes unchanged.
		/// </summary>
		public readonly Object __meta;
		
		/// <summary>
		/// Holds every key other than the five fixed ones. It is null when there are none, which is
		/// what create and the five-argument constructor produce. RT.count and RT.get accept null,
		/// so count and valAt still work on a state with no extra keys.
		/// </summary>
		public readonly Object __extmap;
		
		/// <summary>
		/// Cache for GetHashCode. Zero means not yet computed, and the seven-argument constructor
		/// that assoc uses always starts at zero, so a changed state never reuses an old hash.
		/// </summary>
		public int __hash;
		
		/// <summary>
		/// Cache for hasheq, with the same zero-means-empty rule as __hash.
		/// </summary>
		public int __hasheq;
		
		/// <summary>
		/// Keywords are interned once in the static constructor. Interned keywords are unique per
		/// name, so valAt, _cards and getLookupThunk can match them with reference equality instead
		/// of a value compare.
		/// </summary>
		internal static clojure.lang.Keyword WinPosKey;
		
		internal static clojure.lang.Keyword TurnFinishKey;
		
		internal static clojure.lang.Keyword StartLineKey;
		
		internal static clojure.lang.Keyword SourceSpanKey;
		
		internal static clojure.lang.Keyword FastRobotKey;
		
		internal static clojure.lang.Keyword OnTurnKey;
		
		internal static clojure.lang.Keyword ReplaceKey;
		
		internal static clojure.lang.Keyword TableCardsKey;
		
		internal static clojure.lang.Keyword WinnerKey;
		
		internal static clojure.lang.Keyword EndKey;
		
		internal static clojure.lang.Keyword PlayerCountKey;
		
		internal static clojure.lang.Keyword MovesKey;
		
		internal static clojure.lang.Keyword LoserKey;
		
		internal static clojure.lang.Keyword WinOrderKey;
		
		internal static clojure.lang.Keyword EndColumnKey;
		
		internal static clojure.lang.Keyword WinPointKey;
		
		internal static clojure.lang.Keyword PosKey;
		
		internal static clojure.lang.Keyword FinishOrderKey;
		
		internal static clojure.lang.Keyword TypeKey;
		
		internal static clojure.lang.Keyword PassAKey;
		
		internal static clojure.lang.Keyword HandKey;
		
		internal static clojure.lang.Keyword ActKey;
		
		internal static clojure.lang.Keyword FinishOrdersKey;
		
		internal static clojure.lang.Keyword RulesKey;
		
		internal static clojure.lang.Keyword FlopCardKey;
		
		internal static clojure.lang.Keyword ColumnKey;
		
		internal static clojure.lang.Keyword UpgradeKey;
		
		internal static clojure.lang.Keyword WinCampKey;
		
		internal static clojure.lang.Keyword NextActsKey;
		
		internal static clojure.lang.Keyword RoundRoleKey;
		
		internal static clojure.lang.Keyword PassCountKey;
		
		internal static clojure.lang.Keyword LineKey;
		
		internal static clojure.lang.Keyword CurrCampKey;
		
		internal static clojure.lang.Keyword CardsKey;
		
		internal static clojure.lang.Keyword EndLineKey;
		
		internal static clojure.lang.Keyword DoubleDownKey;
		
		internal static clojure.lang.Keyword StartColumnKey;
		
		internal static clojure.lang.Keyword PlayersKey;
		
		internal static clojure.lang.Keyword LegalCombiTypesKey;
		
		internal static clojure.lang.Keyword FlopKey;
		
		internal static clojure.lang.Keyword CombiTypesKey;
		
		internal static clojure.lang.Keyword PlayKey;
		
		internal static clojure.lang.Keyword ScoreStrategyKey;
		
		internal static clojure.lang.Keyword LevelCardNumKey;
		
		internal static clojure.lang.Keyword LookPartnerCardsKey;
		
		/// <summary>
		/// Vars are resolved once. Each call reads the current value through getRawRoot, which uses
		/// the root binding, or through deref, which also honours a thread-local binding, so a var
		/// that is redefined later is picked up without rebuilding this type.
		/// </summary>
		internal static clojure.lang.Var NotEmptyVar;
		
		internal static clojure.lang.Var ConcatVar;
		
		internal static clojure.lang.Var IntoVar;
		
		internal static clojure.lang.Var SortByVar;
		
		internal static clojure.lang.Var ClassVar;
		
		internal static clojure.lang.Var CombisToCombiTypesVar;
		
		internal static clojure.lang.Var ContainsVar;
		
		internal static clojure.lang.Var SortCardsInMoveVar;
		
		internal static clojure.lang.Var SelectKeysVar;
		
		internal static clojure.lang.Var FinishOrdersVar;
		
		internal static clojure.lang.Var RangeVar;
		
		internal static clojure.lang.Var SummaryVar;
		
		internal static clojure.lang.Var AssocVar;
		
		internal static clojure.lang.Var IntVar;
		
		internal static clojure.lang.Var WithMetaVar;
		
		internal static clojure.lang.Var NotVar;
		
		internal static clojure.lang.Var RetainLargerMovesVar;
		
		internal static clojure.lang.Var KeysVar;
		
		internal static clojure.lang.Var OnTableCombiVar;
		
		internal static clojure.lang.Var UnknownCardVar;
		
		internal static clojure.lang.Var TurnLastPlayVar;
		
		internal static clojure.lang.Var PlayerCountVar;
		
		internal static clojure.lang.Var AdvanceVar;
		
		internal static clojure.lang.Var ValsVar;
		
		internal static clojure.lang.Var SetVar;
		
		internal static clojure.lang.Var AllowActsVar;
		
		internal static clojure.lang.Var SeqVar;
		
		internal static clojure.lang.Var GameResultVar;
		
		internal static clojure.lang.Var EqualsVar;
		
		internal static clojure.lang.Var NotEqualsVar;
		
		internal static clojure.lang.Var UpdateVar;
		
		internal static clojure.lang.Var PartialVar;
		
		internal static clojure.lang.Var MapvVar;
		
		internal static clojure.lang.Var MapVar;
		
		internal static clojure.lang.Var FiltervVar;
		
		internal static clojure.lang.Var GameResultImplVar;
		
		internal static clojure.lang.Var CountVar;
		
		internal static clojure.lang.Var PossibleMovesVar;
		
		internal static clojure.lang.Var NthVar;
		
		internal static clojure.lang.Var RandNthVar;
		
		internal static clojure.lang.Var VectorVar;
		
		internal static clojure.lang.Var SeqPredVar;
		
		internal static clojure.lang.Var CardsVar;
		
		internal static clojure.lang.Var AdvanceNewVersionMoveVar;
		
		internal static clojure.lang.Var SomeVar;
		
		internal static clojure.lang.Var ReverseVar;
		
		internal static clojure.lang.Var MkScoreVar;
		
		internal static clojure.lang.Var IdenticalVar;
		
		internal static clojure.lang.Var PlusVar;
		
		internal static clojure.lang.Var MovesFromVar;
		
		internal static clojure.lang.Var StrVar;
		
		internal static clojure.lang.Var TakeWhileVar;
		
		internal static clojure.lang.Var MapIndexedVar;
		
		internal static clojure.lang.Var SortMovesVar;
		
		internal static clojure.lang.Var VecVar;
		
		internal static clojure.lang.Var MergeVar;
		
		internal static clojure.lang.Var FirstVar;
		
		internal static clojure.lang.Var CardsToCombisVar;
		
		internal static clojure.lang.Var IdentityVar;
		
		internal static clojure.lang.Var EmptyVar;
		
		internal static clojure.lang.Var LastVar;
		
		internal static clojure.lang.Var DissocVar;
		
		internal static clojure.lang.Var TurnFinishVar;
		
		internal static clojure.lang.Var InstantiateMovesVar;
		
		[ThreadStatic]
		internal static CallsiteInstanceMethod02 assocCallsite;
		
		// End of variables.
		static GdGameState() {
			// A null namespace gives plain keywords such as :rules. Keyword.intern returns the
			// same instance as any other intern of that name, which the reference comparisons
			// elsewhere depend on.
			WinPosKey = clojure.lang.Keyword.intern(null,"win-pos");
			TurnFinishKey = clojure.lang.Keyword.intern(null,"turn-finish?");
			StartLineKey = clojure.lang.Keyword.intern(null,"start-line");
			SourceSpanKey = clojure.lang.Keyword.intern(null,"source-span");
			FastRobotKey = clojure.lang.Keyword.intern(null,"fast-robot?");
			OnTurnKey = clojure.lang.Keyword.intern(null,"on-turn");
			ReplaceKey = clojure.lang.Keyword.intern(null,"replace");
			TableCardsKey = clojure.lang.Keyword.intern(null,"table-cards");
			WinnerKey = clojure.lang.Keyword.intern(null,"winner");
			EndKey = clojure.lang.Keyword.intern(null,"end?");
			PlayerCountKey = clojure.lang.Keyword.intern(null,"player-count");
			MovesKey = clojure.lang.Keyword.intern(null,"moves");
			LoserKey = clojure.lang.Keyword.intern(null,"loser");
			WinOrderKey = clojure.lang.Keyword.intern(null,"win-order");
			EndColumnKey = clojure.lang.Keyword.intern(null,"end-column");
			WinPointKey = clojure.lang.Keyword.intern(null,"win-point");
			PosKey = clojure.lang.Keyword.intern(null,"pos");
			FinishOrderKey = clojure.lang.Keyword.intern(null,"finish-order");
			TypeKey = clojure.lang.Keyword.intern(null,"type");
			PassAKey = clojure.lang.Keyword.intern(null,"pass-a?");
			HandKey = clojure.lang.Keyword.intern(null,"hand");
			ActKey = clojure.lang.Keyword.intern(null,"act");
			FinishOrdersKey = clojure.lang.Keyword.intern(null,"finish-orders");
			RulesKey = clojure.lang.Keyword.intern(null,"rules");
			FlopCardKey = clojure.lang.Keyword.intern(null,"flop-card");
			ColumnKey = clojure.lang.Keyword.intern(null,"column");
			UpgradeKey = clojure.lang.Keyword.intern(null,"upgrade");
			WinCampKey = clojure.lang.Keyword.intern(null,"win-camp");
			NextActsKey = clojure.lang.Keyword.intern(null,"next-acts");
			RoundRoleKey = clojure.lang.Keyword.intern(null,"round-role");
			PassCountKey = clojure.lang.Keyword.intern(null,"pass-cnt");
			LineKey = clojure.lang.Keyword.intern(null,"line");
			CurrCampKey = clojure.lang.Keyword.intern(null,"curr-camp");
			CardsKey = clojure.lang.Keyword.intern(null,"cards");
			EndLineKey = clojure.lang.Keyword.intern(null,"end-line");
			DoubleDownKey = clojure.lang.Keyword.intern(null,"double-down?");
			StartColumnKey = clojure.lang.Keyword.intern(null,"start-column");
			PlayersKey = clojure.lang.Keyword.intern(null,"players");
			LegalCombiTypesKey = clojure.lang.Keyword.intern(null,"legal-combi-types");
			FlopKey = clojure.lang.Keyword.intern(null,"flop");
			CombiTypesKey = clojure.lang.Keyword.intern(null,"combi-types");
			PlayKey = clojure.lang.Keyword.intern(null,"play");
			ScoreStrategyKey = clojure.lang.Keyword.intern(null,"score-strategy");
			LevelCardNumKey = clojure.lang.Keyword.intern(null,"level-card-num");
			LookPartnerCardsKey = clojure.lang.Keyword.intern(null,"look-partner-cards");
			// RT.var finds or creates the var by namespace and name. Only the Var object is stored
			// here, and its value is fetched at each call.
			NotEmptyVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "not-empty")));
			ConcatVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "concat")));
			IntoVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "into")));
			SortByVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "sort-by")));
			ClassVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "class")));
			CombisToCombiTypesVar = ((clojure.lang.Var)(clojure.lang.RT.var("nornerio.gd", "combis->combi-types")));
			ContainsVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "contains?")));
			SortCardsInMoveVar = ((clojure.lang.Var)(clojure.lang.RT.var("nornerio.gd", "sort-cards-in-move")));
			SelectKeysVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "select-keys")));
			FinishOrdersVar = ((clojure.lang.Var)(clojure.lang.RT.var("nornerio.gd.core", "finish-orders")));
			RangeVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "range")));
			SummaryVar = ((clojure.lang.Var)(clojure.lang.RT.var("nornerio.gd", "-summary")));
			AssocVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "assoc")));
			IntVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "int")));
			WithMetaVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "with-meta")));
			NotVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "not")));
			RetainLargerMovesVar = ((clojure.lang.Var)(clojure.lang.RT.var("nornerio.gd", "retain-larger-moves")));
			KeysVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "keys")));
			OnTableCombiVar = ((clojure.lang.Var)(clojure.lang.RT.var("nornerio.gd", "on-table-combi")));
			UnknownCardVar = ((clojure.lang.Var)(clojure.lang.RT.var("norsavel.poker-utils.card", "unknown-card")));
			TurnLastPlayVar = ((clojure.lang.Var)(clojure.lang.RT.var("nornerio.gd.core", "turn-last-play")));
			PlayerCountVar = ((clojure.lang.Var)(clojure.lang.RT.var("nornerio.gd", "-player-count")));
			AdvanceVar = ((clojure.lang.Var)(clojure.lang.RT.var("nornerio.gd", "advance")));
			ValsVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "vals")));
			SetVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "set")));
			AllowActsVar = ((clojure.lang.Var)(clojure.lang.RT.var("nornerio.gd.rulesets", "allow-acts")));
			SeqVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "seq")));
			GameResultVar = ((clojure.lang.Var)(clojure.lang.RT.var("nornerio.gd.core", "game-result")));
			EqualsVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "=")));
			NotEqualsVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "not=")));
			UpdateVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "update")));
			PartialVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "partial")));
			MapvVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "mapv")));
			MapVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "map")));
			FiltervVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "filterv")));
			GameResultImplVar = ((clojure.lang.Var)(clojure.lang.RT.var("nornerio.gd", "-game-result")));
			CountVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "count")));
			PossibleMovesVar = ((clojure.lang.Var)(clojure.lang.RT.var("nornerio.gd", "possible-moves")));
			NthVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "nth")));
			RandNthVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "rand-nth")));
			VectorVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "vector")));
			SeqPredVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "seq?")));
			CardsVar = ((clojure.lang.Var)(clojure.lang.RT.var("nornerio.gd", "-cards")));
			AdvanceNewVersionMoveVar = ((clojure.lang.Var)(clojure.lang.RT.var("nornerio.gd", "advance-new-version-move")));
			SomeVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "some")));
			ReverseVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "reverse")));
			MkScoreVar = ((clojure.lang.Var)(clojure.lang.RT.var("nornerio.gd.score", "mk-score")));
			IdenticalVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "identical?")));
			PlusVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "+")));
			MovesFromVar = ((clojure.lang.Var)(clojure.lang.RT.var("nornerio.gd", "moves-from")));
			StrVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "str")));
			TakeWhileVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "take-while")));
			MapIndexedVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "map-indexed")));
			SortMovesVar = ((clojure.lang.Var)(clojure.lang.RT.var("nornerio.gd", "sort-moves")));
			VecVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "vec")));
			MergeVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "merge")));
			FirstVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "first")));
			CardsToCombisVar = ((clojure.lang.Var)(clojure.lang.RT.var("nornerio.gd.combination", "cards->combis")));
			IdentityVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "identity")));
			EmptyVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "empty?")));
			LastVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "last")));
			DissocVar = ((clojure.lang.Var)(clojure.lang.RT.var("clojure.core", "dissoc")));
			TurnFinishVar = ((clojure.lang.Var)(clojure.lang.RT.var("nornerio.gd.core", "turn-finish?")));
			InstantiateMovesVar = ((clojure.lang.Var)(clojure.lang.RT.var("nornerio.gd", "instantiate-moves")));
		}
		

		/// <summary>
		/// Full constructor. The hash arguments let withMeta carry the existing caches over,
		/// because metadata does not change map content.
		/// </summary>
		public GdGameState(Object rules, Object players, Object turnSeat, Object nextActList, Object ended, Object __meta, Object __extmap, int __hash, int __hasheq) {
			this.rules = rules;
			this.players = players;
			this.TurnSeat = turnSeat;
			this.NextActList = nextActList;
			this.Ended = ended;
			this.__meta = __meta;
			this.__extmap = __extmap;
			this.__hash = __hash;
			this.__hasheq = __hasheq;
		}
		
		/// <summary>
		/// Passes zero for both hashes so the new instance computes them lazily. Both assoc
		/// implementations build through this path.
		/// </summary>
		public GdGameState(Object rules, Object players, Object turnSeat, Object nextActList, Object ended, Object __meta, Object __extmap) : this(rules, players, turnSeat, nextActList, ended, __meta, __extmap, 0, 0) {
		}

		/// <summary>
		/// Builds a state with no metadata and no extra keys.
		/// </summary>
		public GdGameState(Object rules, Object players, Object turnSeat, Object nextActList, Object ended) : this(rules, players, turnSeat, nextActList, ended, null, null, 0, 0) {
		}

		/// <summary>
		/// Lists the field symbols in declaration order. The names on-turn, next-acts and end?
		/// correspond to the TurnSeat, NextActList and Ended fields.
		/// </summary>
		public static clojure.lang.IPersistentVector getBasis() {
			return ((clojure.lang.IPersistentVector)(((clojure.lang.APersistentVector)(clojure.lang.RT.vector(clojure.lang.Symbol.intern(null, "rules"), clojure.lang.Symbol.intern(null, "players"), clojure.lang.Symbol.intern(null, "on-turn"), clojure.lang.Symbol.intern(null, "next-acts"), clojure.lang.Symbol.intern(null, "end?"))))));
		}

		/// <summary>
		/// Takes each of the five keys out of the map, and whatever remains becomes the extension
		/// map. For example, {:rules r :players p :x 1} gives rules r, players p, null for on-turn,
		/// next-acts and end?, and __extmap {:x 1}. A map with only the five keys leaves no
		/// remainder, and seqOrElse turns that into a null extension map.
		/// </summary>
		public static GdGameState create(clojure.lang.IPersistentMap map) {
			clojure.lang.Keyword key = clojure.lang.Keyword.intern(null, "rules");
			Object rulesValue = ((clojure.lang.ILookup)(map)).valAt(key, null);
			map = ((clojure.lang.IPersistentMap)(map.without(key)));
			key = clojure.lang.Keyword.intern(null, "players");
			Object playersValue = ((clojure.lang.ILookup)(map)).valAt(key, null);
			map = ((clojure.lang.IPersistentMap)(map.without(key)));
			key = clojure.lang.Keyword.intern(null, "on-turn");
			Object turnSeatValue = ((clojure.lang.ILookup)(map)).valAt(key, null);
			map = ((clojure.lang.IPersistentMap)(map.without(key)));
			key = clojure.lang.Keyword.intern(null, "next-acts");
			Object nextActsValue = ((clojure.lang.ILookup)(map)).valAt(key, null);
			map = ((clojure.lang.IPersistentMap)(map.without(key)));
			key = clojure.lang.Keyword.intern(null, "end?");
			Object endedValue = ((clojure.lang.ILookup)(map)).valAt(key, null);
			map = ((clojure.lang.IPersistentMap)(map.without(key)));
			return new GdGameState(rulesValue, playersValue, turnSeatValue, nextActsValue, endedValue, null, clojure.lang.RT.seqOrElse(map), 0, 0);
		}

		/// <summary>
		/// Reading the indexer delegates to valAt and gives null for an absent key. Writing always
		/// throws because the state is immutable.
		/// </summary>
		public Object this[Object key] {
			get {
				return ((clojure.lang.ILookup)(this)).valAt(key);
			}
			set {
				throw new System.NotSupportedException();
			}
		}

		/// <summary>
		/// Delegates to imap-cons, which adds the given entry or entries through assoc on this
		/// value, so the result goes through the assoc branches below.
		/// </summary>
		clojure.lang.IPersistentMap clojure.lang.IPersistentMap.cons(Object entry) {
			return ((clojure.lang.IPersistentMap)(((clojure.lang.IFn)(clojure.lang.RT.var("clojure.core", "imap-cons"))).invoke(this, entry)));
		}

		/// <summary>
		/// Looks up the first flop card through -cards with {:type :flop} and gives it to an
		/// UnknownCardGuard. Every player entry, together with its seat index, then goes through a
		/// CardsUpdater that holds the viewer's pos and that guard, and the result replaces
		/// :players in a new state.
		/// </summary>
		public Object _hide_others_hand_cards(Object pos) {
			Object flopCard = ((clojure.lang.IFn)(FirstVar.getRawRoot())).invoke(((clojure.lang.IFn)(CardsVar.getRawRoot())).invoke(this, ((clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(TypeKey, FlopKey)))));
			UnknownCardGuard guard = new UnknownCardGuard();
			guard.expectedCard = flopCard;
			// Attaches a fixed metadata map keyed by line, column and source-span to the guard
			// function. This does not change how the function is called.
			clojure.lang.IObj guardFn = ((clojure.lang.IObj)(guard)).withMeta(((clojure.lang.IPersistentMap)(clojure.lang.RT.mapUniqueKeys(LineKey, 154, ColumnKey, 22, SourceSpanKey, ((clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(StartLineKey, 154, StartColumnKey, 22, EndLineKey, 154, EndColumnKey, 86)))))));
			clojure.lang.IFn vec = ((clojure.lang.IFn)(VecVar.getRawRoot()));
			clojure.lang.IFn mapIndexed = ((clojure.lang.IFn)(MapIndexedVar.getRawRoot()));
			CardsUpdater updater = new CardsUpdater();
			updater.pos = pos;
			updater.cardsTemplate = guardFn;
			// map-indexed passes (index, player) to the updater. vec realises the lazy result into
			// a vector so that later nth lookups by seat stay indexed.
			Object newPlayers = vec.invoke(mapIndexed.invoke(((clojure.lang.IObj)(updater)).withMeta(((clojure.lang.IPersistentMap)(clojure.lang.RT.mapUniqueKeys(LineKey, 156, ColumnKey, 42, SourceSpanKey, ((clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(StartLineKey, 156, StartColumnKey, 42, EndLineKey, 159, EndColumnKey, 89))))))), players));
			return ((clojure.lang.IFn)(AssocVar.getRawRoot())).invoke(this, PlayersKey, newPlayers);
		}

		/// <summary>
		/// Uses deref, so a thread-local binding of instantiate-moves takes effect. The state
		/// contributes only its rules as the first argument.
		/// </summary>
		public Object _instantiate_moves(Object moves, Object options) {
			return ((clojure.lang.IFn)(InstantiateMovesVar.deref())).invoke(rules, moves, options);
		}

		/// <summary>
		/// Throws because a state cannot exist without its fixed fields, so there is no meaningful
		/// empty value.
		/// </summary>
		public clojure.lang.IPersistentCollection empty() {
			throw new System.InvalidOperationException(((string)(((clojure.lang.IFn)(StrVar.getRawRoot())).invoke("Can't create empty: ", "nornerio.gd.GdGameState"))));
		}

		/// <summary>
		/// Builds a summary from :curr-camp and :level-card-num in the rules, plus the round result
		/// when -game-result returns a truthy value.
		/// </summary>
		public Object _summary() {
			clojure.lang.IFn merge = ((clojure.lang.IFn)(MergeVar.getRawRoot()));
			Object rulesSummary = ((clojure.lang.IFn)(SelectKeysVar.getRawRoot())).invoke(this.rules, ((clojure.lang.APersistentVector)(clojure.lang.RT.vector(CurrCampKey, LevelCardNumKey))));
			Object gameResult = ((clojure.lang.IFn)(GameResultImplVar.getRawRoot())).invoke(this);
			Object resultSummary;
			// Clojure truthiness: only null and false are false. The same test appears throughout
			// this file.
			if (!(gameResult is Boolean ? (Boolean)(gameResult) : gameResult != null)) {
				resultSummary = null;
			} else {
				Object isSeq = ((clojure.lang.IFn)(SeqPredVar.getRawRoot())).invoke(gameResult);
				// Accepts the result either as a map or as a seq of alternating keys and values.
				// For example, (:win-camp 0 :upgrade 2) becomes the map {:win-camp 0 :upgrade 2}
				// before the lookups.
				Object resultMap = (((isSeq is Boolean) ? (Boolean)(isSeq) : isSeq != null)) ? clojure.lang.PersistentHashMap.create(((clojure.lang.ISeq)(((clojure.lang.IFn)(SeqVar.getRawRoot())).invoke(((clojure.lang.ISeq)(gameResult)))))) : gameResult;
				Object finishOrders = clojure.lang.RT.get(resultMap, FinishOrdersKey);
				Object winCamp = clojure.lang.RT.get(resultMap, WinCampKey);
				clojure.lang.IFn mergeResult = ((clojure.lang.IFn)(MergeVar.getRawRoot()));
				Object resultKeys = ((clojure.lang.IFn)(SelectKeysVar.getRawRoot())).invoke(resultMap, ((clojure.lang.APersistentVector)(clojure.lang.RT.vector(PassAKey, WinPointKey, WinCampKey, UpgradeKey, DoubleDownKey))));
				Object[] playersEntry = new Object[2];
				playersEntry[0] = PlayersKey;
				clojure.lang.IFn mapv = ((clojure.lang.IFn)(MapvVar.getRawRoot()));
				RoundResultBuilder builder = new RoundResultBuilder();
				builder.winnerPredicate = winCamp;
				builder.finishOrder = finishOrders;
				// Builds one :players entry per seat index. With 4 players, range yields 0 to 3
				// and mapv produces a four-element vector, each element made by the builder from
				// the seat index, :win-camp and :finish-orders.
				playersEntry[1] = mapv.invoke(((clojure.lang.IObj)(builder)).withMeta(((clojure.lang.IPersistentMap)(clojure.lang.RT.mapUniqueKeys(LineKey, 132, ColumnKey, 38, SourceSpanKey, ((clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(StartLineKey, 132, StartColumnKey, 38, EndLineKey, 135, EndColumnKey, 79))))))), ((clojure.lang.IFn)(RangeVar.getRawRoot())).invoke(((clojure.lang.IFn)(PlayerCountVar.getRawRoot())).invoke(this)));
				resultSummary = mergeResult.invoke(resultKeys, ((clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(playersEntry))));
			}

			// merge skips a null second map, so an unfinished game gives only the two rules keys.
			return merge.invoke(rulesSummary, resultSummary);
		}

		/// <summary>
		/// Returns only the five fixed fields as a plain map. Extra keys in __extmap and the
		/// metadata are not included.
		/// </summary>
		public Object datafy() {
			return ((clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(RulesKey, this.rules, PlayersKey, this.players, OnTurnKey, this.TurnSeat, NextActsKey, this.NextActList, EndKey, this.Ended)));
		}

		/// <summary>
		/// Splits the cards into combinations under the rules and then reduces those to combination
		/// types. The two-argument overload below can also override the types and add :replace.
		/// </summary>
		public Object _combi_types(Object cards) {
			return ((clojure.lang.IFn)(CombisToCombiTypesVar.deref())).invoke(((clojure.lang.IFn)(CardsToCombisVar.getRawRoot())).invoke(this.rules, cards));
		}

		public clojure.lang.IPersistentMap meta() {
			return ((clojure.lang.IPersistentMap)(this.__meta));
		}

		/// <summary>
		/// Uses deref so that a thread-local binding of moves-from takes effect.
		/// </summary>
		public Object _moves_from(Object move) {
			return ((clojure.lang.IFn)(MovesFromVar.deref())).invoke(this, move);
		}

		/// <summary>
		/// The query can be a map or a seq of alternating keys and values, such as {:type :hand
		/// :pos 2}. The result is null for any :type other than :flop or :hand.
		/// </summary>
		public Object _cards(Object query) {
			Object isSeq = ((clojure.lang.IFn)(SeqPredVar.getRawRoot())).invoke(query);
			Object queryMap = (((isSeq is Boolean) ? (Boolean)(isSeq) : isSeq != null)) ? clojure.lang.PersistentHashMap.create(((clojure.lang.ISeq)(((clojure.lang.IFn)(SeqVar.getRawRoot())).invoke(((clojure.lang.ISeq)(query)))))) : query;
			Object type = clojure.lang.RT.get(queryMap, TypeKey);
			Object pos = clojure.lang.RT.get(queryMap, PosKey);
			Object result;
			// Reference comparison works here because keywords are interned.
			if(type == (Object)FlopKey) {
				Object flopCards = ((clojure.lang.IFn)(MapVar.getRawRoot())).invoke(FlopCardKey, this.players);
				// some with identity returns the first truthy :flop-card among the players. That
				// card is wrapped in a one-element vector, and the result is null if no player has
				// one.
				Object flopCard = (clojure.lang.Util.identical(flopCards, null)) ? null : ((clojure.lang.IFn)(SomeVar.getRawRoot())).invoke(IdentityVar.getRawRoot(), flopCards);
				result = (clojure.lang.Util.identical(flopCard, null)) ? null : ((clojure.lang.IFn)(VectorVar.getRawRoot())).invoke(flopCard);
			} else if(type == (Object)HandKey) {
				// nth with a null default means a position outside the players vector gives null
				// instead of throwing, and (:cards nil) is also null.
				result = ((clojure.lang.IFn)(CardsKey)).invoke(((clojure.lang.IFn)(NthVar.getRawRoot())).invoke(this.players, pos, null));
			} else {
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Enumerates the five fixed keys in order first, then the entries of __extmap.
		/// </summary>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return (IEnumerator<Object>)(new clojure.lang.RecordEnumerable(this, ((clojure.lang.IPersistentVector)(((clojure.lang.APersistentVector)(clojure.lang.RT.vector(RulesKey, PlayersKey, OnTurnKey, NextActsKey, EndKey))))), clojure.lang.RT.iter(this.__extmap))).GetEnumerator();
		}
		
		/// <summary>
		/// Returns the field directly without any copy or conversion.
		/// </summary>
		public Object _on_turn() {
			return this.TurnSeat;
		}
		
		/// <summary>
		/// Reports a fixed size because Add and Remove always throw.
		/// </summary>
		public bool IsFixedSize {
			get {
				return true;
			}
		}
		
		public void Add(Object key, Object value) {
			throw new System.NotSupportedException();
		}
		
		public Object SyncRoot {
			get {
				return this;
			}
		}
		
		/// <summary>
		/// Copies every field and both hash caches unchanged and swaps in only the new metadata.
		/// </summary>
		public clojure.lang.IObj withMeta(clojure.lang.IPersistentMap meta) {
			return ((clojure.lang.IObj)(new GdGameState(this.rules, this.players, this.TurnSeat, this.NextActList, this.Ended, meta, this.__extmap, this.__hash, this.__hasheq)));
		}

		/// <summary>
		/// Builds a Clojure set from keys(this), so it holds the five fixed keywords plus any
		/// extension keys.
		/// </summary>
		public System.Collections.ICollection Keys {
			get {
				return ((System.Collections.ICollection)(((clojure.lang.IFn)(SetVar.getRawRoot())).invoke(((clojure.lang.IFn)(KeysVar.getRawRoot())).invoke(this))));
			}
		}

		/// <summary>
		/// Reports the on-turn value under :moves, together with :turn-finish? and :pass-cnt.
		/// :table-cards is added only when the on-table combination has cards, and :win-pos only
		/// when the turn is finished and its last play has a truthy :pos.
		/// </summary>
		public Object _on_turn_moves() {
			Object turnFinished = ((clojure.lang.IFn)(TurnFinishVar.getRawRoot())).invoke(this);
			clojure.lang.IFn merge = ((clojure.lang.IFn)(MergeVar.getRawRoot()));
			// :pass-cnt is the length of the trailing run of entries that EmptyCardsCheck accepts,
			// taken among the entries that ActIsPlayCheck keeps. For example, if the filtered
			// entries are [a b c] and the check accepts c and b but not a, then reverse gives [c b
			// a], take-while stops at a, and the count is 2.
			clojure.lang.APersistentMap movesInfo = ((clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(MovesKey, this.TurnSeat, TurnFinishKey, turnFinished, PassCountKey, clojure.lang.RT.count(((clojure.lang.IFn)(TakeWhileVar.getRawRoot())).invoke(new EmptyCardsCheck(), ((clojure.lang.IFn)(ReverseVar.getRawRoot())).invoke(((clojure.lang.IFn)(FiltervVar.getRawRoot())).invoke(new ActIsPlayCheck(), this.TurnSeat)))))));
			Object tableCards = ((clojure.lang.IFn)(CardsKey)).invoke(((clojure.lang.IFn)(OnTableCombiVar.deref())).invoke(this));
			clojure.lang.APersistentMap tableInfo;
			// A null or false :cards on the table combination leaves tableInfo null, and merge
			// then leaves :table-cards out.
			if(!(((tableCards is Boolean) ? (Boolean)(tableCards) : tableCards != null))) {
				tableInfo = null;
			} else {
				tableInfo = ((clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(TableCardsKey, tableCards)));
			}
			clojure.lang.APersistentMap winInfo;
			if(!(((turnFinished is Boolean) ? (Boolean)(turnFinished) : turnFinished != null))) {
				winInfo = null;
			} else {
				// turn-last-play reads the same on-turn value. A seat number of 0 is truthy in
				// Clojure, so seat 0 is still reported as :win-pos.
				Object winPos = ((clojure.lang.IFn)(PosKey)).invoke(((clojure.lang.IFn)(TurnLastPlayVar.getRawRoot())).invoke(this.TurnSeat));
				if(!(((winPos is Boolean) ? (Boolean)(winPos) : winPos != null))) {
					winInfo = null;
				} else {
					winInfo = ((clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(WinPosKey, winPos)));
				}
			}

			// merge ignores the null maps, so absent parts simply add no keys.
			return merge.invoke(movesInfo, tableInfo, winInfo);
		}

		/// <summary>
		/// Produces map entries for the five fixed keys in a fixed order, followed by the __extmap
		/// entries. The result is never empty because the five fixed entries are always present.
		/// </summary>
		public clojure.lang.ISeq seq() {
			return ((clojure.lang.ISeq)(((clojure.lang.IFn)(SeqVar.getRawRoot())).invoke(((clojure.lang.IFn)(ConcatVar.getRawRoot())).invoke(((clojure.lang.APersistentVector)(clojure.lang.RT.vector(clojure.lang.MapEntry.create(RulesKey, this.rules), clojure.lang.MapEntry.create(PlayersKey, this.players), clojure.lang.MapEntry.create(OnTurnKey, this.TurnSeat), clojure.lang.MapEntry.create(NextActsKey, this.NextActList), clojure.lang.MapEntry.create(EndKey, this.Ended)))), this.__extmap))));
		}

		/// <summary>
		/// Matches the five keywords by reference and returns the field even when it is null, so
		/// notFound is used only for keys stored in __extmap. Any other key, including a
		/// non-keyword key, is looked up in __extmap.
		/// </summary>
		public Object valAt(Object key, Object notFound) {
			Object result;
			if(key == (Object)OnTurnKey) {
				result = this.TurnSeat;
			} else if(key == (Object)EndKey) {
				result = this.Ended;
			} else if(key == (Object)PlayersKey) {
				result = this.players;
			} else if(key == (Object)NextActsKey) {
				result = this.NextActList;
			} else if(key == (Object)RulesKey) {
				result = this.rules;
			} else {
				result = clojure.lang.RT.get(this.__extmap, key, notFound);
			}
			return result;
		}

		/// <summary>
		/// Reads only the players, not the rules or the turn state.
		/// </summary>
		public Object _finish_orders() {
			return ((clojure.lang.IFn)(FinishOrdersVar.getRawRoot())).invoke(this.players);
		}

		/// <summary>
		/// Works out the robot's move for the seat pos. It gets the possible moves with the rules'
		/// :fast-robot? flag, sorts them using the rules, keeps the result of retain-larger-moves,
		/// picks one and orders the cards inside the chosen move.
		/// </summary>
		public Object _robot_move(Object pos) {
			Object rulesValue = this.rules;
			Object isSeq = ((clojure.lang.IFn)(SeqPredVar.getRawRoot())).invoke(rulesValue);
			Object rulesMap = (((isSeq is Boolean) ? (Boolean)(isSeq) : isSeq != null)) ? clojure.lang.PersistentHashMap.create(((clojure.lang.ISeq)(((clojure.lang.IFn)(SeqVar.getRawRoot())).invoke(((clojure.lang.ISeq)(rulesValue)))))) : rulesValue;
			Object fastRobot = clojure.lang.RT.get(rulesMap, FastRobotKey);
			// With :fast-robot? truthy the pick is deterministic (last of the kept moves).
			// Otherwise it is random through rand-nth.
			Object pick = ((((fastRobot is Boolean) ? (Boolean)(fastRobot) : fastRobot != null)) ? LastVar.getRawRoot() : RandNthVar.getRawRoot());
			// The calls run from the inside out: possible-moves, then sort-moves with the rules
			// bound by partial, then retain-larger-moves, then the pick, then sort-cards-in-move.
			return ((clojure.lang.IFn)(SortCardsInMoveVar.deref())).invoke(((clojure.lang.IFn)(pick)).invoke(((clojure.lang.IFn)(RetainLargerMovesVar.deref())).invoke(((clojure.lang.IFn)(((clojure.lang.IFn)(PartialVar.getRawRoot())).invoke(SortMovesVar.deref(), this.rules))).invoke(((clojure.lang.IFn)(PossibleMovesVar.deref())).invoke(this, pos, fastRobot, false)))));
		}

		/// <summary>
		/// Uses general map equality, so a plain map with the same entries can compare equal. equiv
		/// below also requires the same class.
		/// </summary>
		public override bool Equals(Object other) {
			return (clojure.lang.APersistentMap.mapEquals(this, other));
		}

		/// <summary>
		/// Passes this instance as the notFound sentinel, because null cannot distinguish an absent
		/// key from a present null value. The five fixed keys are therefore always reported as
		/// present.
		/// </summary>
		public bool containsKey(Object key) {
			return (!(clojure.lang.Util.identical(this, ((clojure.lang.ILookup)(this)).valAt(key, this))));
		}

		/// <summary>
		/// Reads :player-count from the rules instead of counting the players vector.
		/// </summary>
		public Object _player_count() {
			return ((clojure.lang.IFn)(PlayerCountKey)).invoke(this.rules);
		}

		/// <summary>
		/// Same behaviour as the IPersistentMap.cons implementation, exposed through
		/// IPersistentCollection.
		/// </summary>
		clojure.lang.IPersistentCollection clojure.lang.IPersistentCollection.cons(object entry) {
			return ((clojure.lang.IPersistentCollection)(((clojure.lang.IFn)(clojure.lang.RT.var("clojure.core", "imap-cons"))).invoke(this, entry)));
		}

		/// <summary>
		/// Returns null until Ended is truthy. After that it computes the result from the rules and
		/// players on every call, without caching.
		/// </summary>
		public Object _game_result() {
			Object ended = this.Ended;
			return ((((ended is Boolean) ? (Boolean)(ended) : ended != null)) ? ((clojure.lang.IFn)(GameResultVar.getRawRoot())).invoke(this.rules, this.players) : null);
		}

		/// <summary>
		/// Gives a field thunk for each of the five fixed keywords, keyed to this record's class.
		/// Any other keyword gets null, so keyword lookup falls back to valAt.
		/// </summary>
		public clojure.lang.ILookupThunk getLookupThunk(clojure.lang.Keyword key) {
			Object recordClass = ((clojure.lang.IFn)(ClassVar.getRawRoot())).invoke(this);
			Object thunk;
			if(key == (Object)OnTurnKey) {
				thunk = new IeFieldThunk(recordClass);
			} else if(key == (Object)EndKey) {
				thunk = new IhFieldThunk(recordClass);
			} else if(key == (Object)PlayersKey) {
				thunk = new PlayersFieldThunk(recordClass);
			} else if(key == (Object)NextActsKey) {
				thunk = new IgFieldThunk(recordClass);
			} else if(key == (Object)RulesKey) {
				thunk = new RulesFieldThunk(recordClass);
			} else {
				thunk = null;
			}
			return ((clojure.lang.ILookupThunk)(thunk));
		}

		public Object _players() {
			return this.players;
		}

		/// <summary>
		/// Looks up the move's :act in the root value of allow-acts. A truthy hit goes to advance,
		/// and any other act, including a missing one, goes to advance-new-version-move.
		/// </summary>
		public Object _advance(Object move) {
			Object allowed = clojure.lang.RT.get(AllowActsVar.getRawRoot(), ((clojure.lang.IFn)(ActKey)).invoke(move));
			return ((((allowed is Boolean) ? (Boolean)(allowed) : allowed != null)) ? ((clojure.lang.IFn)(AdvanceVar.deref())).invoke(this, move) : ((clojure.lang.IFn)(AdvanceNewVersionMoveVar.deref())).invoke(this, move));
		}

		/// <summary>
		/// Uses the same sentinel approach as containsKey, so the five fixed keys always give an
		/// entry, even when their value is null.
		/// </summary>
		public clojure.lang.IMapEntry entryAt(Object key) {
			Object value = ((clojure.lang.ILookup)(this)).valAt(key, this);
			return ((clojure.lang.IMapEntry)(((clojure.lang.Util.identical(this, value)) ? null : clojure.lang.MapEntry.create(key, value))));
		}

		public void Remove(Object key) {
			throw new System.NotSupportedException();
		}
		
		public bool IsReadOnly {
			get {
				return true;
			}
		}
		
		/// <summary>
		/// IDictionary view of containsKey.
		/// </summary>
		public bool Contains(Object key) {
			return ((clojure.lang.Associative)(this)).containsKey(key);
		}

		/// <summary>
		/// Equals 5 plus the number of extension keys.
		/// </summary>
		public int Count {
			get {
				return ((clojure.lang.IPersistentMap)(this)).count();
			}
		}

		/// <summary>
		/// Passes false and true as the last two arguments to possible-moves, where _robot_move
		/// passes the fast-robot flag and false.
		/// </summary>
		public Object _possible_moves(Object pos) {
			return ((clojure.lang.IFn)(PossibleMovesVar.deref())).invoke(this, pos, false, true);
		}

		/// <summary>
		/// Throws when the key is already present, which always happens for the five fixed keys.
		/// Otherwise it calls assoc through a call site that is created lazily, once per thread,
		/// because the field is ThreadStatic.
		/// </summary>
		public clojure.lang.IPersistentMap assocEx(Object key, Object value) {
			Object result;
			if (!(((clojure.lang.Associative)(this)).containsKey(key))){
				if(assocCallsite == null) {
					assocCallsite = new CallsiteInstanceMethod02("assoc");
				}

				result = assocCallsite.Invoke(this, key, value);
			}else{
				throw new System.Exception("Key already present");
			}

			return ((clojure.lang.IPersistentMap)(result));
		}

		/// <summary>
		/// Always at least 5. For example, an extension map with two keys gives 7, and a null
		/// extension map counts as 0.
		/// </summary>
		int clojure.lang.IPersistentMap.count() {
			return 5 + clojure.lang.RT.count(this.__extmap);
		}

		public Object valAt(Object key) {
			return ((clojure.lang.ILookup)(this)).valAt(key, null);
		}

		/// <summary>
		/// Replaces the move's :cards through UnknownCardMapper only for a :look-partner-cards act
		/// whose :pos differs from the viewer's pos. For example, with pos 1, a move by seat 3 is
		/// changed and a move by seat 1 is returned as is, and so is any other act.
		/// </summary>
		public Object _hide_move_should_not_know(Object pos, Object move) {
			Object lookPartner = ((clojure.lang.IFn)(EqualsVar.getRawRoot())).invoke(LookPartnerCardsKey, ((clojure.lang.IFn)(ActKey)).invoke(move));
			Object shouldHide;
			if(!(((lookPartner is Boolean) ? (Boolean)(lookPartner) : lookPartner != null))) {
				shouldHide = lookPartner;
			} else {
				Object otherSeat = ((clojure.lang.IFn)(NotEqualsVar.getRawRoot())).invoke(pos, ((clojure.lang.IFn)(PosKey)).invoke(move));
				shouldHide = ((((otherSeat is Boolean) ? (Boolean)(otherSeat) : otherSeat != null)) ? (Boolean)(true) : (Boolean)(false));
			}

			return ((((shouldHide is Boolean) ? (Boolean)(shouldHide) : shouldHide != null)) ? ((clojure.lang.IFn)(UpdateVar.getRawRoot())).invoke(move, CardsKey, new UnknownCardMapper()) : move);
		}

		/// <summary>
		/// Computes the map hash lazily and caches it. If the computed value is itself zero, it
		/// cannot be told apart from the empty cache and is recomputed on every call.
		/// </summary>
		public override int GetHashCode() {
			int cached = this.__hash;
			int result;
			if (clojure.lang.Numbers.isZero((long)cached)){
				int computed = clojure.lang.APersistentMap.mapHash(this);
				this.__hash = computed;
				result = computed;
			}else{
				result = cached;
			}

			return result;
		}

		/// <summary>
		/// Builds a scorer from the rules' :score-strategy and calls it with null, the -summary of
		/// this state and the Ended flag.
		/// </summary>
		public Object _score() {
			Object scorer = ((clojure.lang.IFn)(MkScoreVar.getRawRoot())).invoke(((clojure.lang.IFn)(ScoreStrategyKey)).invoke(this.rules));
			return ((clojure.lang.IFn)scorer).invoke(null, ((clojure.lang.IFn)(SummaryVar.getRawRoot())).invoke(this), this.Ended);
		}

		/// <summary>
		/// Returns true at once for the same instance and false for any object of another class.
		/// Otherwise it compares rules, players, on-turn, next-acts and end? in that order, stops
		/// at the first unequal field, and finally compares the extension maps.
		/// </summary>
		public bool equiv(Object other) {
			bool same = clojure.lang.Util.identical(this, other);
			Object result;
			if (!same){
				if (!(clojure.lang.Util.identical(((clojure.lang.IFn)(ClassVar.getRawRoot())).invoke(this), ((clojure.lang.IFn)(ClassVar.getRawRoot())).invoke(other)))){
					result = null;
				}else{
					GdGameState state = ((GdGameState)(other));
					Object rulesEqual = ((clojure.lang.IFn)(EqualsVar.getRawRoot())).invoke(this.rules, state.rules);
					if (!(((rulesEqual is Boolean) ? (Boolean)(rulesEqual) : rulesEqual != null)))
					{
						result = rulesEqual;
					} else {
						Object playersEqual = ((clojure.lang.IFn)(EqualsVar.getRawRoot())).invoke(this.players, state.players);
						if (!(((playersEqual is Boolean) ? (Boolean)(playersEqual) : playersEqual != null)))
						{
							result = playersEqual;
						} else {
							Object turnSeatEqual = ((clojure.lang.IFn)(EqualsVar.getRawRoot())).invoke(this.TurnSeat, state.TurnSeat);
							if (!(((turnSeatEqual is Boolean) ? (Boolean)(turnSeatEqual) : turnSeatEqual != null)))
							{
								result = turnSeatEqual;
							} else {
								Object nextActsEqual = ((clojure.lang.IFn)(EqualsVar.getRawRoot())).invoke(this.NextActList, state.NextActList);
								if (!(((nextActsEqual is Boolean) ? (Boolean)(nextActsEqual) : nextActsEqual != null)))
								{
									result = nextActsEqual;
								} else {
									Object endedEqual = ((clojure.lang.IFn)(EqualsVar.getRawRoot())).invoke(this.Ended, state.Ended);
									result = ((((endedEqual is Boolean) ? (Boolean)(endedEqual) : endedEqual != null)) ? ((clojure.lang.IFn)(EqualsVar.getRawRoot())).invoke(this.__extmap, state.__extmap) : endedEqual);
								}
							}
						}
					}
				}
			}else{
				result = ((same) ? (Boolean)(true) : (Boolean)(false));
			}

			return clojure.lang.RT.booleanCast(result);
		}

		/// <summary>
		/// XORs the map hasheq with a fixed constant before caching it, so it differs from the
		/// hasheq of a plain map with the same entries. The same zero-cache recompute case as
		/// GetHashCode applies.
		/// </summary>
		public int hasheq() {
			int cached = this.__hasheq;
			int result;
			if (clojure.lang.Numbers.isZero((long)cached)){
				int computed = (int)(clojure.lang.Numbers.xor(1775542112L, (long)clojure.lang.APersistentMap.mapHasheq(this)));
				this.__hasheq = computed;
				result = computed;
			}else{
				result = cached;
			}

			return result;
		}

		/// <summary>
		/// The options can be a map or a seq of alternating keys and values. A truthy :combi-types
		/// overrides the rules' :legal-combi-types, for example {:combi-types nil} falls back to
		/// the rules. :replace is passed through unchanged, even when it is null.
		/// </summary>
		public Object _combi_types(Object cards, Object options) {
			Object isSeq = ((clojure.lang.IFn)(SeqPredVar.getRawRoot())).invoke(options);
			Object optionsMap = (((isSeq is Boolean) ? (Boolean)(isSeq) : isSeq != null)) ? clojure.lang.PersistentHashMap.create(((clojure.lang.ISeq)(((clojure.lang.IFn)(SeqVar.getRawRoot())).invoke(((clojure.lang.ISeq)(options)))))) : options;
			Object combiTypes = clojure.lang.RT.get(optionsMap, CombiTypesKey);
			Object replace = clojure.lang.RT.get(optionsMap, ReplaceKey);
			Object types = (((combiTypes is Boolean) ? (Boolean)(combiTypes) : combiTypes != null)) ? combiTypes : ((clojure.lang.IFn)(LegalCombiTypesKey)).invoke(this.rules);
			return ((clojure.lang.IFn)(CombisToCombiTypesVar.deref())).invoke(((clojure.lang.IFn)(CardsToCombisVar.getRawRoot())).invoke(this.rules, cards, types, replace));
		}

		/// <summary>
		/// Same count as the IPersistentMap implementation, exposed through IPersistentCollection.
		/// </summary>
		int clojure.lang.IPersistentCollection.count() {
			return 5 + clojure.lang.RT.count(this.__extmap);
		}

		/// <summary>
		/// Returns the raw Ended value, not a bool cast, so callers see exactly what was stored.
		/// </summary>
		public Object _end_QMARK_() {
			return this.Ended;
		}

		/// <summary>
		/// Replaces the matching fixed field in a new instance, or assocs the key into __extmap,
		/// creating that map if it is null. For example, assoc :end? true changes only Ended, and
		/// assoc :x 1 keeps the fields and makes the count 6. Metadata is kept and the hash caches
		/// start at zero.
		/// </summary>
		clojure.lang.Associative clojure.lang.Associative.assoc(Object key, Object value) {
			Object identical = IdenticalVar.getRawRoot();
			Object isRules = ((clojure.lang.IFn)identical).invoke(RulesKey, key);
			GdGameState updated;
			if (!((isRules is Boolean) ? (Boolean)(isRules) : isRules != null)){
				Object isPlayers = ((clojure.lang.IFn)identical).invoke(PlayersKey, key);
				if (!((isPlayers is Boolean) ? (Boolean)(isPlayers) : isPlayers != null)){
					Object isOnTurn = ((clojure.lang.IFn)identical).invoke(OnTurnKey, key);
					if (!((isOnTurn is Boolean) ? (Boolean)(isOnTurn) : isOnTurn != null)){
						Object isNextActs = ((clojure.lang.IFn)identical).invoke(NextActsKey, key);
						if (!((isNextActs is Boolean) ? (Boolean)(isNextActs) : isNextActs != null)){
							Object isEnd = ((clojure.lang.IFn)identical).invoke(EndKey, key);
							updated = ((((isEnd is Boolean) ? (Boolean)(isEnd) : isEnd != null)) ? new GdGameState(rules, players, TurnSeat, NextActList, value, __meta, __extmap) : new GdGameState(rules, players, TurnSeat, NextActList, Ended, __meta, ((clojure.lang.IFn)(AssocVar.getRawRoot())).invoke(__extmap, key, value)));
						}else{
							updated = new GdGameState(rules, players, TurnSeat, value, Ended, __meta, __extmap);
						}
					}else{
						updated = new GdGameState(rules, players, value, NextActList, Ended, __meta, __extmap);
					}
				}else{
					updated = new GdGameState(rules, value, TurnSeat, NextActList, Ended, __meta, __extmap);
				}
			}else{
				updated = new GdGameState(value, players, TurnSeat, NextActList, Ended, __meta, __extmap);
			}

			return ((clojure.lang.Associative)(updated));
		}

		/// <summary>
		/// Orders the combinations with sort-by, which is stable and ascending on the key that
		/// CardsCounter returns.
		/// </summary>
		public Object _order_by_strength(Object combis) {
			return ((clojure.lang.IFn)(SortByVar.getRawRoot())).invoke(new CardsCounter(), combis);
		}

		/// <summary>
		/// Same count rule as the other count implementations, exposed through Counted.
		/// </summary>
		int clojure.lang.Counted.count() {
			return 5 + clojure.lang.RT.count(this.__extmap);
		}

		/// <summary>
		/// Returns the field as stored.
		/// </summary>
		public Object _next_acts() {
			return this.NextActList;
		}

		/// <summary>
		/// Keep this identical to Associative.assoc above. The two differ only in their return
		/// type, and both must route the same keys to the same fields.
		/// </summary>
		clojure.lang.IPersistentMap clojure.lang.IPersistentMap.assoc(Object key, Object value) {
			Object identical = IdenticalVar.getRawRoot();
			Object isRules = ((clojure.lang.IFn)identical).invoke(RulesKey, key);
			GdGameState updated;
			if (!((isRules is Boolean) ? (Boolean)(isRules) : isRules != null)){
				Object isPlayers = ((clojure.lang.IFn)identical).invoke(PlayersKey, key);
				if (!((isPlayers is Boolean) ? (Boolean)(isPlayers) : isPlayers != null)){
					Object isOnTurn = ((clojure.lang.IFn)identical).invoke(OnTurnKey, key);
					if (!((isOnTurn is Boolean) ? (Boolean)(isOnTurn) : isOnTurn != null)){
						Object isNextActs = ((clojure.lang.IFn)identical).invoke(NextActsKey, key);
						if (!((isNextActs is Boolean) ? (Boolean)(isNextActs) : isNextActs != null)){
							Object isEnd = ((clojure.lang.IFn)identical).invoke(EndKey, key);
							updated = ((((isEnd is Boolean) ? (Boolean)(isEnd) : isEnd != null)) ? new GdGameState(rules, players, TurnSeat, NextActList, value, __meta, __extmap) : new GdGameState(rules, players, TurnSeat, NextActList, Ended, __meta, ((clojure.lang.IFn)(AssocVar.getRawRoot())).invoke(__extmap, key, value)));
						}else{
							updated = new GdGameState(rules, players, TurnSeat, value, Ended, __meta, __extmap);
						}
					}else{
						updated = new GdGameState(rules, players, value, NextActList, Ended, __meta, __extmap);
					}
				}else{
					updated = new GdGameState(rules, value, TurnSeat, NextActList, Ended, __meta, __extmap);
				}
			}else{
				updated = new GdGameState(value, players, TurnSeat, NextActList, Ended, __meta, __extmap);
			}

			return ((clojure.lang.IPersistentMap)(updated));
		}

		/// <summary>
		/// Enumerates through the entries of this map without copying them.
		/// </summary>
		System.Collections.IDictionaryEnumerator System.Collections.IDictionary.GetEnumerator() {
			return new clojure.lang.Runtime.ImmutableDictionaryEnumerator(this);
		}

		/// <summary>
		/// Throws because the state is immutable.
		/// </summary>
		public void Clear() {
			throw new System.NotSupportedException();
		}
		
		/// <summary>
		/// Reports true, and SyncRoot returns the instance itself.
		/// </summary>
		public bool IsSynchronized {
			get {
				return true;
			}
		}
		
		/// <summary>
		/// Always throws, whatever array or index is given.
		/// </summary>
		public void CopyTo(System.Array array, int index) {
			throw new System.InvalidOperationException();
		}

		/// <summary>
		/// Converts the values into a set, so equal values collapse into one. For example, a state
		/// whose on-turn and end? are both null has only one null in Values, which makes Values
		/// smaller than Count.
		/// </summary>
		public System.Collections.ICollection Values {
			get {
				return ((System.Collections.ICollection)(((clojure.lang.IFn)(SetVar.getRawRoot())).invoke(((clojure.lang.IFn)(ValsVar.getRawRoot())).invoke(this))));
			}
		}
		

	}

}
