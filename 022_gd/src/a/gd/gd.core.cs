/*
 * Reorders a deck so that seat-specific wanted cards land in each seat's dealing block. The input
 * is a deck, a player count and a map from seat index to a wanted-cards string. CardAssigner runs
 * two reductions. The first, with SeatCardUpdater over seats 0..n-1, calls the
 * assign-one-player-cards Var, bound to AssignOnePlayerCards, which reduces DealSeatMapper over
 * the seat's wanted entries and moves matches out of one shared remaining deck. The second, with
 * CardTakeStep, tops each seat up to the per-seat count from what is left. Every step threads a
 * two-element vector [per-seat result, remaining deck]. The Register methods must run before use,
 * because callers read each Var's root only at call time.
 */
using clojure.lang;
using System.Collections;


/// <summary>
/// Reducing step that moves at most one card from the remaining deck into the assigned list. It
/// takes the accumulator [assigned-cards remain-deck] and one wanted entry c, and returns a new
/// accumulator of the same shape.
/// </summary>
public class DealSeatMapper : AFunction {
	internal static Keyword IdKey;
	internal static Var ConjVar;
	internal static Var SeqVar;
	internal static Var NotEqVar;
	internal static Var FilterVar;
	internal static Var NthVar;
	internal static Var SeqPredVar;
	internal static Var FirstVar;
	internal static Var SubMapVar;
	/// <summary>
	/// Resolves every Var once; getRawRoot reads its root value at each call, so a root rebound
	/// later is seen, while thread-local bindings are not consulted.
	/// </summary>
	static DealSeatMapper() {
		IdKey = Keyword.intern(null, "id");
		ConjVar = RT.var("clojure.core", "conj");
		SeqVar = RT.var("clojure.core", "seq");
		NotEqVar = RT.var("clojure.core", "not=");
		FilterVar = RT.var("clojure.core", "filter");
		NthVar = RT.var("clojure.core", "nth");
		SeqPredVar = RT.var("clojure.core", "seq?");
		FirstVar = RT.var("clojure.core", "first");
		SubMapVar = RT.var("nornerio.gd.core", "sub-map?");
		}
	public DealSeatMapper() {}
	public APersistentVector invokeTyped(object acc_state, object c) {
		object acc = acc_state;
		// nth is given a null default, so an accumulator shorter than two elements yields nulls
		// instead of throwing.
		object assigned_cards = ((IFn) (/* (deref) */NthVar.getRawRoot())).invoke(acc, (/* (num) */0L), null);
		object remain_deck = ((IFn) (/* (deref) */NthVar.getRawRoot())).invoke(acc, (/* (num) */1L), null);
		IFn first_fn = ((IFn) (/* (deref) */FirstVar.getRawRoot()));
		IFn filter_fn = ((IFn) (/* (deref) */FilterVar.getRawRoot()));
		SubMapBoundPredicate sub_map_pred = new SubMapBoundPredicate();
		sub_map_pred.Map1 = c;
		// filter is lazy, so first stops at the first deck element accepted by
		// SubMapBoundPredicate holding c. The result is nil when nothing matches.
		object assign_map = first_fn.invoke(filter_fn.invoke(((IFn) sub_map_pred), remain_deck));
		object is_seq = ((IFn) (/* (deref) */SeqPredVar.getRawRoot())).invoke(assign_map);
		// When the match is a seq, it is turned into a hash map from its alternating key/value
		// items. Any other value, nil included, passes through unchanged.
		object found_map = (((is_seq is bool) ? ((bool) is_seq) : is_seq != null)) ? PersistentHashMap.create(((ISeq) ((IFn) (/* (deref) */SeqVar.getRawRoot())).invoke(((ISeq) assign_map)))) : assign_map;
		// With no match, found_map is nil, so assign_id is nil as well.
		object assign_id = RT.get(found_map, IdKey);
		IFn remove_fn = ((IFn) (/* (deref) */FilterVar.getRawRoot()));
		DifferentIdPredicate other_id_pred = new DifferentIdPredicate();
		other_id_pred.Id = assign_id;
		// The card is appended only when found, otherwise assigned_cards is returned as is. The
		// deck is filtered through DifferentIdPredicate holding assign_id in both cases, and the
		// filtered deck becomes the new remaining deck.
		return (APersistentVector) RT.vector(new object[] {(((found_map is bool) ? (bool) found_map : found_map != null)) ? ((IFn) (/* (deref) */ConjVar.getRawRoot())).invoke(assigned_cards, found_map) : assigned_cards, remove_fn.invoke(((IFn) other_id_pred), remain_deck)});
	}
	public override object invoke(object acc_state, object c) {
		return invokeTyped(acc_state, c);
	}
	/// <summary>
	/// Accepts only two arguments, the arity reduce uses for its step function.
	/// </summary>
	public override bool HasArity (int c) {
		if (c == 2) {
			return true;
		}
		return false;
	}
}

