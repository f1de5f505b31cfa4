/*
 * Defines the norsavel.big-two.combination namespace: Initialize runs the namespace evals, which
 * enter the namespace, bind the protocol and record functions, and bind the plain functions. The
 * AFunction classes reach each other only through vars looked up by name, so possible-plays uses
 * can-beat?, empty-combi? and the protocol fns through whatever roots those vars hold when it
 * runs. Combinations are BTCombination values pairing a types-def with cards, and a type is a
 * keyword such as :pair.
 */
using System.Collections.Generic;
using clojure.lang;
using norsavel.big_two.combination;

/// <summary>
/// Namespace norsavel.big-two.combination: Big Two combinations (BTCombination, a types-def and
/// cards), which ones beat which, and the plays a hand has against the table.
/// </summary>
public static class BTCombinationInitializer
{
	/// <summary>
	/// Runs the evals in this order; the functions of expr_3 read the vars bound by expr_1 only
	/// when invoked, so both must have run before any of them is called.
	/// </summary>
	public static void Initialize()
	{
		global::a.big_two.combination_expr_0.eval();
		global::a.big_two.combination_expr_1.eval();
		global::a.big_two.combination_expr_3.eval();
	}
}

/// <summary>
/// The fns of the protocols Combination and Hand: each calls the method of the same name.
/// </summary>
public class CombinationTypeFn : AFunction
{
	/// <summary>
	/// Each protocol fn casts its first argument to the interface and calls the method directly; a
	/// value that does not implement it throws InvalidCastException.
	/// </summary>
	public override object invoke(object c) => ((Combination)c)._type();
	/// <summary>
	/// HasArity reports the overloads this class overrides, here only the one-argument call.
	/// </summary>
	public override bool HasArity(int n) => n == 1;
}
public class CombinationStrengthFn : AFunction
{
	public override object invoke(object c) => ((Combination)c)._strength();
	/// <summary>
	/// The optional second argument is a type passed straight to _strength; can-beat? uses this
	/// form with the type it has just computed.
	/// </summary>
	public override object invoke(object c, object type) => ((Combination)c)._strength(type);
	public override bool HasArity(int n) => n == 1 || n == 2;
}
public class CombinationRankFn : AFunction
{
	public override object invoke(object c) => ((Combination)c)._rank();
	public override object invoke(object c, object type) => ((Combination)c)._rank(type);
	public override bool HasArity(int n) => n == 1 || n == 2;
}
public class CombinationTypeTableFn : AFunction
{
	public override object invoke(object c) => ((Combination)c)._type_table();
	public override bool HasArity(int n) => n == 1;
}
public class HandContainsFn : AFunction
{
	public override object invoke(object hand, object cards) => ((Hand)hand)._contains_QMARK_(cards);
	public override bool HasArity(int n) => n == 2;
}

public class BTCombinationConstructor : AFunction
{
	/// <summary>
	/// Positional factory bound to -&gt;BTCombination: the arguments go to the constructor in field
	/// order, types-def then cards.
	/// </summary>
	public override object invoke(object typesDef, object cards) => new BTCombination(typesDef, cards);
	public override bool HasArity(int n) => n == 2;
}
public class BTCombinationFromMap : AFunction
{
	internal static Var IntoVar = RT.var("clojure.core", "into");

	/// <summary>
	/// A Clojure map is used as it is; anything else, such as a sequence of key-value pairs, is
	/// first poured into an empty array map with into.
	/// </summary>
	public override object invoke(object m) => BTCombination.create((IPersistentMap)(m is MapEquivalence ? m : ((IFn)IntoVar.getRawRoot()).invoke(PersistentArrayMap.EMPTY, m)));
	public override bool HasArity(int n) => n == 1;
}

/// <summary>
/// (sub-coll? xs ys): whether every element of xs is in ys.
/// </summary>
public class SubCollPredicate : AFunction
{
	internal static Var SetVar = RT.var("clojure.core", "set");
	internal static Var EveryVar = RT.var("clojure.core", "every?");

	/// <summary>
	/// The set of ys is the membership test for every?, so repetition is ignored: xs [3 3] against
	/// ys [3 5] is true. An empty xs is always true, and since a set returns the found element
	/// itself, nil or false elements of xs count as missing.
	/// </summary>
	public override object invoke(object xs, object ys) => ((IFn)EveryVar.getRawRoot()).invoke(((IFn)SetVar.getRawRoot()).invoke(ys), xs);
	public override bool HasArity(int n) => n == 2;
}

/// <summary>
/// (cards->onmap cards): the onmap of the cards' nums in Big Two order.
/// </summary>
public class BTCardsToOnmap : AFunction
{
	internal static Keyword NumKey = Keyword.intern(null, "num");
	internal static Var MapVar = RT.var("clojure.core", "map");
	internal static Var NumsToOnmapVar = RT.var("norsavel.big-two.combination.rank", "nums->onmap");
	internal static Var NumMap2BestVar = RT.var("norsavel.big-two.combination.rank", "num-map-2-best");

