/*
 * Defines norsavel.poker-utils.combination.onmap: the Onmap protocol fns, an empty-onmap factory
 * and a sorted-insertion reducer, then binds these and the combination helpers into vars. An onmap
 * is an OnmapDefault built from an inserter, an empty sorted map and an empty array map. The
 * protocol fns dispatch by casting to Onmap and calling the method of the same name.
 * OnmapInitializer switches the namespace first, then binds the protocol fns, then the helpers.
 */
using System;
using clojure.lang;
using norsavel.poker_utils.combination.onmap;

/// <summary>
/// Namespace norsavel.poker-utils.combination.onmap: onmaps, multisets of card nums, and the
/// combination finders over them.
/// </summary>
public static class OnmapInitializer
{
	public static void Initialize()
	{
		global::a.poker_utils.combination.onmap_expr_0.eval();
		global::a.poker_utils.combination.onmap_expr_1.eval();
		global::a.poker_utils.combination.onmap_expr_2.eval();
	}
}

/// <summary>
/// The reducing fn of a root onmap: inserts num into the vector acc (nil when empty) after every
/// num that does not compare above it. Comparator is a fn returning a number or a less-than bool;
/// nil means compare.
/// </summary>
public class SortedNumInserter : AFunction
{
	/// <summary>
	/// Set when EmptyOnmapFactory makes the inserter; each empty onmap gets its own inserter, and
	/// so its own comparator.
	/// </summary>
	internal object Comparator;

	int Compare(object a, object b)
	{
		if (Comparator == null)
		{
			return Util.compare(a, b);
		}
		object r = ((IFn)Comparator).invoke(a, b);
		// A bool answer means a is less than b. A false answer leads to a second call with the
		// arguments swapped: b less than a gives 1, and neither gives 0.
		if (r is bool less)
		{
			return less ? -1 : RT.booleanCast(((IFn)Comparator).invoke(b, a)) ? 1 : 0;
		}
		// Any other result is treated as a number and cast to int.
		return RT.intCast(r);
	}

	public override object invoke(object acc, object num)
	{
		// A nil accumulator, which is how a reduce starts, is read as an empty vector.
		IPersistentVector v = (IPersistentVector)acc ?? PersistentVector.EMPTY;
		int i = v.count();
		// Scans from the end past every element that compares above num. For v [2 5 7] and num 5,
		// 7 is passed over and 5 stops the scan, so i is 2. The result is [2 5 5 7], with the new
		// 5 placed after the old one.
		while (i > 0 && Compare(v.nth(i - 1), num) > 0)
		{
			i--;
		}
		IPersistentVector result = PersistentVector.EMPTY;
		// Runs to count inclusive, so that i equal to count appends num at the end; otherwise num
		// goes in just before the element at index i.
		for (int j = 0; j <= v.count(); j++)
		{
			if (j == i) result = result.cons(num);
			if (j < v.count()) result = result.cons(v.nth(j));
		}
		return result;
	}

	public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// empty: an empty onmap ordering its nums by compare, or by the given comparator.
/// </summary>
public class EmptyOnmapFactory : AFunction
{
	internal static Var SortedMapFn = RT.var("clojure.core", "sorted-map");

	/// <summary>
	/// No comparator means nil, which the inserter reads as plain compare.
	/// </summary>
	public override object invoke() => invoke(null);

	/// <summary>
	/// Each call makes a new inserter holding the comparator. The other two arguments are a fresh
	/// empty sorted map and an empty array map.
	/// </summary>
	public override object invoke(object comparator) => new OnmapDefault(new SortedNumInserter { Comparator = comparator }, ((IFn)SortedMapFn.getRawRoot()).invoke(), PersistentArrayMap.EMPTY);