/// <summary>
/// Gives one seat its wanted cards out of a shared remaining deck and returns [assigned-cards
/// remain-deck].
/// </summary>
public class AssignOnePlayerCards : AFunction {
	internal static Keyword StartLineKey;
	internal static Keyword SourceSpanKey;
	internal static Keyword EndColumnKey;
	internal static Keyword ColumnKey;
	internal static Keyword LineKey;
	internal static Keyword IdKey;
	internal static Keyword EndLineKey;
	internal static Keyword StartColumnKey;
	internal static Var ConjVar;
	internal static Var ReduceVar;
	internal static Var TakeVar;
	internal static Var AssignSuitNumVar;
	internal static Var SeqVar;
	internal static Var NotEqVar;
	internal static Var FilterVar;
	internal static Var NthVar;
	internal static Var SeqPredVar;
	internal static Var FirstVar;
	internal static Var SubMapVar;
	static AssignOnePlayerCards() {
		StartLineKey = Keyword.intern(null, "start-line");
		SourceSpanKey = Keyword.intern(null, "source-span");
		EndColumnKey = Keyword.intern(null, "end-column");
		ColumnKey = Keyword.intern(null, "column");
		LineKey = Keyword.intern(null, "line");
		IdKey = Keyword.intern(null, "id");
		EndLineKey = Keyword.intern(null, "end-line");
		StartColumnKey = Keyword.intern(null, "start-column");
		ConjVar = RT.var("clojure.core", "conj");
		ReduceVar = RT.var("clojure.core", "reduce");
		TakeVar = RT.var("clojure.core", "take");
		AssignSuitNumVar = RT.var("nornerio.gd.core", "assign-cards-str->suit-num");
		SeqVar = RT.var("clojure.core", "seq");
		NotEqVar = RT.var("clojure.core", "not=");
		FilterVar = RT.var("clojure.core", "filter");
		NthVar = RT.var("clojure.core", "nth");
		SeqPredVar = RT.var("clojure.core", "seq?");
		FirstVar = RT.var("clojure.core", "first");
		SubMapVar = RT.var("nornerio.gd.core", "sub-map?");
		}
	public AssignOnePlayerCards() {}
	/// <summary>
	/// Takes the seat's wanted string, the current remaining deck and each_cnt, the number of cards
	/// per seat.
	/// </summary>
	public override object invoke(object assign_cards_str, object remain_deck, object each_cnt) {
		object cards_str = assign_cards_str;
		// A nil string skips parsing, so wanted_cards becomes nil and the reduce below returns its
		// initial value.
		object suit_num = Util.identical(cards_str, null) ? null : ((IFn) (/* (deref) */AssignSuitNumVar.getRawRoot())).invoke(cards_str);
		// Caps the wanted list at the seat size. For example, with each_cnt 27 and 30 parsed
		// entries, only the first 27 are tried.
		object wanted_cards = Util.identical(suit_num, null) ? null : ((IFn) (/* (deref) */TakeVar.getRawRoot())).invoke(each_cnt, suit_num);
		// The reduce starts from [[] remain_deck]. Unmatched entries add nothing, so a seat can
		// get fewer cards than it asked for, and never more than each_cnt. The source-span
		// metadata on the step function does not affect the result.
		return ((IFn) (/* (deref) */ReduceVar.getRawRoot())).invoke(((IObj) ((IObj) (object) new DealSeatMapper()).withMeta(((APersistentMap) RT.mapUniqueKeys(LineKey, 260, ColumnKey, 14, SourceSpanKey, ((APersistentMap) RT.mapUniqueKeys(StartLineKey, 260, StartColumnKey, 14, EndLineKey, 263, EndColumnKey, 55)))))), (object) (APersistentVector) RT.vector(new object[] {PersistentVector.EMPTY, remain_deck}), wanted_cards);
	}
	public override bool HasArity (int c) {
		if (c == 3) {
			return true;
		}
		return false;
	}
}