	/// <summary>
	/// Takes each card's :num in card order and hands those nums with num-map-2-best to
	/// nums-&gt;onmap, so the 3-lowest, 2-highest place order is used.
	/// </summary>
	public override object invoke(object cards) => ((IFn)NumsToOnmapVar.getRawRoot()).invoke(((IFn)MapVar.getRawRoot()).invoke(NumKey, cards), NumMap2BestVar.getRawRoot());
	public override bool HasArity(int n) => n == 1;
}

/// <summary>
/// (of-type type cards): whether the cards make a combination of the named type.
/// </summary>
public class OfTypePredicate : AFunction
{
	internal static Keyword NumKey = Keyword.intern(null, "num");
	internal static Var SameSuitVar = RT.var("norsavel.poker-utils.combination", "same-suit?");
	internal static Var StraightsVar = RT.var("norsavel.poker-utils.combination", "straights");
	internal static Var FullHousesVar = RT.var("norsavel.poker-utils.combination", "full-houses");
	internal static Var FourOfAKindVar = RT.var("norsavel.poker-utils.combination", "four-of-a-kind");

	/// <summary>
	/// A finder counts as matching when it returns a non-empty collection.
	/// </summary>
	static bool Some(Var finder, object cards) => RT.seq(((IFn)finder.getRawRoot()).invoke(cards)) != null;

	static bool SameNum(object cards, int n)
	{
		// The count must be exactly n, so three cards are never a pair, and empty cards fail even
		// as a single.
		if (RT.count(cards) != n) return false;
		for (ISeq s = RT.seq(cards); s != null; s = s.next())
			if (!Util.equiv(((IFn)NumKey).invoke(s.first()), ((IFn)NumKey).invoke(RT.first(cards)))) return false;
		return true;
	}

	public override object invoke(object type, object cards)
	{
		// All five-card types require exactly five cards before any finder is consulted, so a
		// six-card run is rejected here.
		bool five = RT.count(cards) == 5;
		// type must be a Keyword; any other value throws InvalidCastException here.
		switch (((Keyword)type).Name)
		{
		case "single": return SameNum(cards, 1);
		case "pair": return SameNum(cards, 2);
		case "triple": return SameNum(cards, 3);
		case "straight": return five && RT.seq(((IFn)StraightsVar.getRawRoot()).invoke(cards, true)) != null;
		case "flush": return five && RT.booleanCast(((IFn)SameSuitVar.getRawRoot()).invoke(cards));
		case "full-house": return five && Some(FullHousesVar, cards);
		case "four-of-a-kind": return five && Some(FourOfAKindVar, cards);
		// A straight flush is checked by calling this same method for :straight and for :flush and
		// requiring both.
		case "straight-flush": return five && RT.booleanCast(invoke(Keyword.intern(null, "straight"), cards)) && RT.booleanCast(invoke(Keyword.intern(null, "flush"), cards));
		// A keyword naming no known type gives false.
		default: return false;
		}
	}

	public override bool HasArity(int n) => n == 2;
}

/// <summary>
/// (empty-combi? c): whether c (a combination or a move) holds no cards; nil counts as empty.
/// </summary>
public class EmptyCombiPredicate : AFunction
{
	internal static Keyword CardsKey = Keyword.intern(null, "cards");

	/// <summary>
	/// nil, a map without :cards and an empty card list all give seq nil, so all count as empty.
	/// </summary>
	public override object invoke(object c) => RT.seq(((IFn)CardsKey).invoke(c)) == null;
	public override bool HasArity(int n) => n == 1;
}

/// <summary>
/// (can-beat? combi other): whether combi may be played on other, the cards on the table (any
/// map with :cards). On an empty table any valid combination may; otherwise it must have as many
/// cards, and either the same type and a higher rank or a stronger type.
/// </summary>
public class CanBeatPredicate : AFunction
{
	internal static Keyword CardsKey = Keyword.intern(null, "cards");
	internal static Keyword TypesDefKey = Keyword.intern(null, "types-def");
	internal static Var TypeVar = RT.var("norsavel.big-two.combination", "-type");
	internal static Var StrengthVar = RT.var("norsavel.big-two.combination", "-strength");
	internal static Var RankVar = RT.var("norsavel.big-two.combination", "-rank");
	internal static Var EmptyCombiVar = RT.var("norsavel.big-two.combination", "empty-combi?");