	public override bool HasArity(int arity) => arity == 0 || arity == 1;
}

/// <summary>
/// The fns of the protocol Onmap: each calls the method of the same name on the onmap.
/// </summary>
public class OnmapAddFn : AFunction
{
	/// <summary>
	/// A first argument that is not an Onmap throws InvalidCastException at the cast.
	/// </summary>
	public override object invoke(object om, object num) => ((Onmap)om)._add(num);
	public override bool HasArity(int arity) => arity == 2;
}
public class OnmapRemoveFn : AFunction
{
	public override object invoke(object om, object num) => ((Onmap)om)._remove(num);
	public override bool HasArity(int arity) => arity == 2;
}
public class OnmapToVecFn : AFunction
{
	public override object invoke(object om) => ((Onmap)om)._to_vec();
	public override bool HasArity(int arity) => arity == 1;
}
public class OnmapOccurrencesFn : AFunction
{
	public override object invoke(object om) => ((Onmap)om)._occurrences();
	public override bool HasArity(int arity) => arity == 1;
}
public class OnmapNumsEqualFn : AFunction
{
	public override object invoke(object om, object n) => ((Onmap)om)._nums_equal(n);
	public override bool HasArity(int arity) => arity == 2;
}
public class OnmapSortedFn : AFunction
{
	public override object invoke(object om, object acc, object num) => ((Onmap)om)._sorted(acc, num);
	public override bool HasArity(int arity) => arity == 3;
}
public class OnmapHighestNumFn : AFunction
{
	public override object invoke(object om) => ((Onmap)om)._highest_num();
	public override bool HasArity(int arity) => arity == 1;
}

namespace a.poker_utils.combination
{
	public static class onmap_expr_0
	{
		public static void eval()
		{
			((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "norsavel.poker-utils.combination.onmap"));
			((IFn)RT.var("clojure.core", "refer").getRawRoot()).invoke(Symbol.intern(null, "clojure.core"));
		}
	}

	/// <summary>
	/// (defprotocol Onmap ...) and (defrecord OnmapDefault [sorted rm om]).
	/// </summary>
	public static class onmap_expr_1
	{
		/// <summary>
		/// Bound before onmap_expr_2 runs; PokerOnmapOf and PokerOnmapsToCards reach -add and
		/// -to-vec through these vars.
		/// </summary>
		public static void eval()
		{
			RT.var("norsavel.poker-utils.combination.onmap", "-add").bindRoot(new OnmapAddFn());
			RT.var("norsavel.poker-utils.combination.onmap", "-remove").bindRoot(new OnmapRemoveFn());
			RT.var("norsavel.poker-utils.combination.onmap", "-to-vec").bindRoot(new OnmapToVecFn());
			RT.var("norsavel.poker-utils.combination.onmap", "-occurrences").bindRoot(new OnmapOccurrencesFn());
			RT.var("norsavel.poker-utils.combination.onmap", "-nums-equal").bindRoot(new OnmapNumsEqualFn());
			RT.var("norsavel.poker-utils.combination.onmap", "-sorted").bindRoot(new OnmapSortedFn());
			RT.var("norsavel.poker-utils.combination.onmap", "-highest-num").bindRoot(new OnmapHighestNumFn());
		}
	}

	public static class onmap_expr_2
	{
		/// <summary>
		/// Sets only roots, with no metadata, for each helper.
		/// </summary>
		public static void eval()
		{
			RT.var("norsavel.poker-utils.combination.onmap", "empty").bindRoot(new EmptyOnmapFactory());
			RT.var("norsavel.poker-utils.combination.onmap", "empty-of").bindRoot(new SortedOnmapFactory());
			RT.var("norsavel.poker-utils.combination.onmap", "onmap-of").bindRoot(new BuildOnmapFromNums());
			RT.var("norsavel.poker-utils.combination.onmap", "count-om").bindRoot(new SumCounts());
			RT.var("norsavel.poker-utils.combination.onmap", "minus").bindRoot(new RemoveOnmapEntries());
			RT.var("norsavel.poker-utils.combination.onmap", "plus").bindRoot(new AddOnmapEntries());
			RT.var("norsavel.poker-utils.combination.onmap", "nums-more").bindRoot(new FilterOccurrencesAtLeast());
			RT.var("norsavel.poker-utils.combination.onmap", "split-on").bindRoot(new ExpandNumsCombiner());
			RT.var("norsavel.poker-utils.combination.onmap", "any-of").bindRoot(new IterateCombinations());
			RT.var("norsavel.poker-utils.combination.onmap", "vec-any-n").bindRoot(new AnyOfFirstOrEmpty());
			RT.var("norsavel.poker-utils.combination.onmap", "any-n").bindRoot(new DistinctAnyNCombinations());
			RT.var("norsavel.poker-utils.combination.onmap", "n-any-m").bindRoot(new SplitAndCombine());
			RT.var("norsavel.poker-utils.combination.onmap", "n-m").bindRoot(new SetCombineSplit());
			RT.var("norsavel.poker-utils.combination.onmap", "n-m-any-p").bindRoot(new NAnyMSplitCombine());
		}
	}
}