namespace a.gd {
	/// <summary>
	/// Publishes AssignOnePlayerCards under the assign-one-player-cards Var, which SeatCardUpdater
	/// and CardAssigner call through.
	/// </summary>
	public static class core_expr_33 {
		public static void Register() {
			Var assign_one_player_cards_var = RT.var("nornerio.gd.core", "assign-one-player-cards");
			assign_one_player_cards_var.bindRoot(new AssignOnePlayerCards());
			// The doc metadata states that the function assigns a player the cards named by their
			// string from the remaining deck and returns the pair [assigned-cards remain-deck].
			assign_one_player_cards_var.setMeta(((APersistentMap) RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(((IList) new object[] {RT.vector(new object[] {Symbol.intern(null, "assign-cards-str"), Symbol.intern(null, "remain-deck"), Symbol.intern(null, "each-cnt")})})), Keyword.intern(null, "doc"), "给定玩家想要的做牌字符串和剩余的牌堆，为该玩家分配其想要做的牌\n  返回分配到的牌和分配后牌堆剩余的牌二元组 [assigned-cards remain-deck]", Keyword.intern(null, "source-span"), ((APersistentMap) RT.mapUniqueKeys(Keyword.intern(null, "start-line"), 255, Keyword.intern(null, "start-column"), 2, Keyword.intern(null, "end-line"), 264, Keyword.intern(null, "end-column"), 45)), Keyword.intern(null, "column"), 2, Keyword.intern(null, "line"), 255, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc")));
		}
	}
}


/// <summary>
/// Reducing step over seat indices. It runs one seat's wanted-card assignment and records the
/// result in a map keyed by seat.
/// </summary>
public class SeatCardUpdater : AFunction {
	internal static Var AssocVar;
	internal static Var AssignOnePlayerVar;
	internal static Var NthVar;
	/// <summary>
	/// The seat-to-wanted-string lookup, set by CardAssigner before reducing.
	/// </summary>
	internal object AssignedCards;
	/// <summary>
	/// The per-seat card count that is passed through to the one-player assignment.
	/// </summary>
	internal object CardsPerSeat;
	static SeatCardUpdater() {
		AssocVar = RT.var("clojure.core", "assoc");
		AssignOnePlayerVar = RT.var("nornerio.gd.core", "assign-one-player-cards");
		NthVar = RT.var("clojure.core", "nth");
		}
	public SeatCardUpdater() {}
	public APersistentVector invokeTyped(object acc_state, object pos) {
		object acc = acc_state;
		object assigned_cards = ((IFn) (/* (deref) */NthVar.getRawRoot())).invoke(acc, (/* (num) */0L), null);
		object remain_deck = ((IFn) (/* (deref) */NthVar.getRawRoot())).invoke(acc, (/* (num) */1L), null);
		// A seat with no string gets nil here, which yields [[] deck]. So every seat index still
		// receives an entry, possibly empty.
		object player_result = ((IFn) (/* (deref) */AssignOnePlayerVar.getRawRoot())).invoke(RT.get(AssignedCards, pos), remain_deck, CardsPerSeat);
		object cards = ((IFn) (/* (deref) */NthVar.getRawRoot())).invoke(player_result, (/* (num) */0L), null);
		object remain_deck_2 = ((IFn) (/* (deref) */NthVar.getRawRoot())).invoke(player_result, (/* (num) */1L), null);
		// Both values come from one result pair, so a later seat sees only the cards that earlier
		// seats left.
		return (APersistentVector) RT.vector(new object[] {((IFn) (/* (deref) */AssocVar.getRawRoot())).invoke(assigned_cards, pos, cards), remain_deck_2});
	}
	public override object invoke(object acc_state, object pos) {
		return invokeTyped(acc_state, pos);
	}
	public override bool HasArity (int c) {
		if (c == 2) {
			return true;
		}
		return false;
	}
}


/// <summary>
/// Reducing step over [seat cards] entries. It fills each seat up to CardsPerSeat from the front of
/// the remaining deck.
/// </summary>
public class CardTakeStep : AFunction {
	internal static Var ConcatVar;
	internal static Var DropVar;
	internal static Var AssocVar;
	internal static Var TakeVar;
	internal static Var CountVar;
	internal static Var NthVar;
	internal static Var MinusVar;
	internal object CardsPerSeat;
	static CardTakeStep() {
		ConcatVar = RT.var("clojure.core", "concat");
		DropVar = RT.var("clojure.core", "drop");
		AssocVar = RT.var("clojure.core", "assoc");
		TakeVar = RT.var("clojure.core", "take");
		CountVar = RT.var("clojure.core", "count");
		NthVar = RT.var("clojure.core", "nth");
		MinusVar = RT.var("clojure.core", "-");
		}
	public CardTakeStep() {}
	public APersistentVector invokeTyped(object acc_state, object seat_entry) {
		object acc = acc_state;
		object assigned_cards = ((IFn) (/* (deref) */NthVar.getRawRoot())).invoke(acc, (/* (num) */0L), null);
		object remain_deck = ((IFn) (/* (deref) */NthVar.getRawRoot())).invoke(acc, (/* (num) */1L), null);
		object entry = seat_entry;
		object pos = ((IFn) (/* (deref) */NthVar.getRawRoot())).invoke(entry, (/* (num) */0L), null);
		object pos_cards = ((IFn) (/* (deref) */NthVar.getRawRoot())).invoke(entry, (/* (num) */1L), null);
		// The number of cards still missing. For example, with CardsPerSeat 27 and 5 pre-assigned
		// cards, need_cnt is 22.
		object need_cnt = ((IFn) (/* (deref) */MinusVar.getRawRoot())).invoke(CardsPerSeat, RT.count(pos_cards));
		// take and drop use the same need_cnt, so the cards appended to this seat are exactly the
		// ones removed from the deck. None are repeated and none are lost.
		return (APersistentVector) RT.vector(new object[] {((IFn) (/* (deref) */AssocVar.getRawRoot())).invoke(assigned_cards, pos, ((IFn) (/* (deref) */ConcatVar.getRawRoot())).invoke(pos_cards, ((IFn) (/* (deref) */TakeVar.getRawRoot())).invoke(need_cnt, remain_deck))), ((IFn) (/* (deref) */DropVar.getRawRoot())).invoke(need_cnt, remain_deck)});
	}
	public override object invoke(object acc_state, object seat_entry) {
		return invokeTyped(acc_state, seat_entry);
	}
	public override bool HasArity (int c) {
		if (c == 2) {
			return true;
		}
		return false;
	}
}


/// <summary>
/// Builds the rigged deck: wanted cards first for each seat, then filler, laid out seat by seat.
/// </summary>
public class CardAssigner : AFunction {
	internal static Keyword StartLineKey;
	internal static Keyword SourceSpanKey;
	internal static Keyword EndColumnKey;
	internal static Keyword ColumnKey;
	internal static Keyword LineKey;
	internal static Keyword EndLineKey;
	internal static Keyword StartColumnKey;
	internal static Var ConcatVar;
	internal static Var DropVar;
	internal static Var SortByVar;
	internal static Var RangeVar;
	internal static Var AssocVar;
	internal static Var ReduceVar;
	internal static Var TakeVar;
	internal static Var AssignOnePlayerVar;
	internal static Var SeqVar;
	internal static Var MapVar;
	internal static Var CountVar;
	internal static Var NthVar;
	internal static Var ApplyVar;
	internal static Var SecondVar;
	internal static Var MinusVar;
	internal static Var FirstVar;
	static CardAssigner() {
		StartLineKey = Keyword.intern(null, "start-line");
		SourceSpanKey = Keyword.intern(null, "source-span");
		EndColumnKey = Keyword.intern(null, "end-column");
		ColumnKey = Keyword.intern(null, "column");
		LineKey = Keyword.intern(null, "line");
		EndLineKey = Keyword.intern(null, "end-line");
		StartColumnKey = Keyword.intern(null, "start-column");
		ConcatVar = RT.var("clojure.core", "concat");
		DropVar = RT.var("clojure.core", "drop");
		SortByVar = RT.var("clojure.core", "sort-by");
		RangeVar = RT.var("clojure.core", "range");
		AssocVar = RT.var("clojure.core", "assoc");
		ReduceVar = RT.var("clojure.core", "reduce");
		TakeVar = RT.var("clojure.core", "take");
		AssignOnePlayerVar = RT.var("nornerio.gd.core", "assign-one-player-cards");
		SeqVar = RT.var("clojure.core", "seq");
		MapVar = RT.var("clojure.core", "map");
		CountVar = RT.var("clojure.core", "count");
		NthVar = RT.var("clojure.core", "nth");
		ApplyVar = RT.var("clojure.core", "apply");
		SecondVar = RT.var("clojure.core", "second");
		MinusVar = RT.var("clojure.core", "-");
		FirstVar = RT.var("clojure.core", "first");
		}
	public CardAssigner() {}
	public override object invoke(object deck, object player_count, object assign_str_cards) {
		object result_deck;
		// An empty or nil assignment map returns the deck untouched, without computing per-seat
		// counts.
		if ((ISeq) ((IFn) (/* (deref) */SeqVar.getRawRoot())).invoke(assign_str_cards) == null) {
			result_deck = deck;
		} else {
			// Integer division of the deck size by the player count. For example, 108 cards and 4
			// players give 27 each. A player_count of zero makes the division throw.
			object each_cnt = Numbers.quotient((long) RT.count(deck), player_count);
			SeatCardUpdater seat_updater = new SeatCardUpdater();
			seat_updater.AssignedCards = assign_str_cards;
			seat_updater.CardsPerSeat = each_cnt;
			// Walks seats 0 to player_count-1 in order, starting from an empty map and the full
			// deck, so earlier seats get first pick of the cards.
			object seat_result = ((IFn) (/* (deref) */ReduceVar.getRawRoot())).invoke(((IObj) ((IObj) (object) seat_updater).withMeta(((APersistentMap) RT.mapUniqueKeys(LineKey, 273, ColumnKey, 20, SourceSpanKey, ((APersistentMap) RT.mapUniqueKeys(StartLineKey, 273, StartColumnKey, 20, EndLineKey, 275, EndColumnKey, 67)))))), (object) (APersistentVector) RT.vector(new object[] {PersistentArrayMap.EMPTY, deck}), ((IFn) (/* (deref) */RangeVar.getRawRoot())).invoke(player_count));
			object assign_str_cnt_map = ((IFn) (/* (deref) */NthVar.getRawRoot())).invoke(seat_result, (/* (num) */0L), null);
			object assign_deck = ((IFn) (/* (deref) */NthVar.getRawRoot())).invoke(seat_result, (/* (num) */1L), null);
			CardTakeStep take_step = new CardTakeStep();
			take_step.CardsPerSeat = each_cnt;
			// Reduces over the seat map's entries, each an [index cards] pair, starting from an
			// empty map and the deck left after the wanted cards were removed.
			object fill_result = ((IFn) (/* (deref) */ReduceVar.getRawRoot())).invoke(((IObj) ((IObj) (object) take_step).withMeta(((APersistentMap) RT.mapUniqueKeys(LineKey, 279, ColumnKey, 20, SourceSpanKey, ((APersistentMap) RT.mapUniqueKeys(StartLineKey, 279, StartColumnKey, 20, EndLineKey, 282, EndColumnKey, 54)))))), (object) (APersistentVector) RT.vector(new object[] {PersistentArrayMap.EMPTY, assign_deck}), assign_str_cnt_map);
			object assigned_cards = ((IFn) (/* (deref) */NthVar.getRawRoot())).invoke(fill_result, (/* (num) */0L), null);
			object remain_deck = ((IFn) (/* (deref) */NthVar.getRawRoot())).invoke(fill_result, (/* (num) */1L), null);
			// The map's iteration order is not relied on: sort-by first orders the entries by seat
			// index, and their card lists are concatenated. With 27 cards each, seat 0 fills
			// positions 0-26, seat 1 fills 27-53, and so on.
			result_deck = ((IFn) (/* (deref) */ApplyVar.getRawRoot())).invoke(((IFn) (/* (deref) */ConcatVar.getRawRoot())), ((IFn) (/* (deref) */MapVar.getRawRoot())).invoke(((IFn) (/* (deref) */SecondVar.getRawRoot())), ((IFn) (/* (deref) */SortByVar.getRawRoot())).invoke(((IFn) (/* (deref) */FirstVar.getRawRoot())), assigned_cards)));
		}
		return result_deck;
	}
	public override bool HasArity (int c) {
		if (c == 3) {
			return true;
		}
		return false;
	}
}

namespace a.gd {
	public static class core_expr_34 {
		public static void Register() {
			Var assign_cards_var = RT.var("nornerio.gd.core", "assign-cards");
			// Publishes CardAssigner under the assign-cards Var.
			assign_cards_var.bindRoot(new CardAssigner());
			// The doc metadata states that when wanted-card information exists, each seat's wanted
			// cards are placed first, and the remaining cards then fill each seat's dealing
			// positions.
			assign_cards_var.setMeta(((APersistentMap) RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(((IList) new object[] {RT.vector(new object[] {Symbol.intern(null, "deck"), Symbol.intern(null, "player-count"), Symbol.intern(null, "assign-str-cards")})})), Keyword.intern(null, "doc"), "做牌，如果有做牌指定的牌信息，先填充各座位做牌信息、再将余下的牌填满各座位相应发牌取牌的位置", Keyword.intern(null, "source-span"), ((APersistentMap) RT.mapUniqueKeys(Keyword.intern(null, "start-line"), 266, Keyword.intern(null, "start-column"), 2, Keyword.intern(null, "end-line"), 288, Keyword.intern(null, "end-column"), 11)), Keyword.intern(null, "column"), 2, Keyword.intern(null, "line"), 266, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc")));
		}
	}
}