	public override object invoke(object combi, object other)
	{
		// A combination whose -type is nil is no valid play and beats nothing, not even an empty
		// table.
		object type = ((IFn)TypeVar.getRawRoot()).invoke(combi);
		if (type == null) return false;
		// An empty table accepts any valid combination; this is checked before the table's own
		// type is needed.
		if (RT.booleanCast(((IFn)EmptyCombiVar.getRawRoot()).invoke(other))) return true;
		// The table cards are rebuilt as a BTCombination with the player's types-def, so both
		// sides are typed by the same definition whatever map the table came in.
		var table = new BTCombination(((IFn)TypesDefKey).invoke(combi), ((IFn)CardsKey).invoke(other));
		object tableType = ((IFn)TypeVar.getRawRoot()).invoke(table);
		// An untyped table, or a different card count, refuses the play: five cards never beat a
		// three-card table.
		if (tableType == null || RT.count(((IFn)CardsKey).invoke(combi)) != RT.count(table.cards)) return false;
		// With the same type only a strictly higher rank wins, so a pair equal in rank to the
		// table's cannot be played; with different types the strength under each side's own type
		// decides, again strictly.
		if (Util.equiv(type, tableType))
			return Util.compare(((IFn)RankVar.getRawRoot()).invoke(combi, type), ((IFn)RankVar.getRawRoot()).invoke(table, tableType)) > 0;
		return Util.compare(((IFn)StrengthVar.getRawRoot()).invoke(combi, type), ((IFn)StrengthVar.getRawRoot()).invoke(table, tableType)) > 0;
	}

	public override bool HasArity(int n) => n == 2;
}

/// <summary>
/// (possible-plays hand on-table): the combinations of the hand's cards that can beat the cards on
/// the table, each of the type it was found as, from the weakest to the strongest.
/// </summary>
public class PossiblePlaysFunction : AFunction
{
	internal static Keyword CardsKey = Keyword.intern(null, "cards");
	internal static Keyword NameKey = Keyword.intern(null, "name");
	internal static Var TypeTableVar = RT.var("norsavel.big-two.combination", "-type-table");
	internal static Var TypeVar = RT.var("norsavel.big-two.combination", "-type");
	internal static Var StrengthVar = RT.var("norsavel.big-two.combination", "-strength");
	internal static Var RankVar = RT.var("norsavel.big-two.combination", "-rank");
	internal static Var CanBeatVar = RT.var("norsavel.big-two.combination", "can-beat?");
	internal static Var EmptyCombiVar = RT.var("norsavel.big-two.combination", "empty-combi?");
	internal static Var CntTypeVar = RT.var("norsavel.big-two.combination.type", "cnt-type");
	internal static Var SortCardsVar = RT.var("norsavel.big-two.combination.rank", "sort-cards");
	internal static Var VecVar = RT.var("clojure.core", "vec");

	/// <summary>
	/// Looks up the named finder var on every call and invokes it with one or two arguments; any
	/// further arguments are ignored.
	/// </summary>
	static object Find(string finder, params object[] args)
	{
		IFn f = (IFn)RT.var("norsavel.poker-utils.combination", finder).getRawRoot();
		return args.Length == 1 ? f.invoke(args[0]) : f.invoke(args[0], args[1]);
	}

	/// <summary>
	/// Gives the candidate card sets for one type; a type not in the switch gives null, which
	/// yields no candidates.
	/// </summary>
	static object Candidates(Keyword type, object cards)
	{
		switch (type.Name)
		{
		case "single":
			IPersistentVector singles = PersistentVector.EMPTY;
			// Every card becomes its own one-card vector, so a 13-card hand gives 13 single
			// candidates.
			for (ISeq s = RT.seq(cards); s != null; s = s.next()) singles = singles.cons(RT.vector(s.first()));
			return singles;
		// Counts are passed as long, the integer type Clojure uses.
		case "pair": return Find("n-of-a-kind", 2L, cards);
		case "triple": return Find("n-of-a-kind", 3L, cards);
		case "straight": return Find("straights", cards, true);
		case "flush": return Find("flushes", cards);
		case "full-house": return Find("full-houses", cards);
		case "four-of-a-kind": return Find("four-of-a-kind", cards);
		case "straight-flush": return Find("straight-flushes", cards, true);
		default: return null;
		}
	}

	public override object invoke(object hand, object onTable)
	{
		var h = (BTCombination)hand;
		// On an empty table every entry of the hand's type table is tried; otherwise the type
		// table is narrowed by cnt-type with the count of the table's cards.
		object types = RT.booleanCast(((IFn)EmptyCombiVar.getRawRoot()).invoke(onTable))
			? ((IFn)TypeTableVar.getRawRoot()).invoke(hand)
			: ((IFn)CntTypeVar.getRawRoot()).invoke(((IFn)TypeTableVar.getRawRoot()).invoke(hand), RT.count(((IFn)CardsKey).invoke(onTable)));
		var plays = new List<BTCombination>();
		for (ISeq t = RT.seq(types); t != null; t = t.next())
		{
			// Each type-table entry is a map whose :name is the type keyword; a name that is not a
			// Keyword throws InvalidCastException.
			var type = (Keyword)((IFn)NameKey).invoke(t.first());
			for (ISeq c = RT.seq(Candidates(type, h.cards)); c != null; c = c.next())
			{
				// The candidate's cards are sorted with sort-cards and made a vector before the
				// combination is built with the hand's TypesDef.
				var combi = new BTCombination(h.TypesDef, ((IFn)VecVar.getRawRoot()).invoke(((IFn)SortCardsVar.getRawRoot()).invoke(c.first())));
				// A candidate is kept only when its own -type equals the type it was found under
				// and can-beat? accepts it, so a card set found by two finders survives only under
				// the type -type gives it.
				if (Util.equiv(type, ((IFn)TypeVar.getRawRoot()).invoke(combi)) && RT.booleanCast(((IFn)CanBeatVar.getRawRoot()).invoke(combi, onTable)))
					plays.Add(combi);
			}
		}
		// Plays are ordered by one-argument -strength, then -rank; List.Sort is not stable, so
		// plays equal on both keys have no fixed order.
		plays.Sort((x, y) =>
		{
			int byStrength = Util.compare(((IFn)StrengthVar.getRawRoot()).invoke(x), ((IFn)StrengthVar.getRawRoot()).invoke(y));
			return byStrength != 0 ? byStrength : Util.compare(((IFn)RankVar.getRawRoot()).invoke(x), ((IFn)RankVar.getRawRoot()).invoke(y));
		});
		// The vector is empty when nothing in the hand can beat the table.
		return PersistentVector.create(plays);
	}

	public override bool HasArity(int n) => n == 2;
}

namespace a.big_two
{
	/// <summary>
	/// Enters the namespace, refers clojure.core and requires the card, combination utility, rank,
	/// type and big-two utils namespaces whose vars the functions look up.
	/// </summary>
	public static class combination_expr_0
	{
		public static void eval()
		{
			((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "norsavel.big-two.combination"));
			((IFn)RT.var("clojure.core", "refer").getRawRoot()).invoke(Symbol.intern(null, "clojure.core"));
			((IFn)RT.var("clojure.core", "require").getRawRoot()).invoke(Symbol.intern(null, "norsavel.poker-utils.card"), Symbol.intern(null, "norsavel.poker-utils.combination"),
				Symbol.intern(null, "norsavel.big-two.combination.rank"), Symbol.intern(null, "norsavel.big-two.combination.type"), Symbol.intern(null, "norsavel.big-two.utils"));
		}
	}

	/// <summary>
	/// (defprotocol Combination ...), (defprotocol Hand ...) and (defrecord BTCombination [types-def cards] ...).
	/// </summary>
	public static class combination_expr_1
	{
		/// <summary>
		/// Binds the five protocol fn vars and the two factory vars; the other functions here reach
		/// -type, -strength, -rank and -type-table only through these vars.
		/// </summary>
		public static void eval()
		{
			RT.var("norsavel.big-two.combination", "-type").bindRoot(new CombinationTypeFn());
			RT.var("norsavel.big-two.combination", "-strength").bindRoot(new CombinationStrengthFn());
			RT.var("norsavel.big-two.combination", "-rank").bindRoot(new CombinationRankFn());
			RT.var("norsavel.big-two.combination", "-type-table").bindRoot(new CombinationTypeTableFn());
			RT.var("norsavel.big-two.combination", "-contains?").bindRoot(new HandContainsFn());
			RT.var("norsavel.big-two.combination", "->BTCombination").bindRoot(new BTCombinationConstructor());
			RT.var("norsavel.big-two.combination", "map->BTCombination").bindRoot(new BTCombinationFromMap());
		}
	}

	public static class combination_expr_3
	{
		/// <summary>
		/// Binds the plain functions; possible-plays calls can-beat? and empty-combi?, and
		/// can-beat? calls empty-combi?, through these vars, so rebinding one changes every
		/// function that uses it.
		/// </summary>
		public static void eval()
		{
			RT.var("norsavel.big-two.combination", "cards-minus").bindRoot(new CardsMinusFunction());
			RT.var("norsavel.big-two.combination", "sub-coll?").bindRoot(new SubCollPredicate());
			RT.var("norsavel.big-two.combination", "cards->onmap").bindRoot(new BTCardsToOnmap());
			RT.var("norsavel.big-two.combination", "of-type").bindRoot(new OfTypePredicate());
			RT.var("norsavel.big-two.combination", "empty-combi?").bindRoot(new EmptyCombiPredicate());
			RT.var("norsavel.big-two.combination", "can-beat?").bindRoot(new CanBeatPredicate());
			RT.var("norsavel.big-two.combination", "possible-plays").bindRoot(new PossiblePlaysFunction());
		}
	}
}
