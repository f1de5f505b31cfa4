/*
 * Defines Clojure function objects that build, merge and enumerate combinations of onmap values
 * through vars from clojure.core and the norsavel.poker-utils.combination.onmap namespace. Classes
 * resolve their vars once in a static constructor and read the root values with getRawRoot at call
 * time, so a redefined root takes effect on the next call. Classes with instance fields are
 * closures: a caller creates them, sets the fields, then passes them to map, mapcat, filter or
 * reduce. IterateCombinations, MapcatStep, SeqStepFunction and LazyStepSequence enumerate
 * selections lazily. The split helpers take [picked rest] pairs from split-on and join each one
 * with further picks via plus.
 */
using System;
using Magic;
using clojure.lang;
using norsavel.poker_utils.combination.onmap;

public class SortedOnmapFactory : AFunction, Function<OnmapDefault, object>
{
	internal static Var PartialFn;

	internal static Var SortedOnmapFn;

	internal static Var SortedMapFn;

	/// <summary>
	/// RT.var interns each var by namespace and name when the type is first used. Only the var
	/// reference is kept, so each function body is looked up later at call time.
	/// </summary>
	static SortedOnmapFactory()
	{
		PartialFn = RT.var("clojure.core", "partial");
		SortedOnmapFn = RT.var("norsavel.poker-utils.combination.onmap", "-sorted");
		SortedMapFn = RT.var("clojure.core", "sorted-map");
	}

	/// <summary>
	/// Builds an OnmapDefault from three values, in constructor order: a function equal to (partial
	/// -sorted om), the map returned by sorted-map called with no arguments, and an empty
	/// PersistentArrayMap. om is kept only inside the partial, which passes it as the first
	/// argument of every later -sorted call.
	/// </summary>
	public OnmapDefault invokeTyped(object om)
	{
		return new OnmapDefault(((IFn)PartialFn.getRawRoot()).invoke(SortedOnmapFn.getRawRoot(), om), ((IFn)SortedMapFn.getRawRoot()).invoke(), PersistentArrayMap.EMPTY);
	}

	/// <summary>
	/// Untyped entry used when the object is called through IFn. It returns the same OnmapDefault
	/// as invokeTyped, boxed as object.
	/// </summary>
	public override object invoke(object om)
	{
		return invokeTyped(om);
	}

	/// <summary>
	/// Tells the runtime that this function accepts one argument only, matching its single invoke
	/// overload. Every other class here follows the same pattern for its own arity.
	/// </summary>
	public override bool HasArity(int arity)
	{
			if (arity != 1)
			{
				return false;
			}
			return true;
	}
}

public class BuildOnmapFromNums : AFunction
{
	internal static Var ReduceFn;

	internal static Var AddFn;

	internal static Var EmptyFn;

	static BuildOnmapFromNums()
	{
		ReduceFn = RT.var("clojure.core", "reduce");
		AddFn = RT.var("norsavel.poker-utils.combination.onmap", "-add");
		EmptyFn = RT.var("norsavel.poker-utils.combination.onmap", "empty");
	}

	/// <summary>
	/// Folds nums into a fresh value from the zero-argument empty var, calling -add with the
	/// accumulator first and one num second. For nums [4 4 9] this is (-add (-add (-add (empty) 4)
	/// 4) 9). For empty or nil nums, reduce returns the (empty) result untouched.
	/// </summary>
	public override object invoke(object nums)
	{
		return ((IFn)ReduceFn.getRawRoot()).invoke(AddFn.getRawRoot(), ((IFn)EmptyFn.getRawRoot()).invoke(), nums);
	}

		public override bool HasArity(int arity)
	{
			if (arity != 1)
			{
				return false;
			}
			return true;
	}
}

public class SumCounts : AFunction
{
	internal static Var ReduceFn;

	internal static Var ValsFn;

	internal static Var PlusFn;

	/// <summary>
	/// Because the field is ThreadStatic, each thread sees its own copy, which starts as null.
	/// invoke therefore creates the call site on a thread's first call instead of in the static
	/// constructor, which runs on one thread only.
	/// </summary>
	[ThreadStatic]
	internal static CallSiteZeroArityMember RmCallSite;

	static SumCounts()
	{
		ReduceFn = RT.var("clojure.core", "reduce");
		ValsFn = RT.var("clojure.core", "vals");
		PlusFn = RT.var("clojure.core", "+");
	}

	public override object invoke(object om)
	{
		IFn reduce = (IFn)ReduceFn.getRawRoot();
		object rawRoot = PlusFn.getRawRoot();
		object arg = 0L;
		IFn vals = (IFn)ValsFn.getRawRoot();
		if (RmCallSite == null)
		{
			RmCallSite = new CallSiteZeroArityMember("rm");
		}
		// Calls the zero-argument member rm on om, takes vals of what it returns and sums them
		// from the 0L seed. For rm = {3 2, 7 1} the sum is 3. An empty map gives vals nil, and
		// reduce then returns 0L.
		return reduce.invoke(rawRoot, arg, vals.invoke(RmCallSite.Invoke(om)));
	}

		public override bool HasArity(int arity)
	{
			if (arity != 1)
			{
				return false;
			}
			return true;
	}
}

public class RemoveOnmapEntries : AFunction
{
	internal static Var ReduceFn;

	internal static Var RemoveFn;

	internal static Var ToVecFn;

	static RemoveOnmapEntries()
	{
		ReduceFn = RT.var("clojure.core", "reduce");
		RemoveFn = RT.var("norsavel.poker-utils.combination.onmap", "-remove");
		ToVecFn = RT.var("norsavel.poker-utils.combination.onmap", "-to-vec");
	}

	/// <summary>
	/// Folds the elements of (-to-vec om2) into om1 with -remove, one element per call, in vector
	/// order. om2 is only read. If the vector is empty, the result is om1 itself.
	/// </summary>
	public override object invoke(object om1, object om2)
	{
		return ((IFn)ReduceFn.getRawRoot()).invoke(RemoveFn.getRawRoot(), om1, ((IFn)ToVecFn.getRawRoot()).invoke(om2));
	}

		public override bool HasArity(int arity)
	{
			if (arity != 2)
			{
				return false;
			}
			return true;
	}
}

public class AddOnmapEntries : AFunction
{
	internal static Var ReduceFn;

	internal static Var AddFn;

	internal static Var ToVecFn;

	static AddOnmapEntries()
	{
		ReduceFn = RT.var("clojure.core", "reduce");
		AddFn = RT.var("norsavel.poker-utils.combination.onmap", "-add");
		ToVecFn = RT.var("norsavel.poker-utils.combination.onmap", "-to-vec");
	}

	/// <summary>
	/// Same fold as RemoveOnmapEntries but with -add: each element of (-to-vec om2) goes into om1
	/// in vector order. An empty vector returns om1 as it is.
	/// </summary>
	public override object invoke(object om1, object om2)
	{
		return ((IFn)ReduceFn.getRawRoot()).invoke(AddFn.getRawRoot(), om1, ((IFn)ToVecFn.getRawRoot()).invoke(om2));
	}

		public override bool HasArity(int arity)
	{
			if (arity != 2)
			{
				return false;
			}
			return true;
	}
}

public class OnmapNumsEqualPredicate : AFunction
{
	internal static Var NumsEqualFn;

	/// <summary>
	/// Captured first argument for -nums-equal, which must be set before the instance is invoked.
	/// FilterOccurrencesAtLeast passes this object to mapcat, so whatever -nums-equal returns is
	/// treated as a sequence and concatenated.
	/// </summary>
	internal object OnmapValue;

	static OnmapNumsEqualPredicate()
	{
		NumsEqualFn = RT.var("norsavel.poker-utils.combination.onmap", "-nums-equal");
	}

	public override object invoke(object a)
	{
		return ((IFn)NumsEqualFn.getRawRoot()).invoke(OnmapValue, a);
	}

		public override bool HasArity(int arity)
	{
			if (arity != 1)
			{
				return false;
			}
			return true;
	}
}

public class AtLeastPredicate : AFunction, Function<bool, object>
{
	/// <summary>
	/// Fixed lower bound: the predicate is true for arguments greater than or equal to it.
	/// </summary>
	internal object LowerBound;

	public bool invokeTyped(object a)
	{
		// Numbers.lte(LowerBound, a) means LowerBound <= a. With LowerBound 2, the values 2 and 3
		// pass and 1 fails. Both operands must be numbers.
		return Numbers.lte(LowerBound, a);
	}

	public override object invoke(object a)
	{
		// Boxes the bool into the shared Constants values, so filter and other Clojure callers
		// receive a Clojure boolean.
		return invokeTyped(a) ? Constants.True : Constants.False;
	}

		public override bool HasArity(int arity)
	{
			if (arity != 1)
			{
				return false;
			}
			return true;
	}
}

public class FilterOccurrencesAtLeast : AFunction
{
	internal static Var OccurrencesFn;

	internal static Var MapcatFn;

	internal static Var ReduceFn;

	internal static Var NumsEqualFn;

	internal static Var PartialFn;

	internal static Var FilterFn;

	internal static Var SortedFn;

	static FilterOccurrencesAtLeast()
	{
		OccurrencesFn = RT.var("norsavel.poker-utils.combination.onmap", "-occurrences");
		MapcatFn = RT.var("clojure.core", "mapcat");
		ReduceFn = RT.var("clojure.core", "reduce");
		NumsEqualFn = RT.var("norsavel.poker-utils.combination.onmap", "-nums-equal");
		PartialFn = RT.var("clojure.core", "partial");
		FilterFn = RT.var("clojure.core", "filter");
		SortedFn = RT.var("norsavel.poker-utils.combination.onmap", "-sorted");
	}

	/// <summary>
	/// The pipeline runs innermost first. (-occurrences om) is filtered to the elements that are at
	/// least n. mapcat expands each survivor x into (-nums-equal om x). The concatenation is then
	/// folded with (partial -sorted om). The fold's seed is nil, so -sorted sees a nil accumulator
	/// on its first step, and when no element passes the filter the whole result is nil.
	/// </summary>
	public override object invoke(object om, object n)
	{
		IFn reduce = (IFn)ReduceFn.getRawRoot();
		// Prepending om through partial makes each reduce step call (-sorted om acc x).
		object rawRoot = ((IFn)PartialFn.getRawRoot()).invoke(SortedFn.getRawRoot(), om);
		IFn mapcat = (IFn)MapcatFn.getRawRoot();
		// Fresh closure instances are created on each call to carry om and n, so separate calls
		// share no captured state.
		OnmapNumsEqualPredicate numsEqualFn = new OnmapNumsEqualPredicate();
		numsEqualFn.OnmapValue = om;
		OnmapNumsEqualPredicate numsEqual = numsEqualFn;
		IFn filter = (IFn)FilterFn.getRawRoot();
		AtLeastPredicate atLeastFn = new AtLeastPredicate();
		atLeastFn.LowerBound = n;
		AtLeastPredicate atLeast = atLeastFn;
		return reduce.invoke(rawRoot, null, mapcat.invoke(numsEqual, filter.invoke(atLeast, ((IFn)OccurrencesFn.getRawRoot()).invoke(om))));
	}

		public override bool HasArity(int arity)
	{
			if (arity != 2)
			{
				return false;
			}
			return true;
	}
}

public class SplitOnmapByCount : AFunction, Function<APersistentVector, object>
{
	internal static Var EmptyOfFn;

	internal static Var ReduceFn;

	internal static Var RepeatFn;

	internal static Var AddFn;

	internal static Var MinusFn;

	internal object Onmap;

	internal object Count;

	static SplitOnmapByCount()
	{
		EmptyOfFn = RT.var("norsavel.poker-utils.combination.onmap", "empty-of");
		ReduceFn = RT.var("clojure.core", "reduce");
		RepeatFn = RT.var("clojure.core", "repeat");
		AddFn = RT.var("norsavel.poker-utils.combination.onmap", "-add");
		MinusFn = RT.var("norsavel.poker-utils.combination.onmap", "minus");
	}

	/// <summary>
	/// Builds a value holding Count copies of num and returns it alongside what remains of Onmap.
	/// Onmap and Count must be set before the instance is invoked.
	/// </summary>
	public APersistentVector invokeTyped(object num)
	{
		// repeat yields Count copies of num, and -add adds each one to a fresh (empty-of Onmap).
		// For Count 2 and num 7 this is (-add (-add (empty-of Onmap) 7) 7). A Count of 0 leaves
		// picked as the bare empty-of result.
		object picked = ((IFn)ReduceFn.getRawRoot()).invoke(AddFn.getRawRoot(), ((IFn)EmptyOfFn.getRawRoot()).invoke(Onmap), ((IFn)RepeatFn.getRawRoot()).invoke(Count, num));
		// Returns the two-element vector [picked (minus Onmap picked)]. The cast holds because
		// RT.vector builds a persistent vector. Callers read the two parts with nth 0 and nth 1.
		return (APersistentVector)RT.vector(picked, ((IFn)MinusFn.getRawRoot()).invoke(Onmap, picked));
	}

	public override object invoke(object num)
	{
		return invokeTyped(num);
	}

		public override bool HasArity(int arity)
	{
			if (arity != 1)
			{
				return false;
			}
			return true;
	}
}

public class ExpandNumsCombiner : AFunction
{
	internal static Keyword StartLineKey;

	internal static Keyword SourceSpanKey;

	internal static Keyword EndColumnKey;

	internal static Keyword ColumnKey;

	internal static Keyword LineKey;

	internal static Keyword EndLineKey;

	internal static Keyword StartColumnKey;

	internal static Var EmptyOfFn;

	internal static Var NumsMoreFn;

	internal static Var ReduceFn;

	internal static Var RepeatFn;

	internal static Var MapFn;

	internal static Var AddFn;

	internal static Var MinusFn;

	static ExpandNumsCombiner()
	{
		StartLineKey = Keyword.intern(null, "start-line");
		SourceSpanKey = Keyword.intern(null, "source-span");
		EndColumnKey = Keyword.intern(null, "end-column");
		ColumnKey = Keyword.intern(null, "column");
		LineKey = Keyword.intern(null, "line");
		EndLineKey = Keyword.intern(null, "end-line");
		StartColumnKey = Keyword.intern(null, "start-column");
		EmptyOfFn = RT.var("norsavel.poker-utils.combination.onmap", "empty-of");
		NumsMoreFn = RT.var("norsavel.poker-utils.combination.onmap", "nums-more");
		ReduceFn = RT.var("clojure.core", "reduce");
		RepeatFn = RT.var("clojure.core", "repeat");
		MapFn = RT.var("clojure.core", "map");
		AddFn = RT.var("norsavel.poker-utils.combination.onmap", "-add");
		MinusFn = RT.var("norsavel.poker-utils.combination.onmap", "minus");
	}

	/// <summary>
	/// split-on: for each num occurring at least n times, [n of that num, the rest of om].
	/// </summary>
	public override object invoke(object om, object n)
	{
		// map is lazy, so each split is built only when its element of the result is realized. One
		// SplitOnmapByCount instance serves every num, since it only reads its fields.
		return ((IFn)MapFn.getRawRoot()).invoke(new SplitOnmapByCount { Onmap = om, Count = n }, ((IFn)NumsMoreFn.getRawRoot()).invoke(om, n));
	}

	public override bool HasArity(int arity)
	{
			if (arity != 2)
			{
				return false;
			}
			return true;
	}
}

public class LazyStepSequence : AFunction
{
	internal static Var ConjFn;

	internal static Var ConsFn;

	/// <summary>
	/// Acc is the selection so far, Item is the element to add next, and Rest holds the elements
	/// after Item. step is the SeqStepFunction used to continue with Item skipped.
	/// </summary>
	internal object Acc;

	internal object Item;

	internal ISeq Rest;

	internal object step;

	static LazyStepSequence()
	{
		ConjFn = RT.var("clojure.core", "conj");
		ConsFn = RT.var("clojure.core", "cons");
	}

	public override object invoke()
	{
		// Body of the LazySeq thunk. It yields the state that takes Item, [(conj Acc Item) Rest],
		// followed by step applied to [Acc Rest], which gives the states that skip Item. For Acc
		// [] and coll (a b c), the first element is [[a] (b c)], followed by the states from [[]
		// (b c)]. Because step runs inside the thunk, each element is computed only when the seq
		// is walked.
		return ((IFn)ConsFn.getRawRoot()).invoke(RT.vector(((IFn)ConjFn.getRawRoot()).invoke(Acc, Item), Rest), ((IFn)step).invoke(RT.vector(Acc, Rest)));
	}

		public override bool HasArity(int arity)
	{
			if (arity != 0)
			{
				return false;
			}
			return true;
	}
}

public class SeqStepFunction : AFunction
{
	internal static Var ConjFn;

	internal static Var SeqFn;

	internal static Var NextFn;

	internal static Var NthFn;

	internal static Var FirstFn;

	internal static Var ConsFn;

	static SeqStepFunction()
	{
		ConjFn = RT.var("clojure.core", "conj");
		SeqFn = RT.var("clojure.core", "seq");
		NextFn = RT.var("clojure.core", "next");
		NthFn = RT.var("clojure.core", "nth");
		FirstFn = RT.var("clojure.core", "first");
		ConsFn = RT.var("clojure.core", "cons");
	}

	/// <summary>
	/// The any-of step: from the state [acc coll], the states that take one more element of coll
	/// (each with the elements after it still available). nil when coll is empty.
	/// </summary>
	public override object invoke(object state)
	{
		// Reads coll as element 1 of the state vector and passes it through seq, so an empty
		// collection and nil both become null and end the chain.
		ISeq coll = (ISeq)((IFn)SeqFn.getRawRoot()).invoke(((IFn)NthFn.getRawRoot()).invoke(state, 1L));
		if (coll == null)
		{
			return null;
		}
		// Wrapping LazyStepSequence in LazySeq defers the work. Rest comes from next, so it is
		// null once Item is the last element, and the later step call on that state returns null.
		return new LazySeq(new LazyStepSequence { Acc = ((IFn)NthFn.getRawRoot()).invoke(state, 0L), Item = ((IFn)FirstFn.getRawRoot()).invoke(coll), Rest = (ISeq)((IFn)NextFn.getRawRoot()).invoke(coll), step = this });
	}

	public override bool HasArity(int arity)
	{
			if (arity != 1)
			{
				return false;
			}
			return true;
	}
}

public class MapcatStep : AFunction
{
	internal static Var MapcatFn;

	internal object step;

	static MapcatStep()
	{
		MapcatFn = RT.var("clojure.core", "mapcat");
	}

	/// <summary>
	/// Expands every state in a with step and concatenates the results, turning one level of states
	/// into the next. States whose coll is empty contribute nothing.
	/// </summary>
	public override object invoke(object a)
	{
		return ((IFn)MapcatFn.getRawRoot()).invoke(step, a);
	}

		public override bool HasArity(int arity)
	{
			if (arity != 1)
			{
				return false;
			}
			return true;
	}
}

public class IterateCombinations : AFunction
{
	internal static Var ConjFn;

	internal static Var MapcatFn;

	internal static Var SeqFn;

	internal static Var NextFn;

	internal static Var NthFn;

	internal static Var IterateFn;

	internal static Var FirstFn;

	internal static Var ConsFn;

	static IterateCombinations()
	{
		ConjFn = RT.var("clojure.core", "conj");
		MapcatFn = RT.var("clojure.core", "mapcat");
		SeqFn = RT.var("clojure.core", "seq");
		NextFn = RT.var("clojure.core", "next");
		NthFn = RT.var("clojure.core", "nth");
		IterateFn = RT.var("clojure.core", "iterate");
		FirstFn = RT.var("clojure.core", "first");
		ConsFn = RT.var("clojure.core", "cons");
	}

	public override object invoke(object coll)
	{
		IFn step = new SeqStepFunction();
		IFn iterate = (IFn)IterateFn.getRawRoot();
		MapcatStep mapcatStep = new MapcatStep();
		mapcatStep.step = step;
		// Seeds iterate with a one-state level, [[[] coll]]. Element k of the infinite result
		// holds the states whose accumulator has k elements, in order of first pick. For coll (a b
		// c), level 1 is ([[a] (b c)] [[b] (c)] [[c] nil]), level 2 is ([[a b] (c)] [[a c] nil]
		// [[b c] nil]), level 3 is ([[a b c] nil]), and every later level is empty. The
		// accumulator starts as a vector, so conj appends.
		return iterate.invoke(mapcatStep, RT.vector(RT.vector(PersistentVector.EMPTY, coll)));
	}

		public override bool HasArity(int arity)
	{
			if (arity != 1)
			{
				return false;
			}
			return true;
	}
}

public class AnyOfFirstOrEmpty : AFunction
{
	internal static Var SeqFn;

	internal static Var AnyOfFn;

	internal static Var MapFn;

	internal static Var NthFn;

	internal static Var FirstFn;

	static AnyOfFirstOrEmpty()
	{
		SeqFn = RT.var("clojure.core", "seq");
		AnyOfFn = RT.var("norsavel.poker-utils.combination.onmap", "any-of");
		MapFn = RT.var("clojure.core", "map");
		NthFn = RT.var("clojure.core", "nth");
		FirstFn = RT.var("clojure.core", "first");
	}

	public override object invoke(object v, object n)
	{
		// An empty or nil v short-circuits to an empty vector for any n, without calling any-of.
		if (((IFn)SeqFn.getRawRoot()).invoke(v) == null)
		{
			return PersistentVector.EMPTY;
		}
		// Takes element n of (any-of v) and maps first over it, keeping element 0 of each item.
		// nth is given no default, so the any-of result must have an element at index n.
		return ((IFn)MapFn.getRawRoot()).invoke(FirstFn.getRawRoot(), ((IFn)NthFn.getRawRoot()).invoke(((IFn)AnyOfFn.getRawRoot()).invoke(v), n));
	}

		public override bool HasArity(int arity)
	{
			if (arity != 2)
			{
				return false;
			}
			return true;
	}
}

public class AddToEmptyOnmap : AFunction
{
	internal static Var EmptyOfFn;

	internal static Var ReduceFn;

	internal static Var AddFn;

	internal object Onmap;

	static AddToEmptyOnmap()
	{
		EmptyOfFn = RT.var("norsavel.poker-utils.combination.onmap", "empty-of");
		ReduceFn = RT.var("clojure.core", "reduce");
		AddFn = RT.var("norsavel.poker-utils.combination.onmap", "-add");
	}

	public override object invoke(object a)
	{
		// Folds the collection a into (empty-of Onmap) with -add, one element at a time. An empty
		// a yields the bare empty-of result.
		return ((IFn)ReduceFn.getRawRoot()).invoke(AddFn.getRawRoot(), ((IFn)EmptyOfFn.getRawRoot()).invoke(Onmap), a);
	}

		public override bool HasArity(int arity)
	{
			if (arity != 1)
			{
				return false;
			}
			return true;
	}
}

public class DistinctAnyNCombinations : AFunction
{
	internal static Var VecAnyNFn;

	internal static Var EmptyOfFn;

	internal static Var ReduceFn;

	internal static Var SetFn;

	internal static Var MapFn;

	internal static Var AddFn;

	internal static Var ToVecFn;

	static DistinctAnyNCombinations()
	{
		VecAnyNFn = RT.var("norsavel.poker-utils.combination.onmap", "vec-any-n");
		EmptyOfFn = RT.var("norsavel.poker-utils.combination.onmap", "empty-of");
		ReduceFn = RT.var("clojure.core", "reduce");
		SetFn = RT.var("clojure.core", "set");
		MapFn = RT.var("clojure.core", "map");
		AddFn = RT.var("norsavel.poker-utils.combination.onmap", "-add");
		ToVecFn = RT.var("norsavel.poker-utils.combination.onmap", "-to-vec");
	}

	public override object invoke(object om, object n)
	{
		IFn map = (IFn)MapFn.getRawRoot();
		AddToEmptyOnmap addToEmpty = new AddToEmptyOnmap();
		addToEmpty.Onmap = om;
		// Turns om into a vector with -to-vec and asks vec-any-n for the n-element picks. set
		// collapses equal picks, and each pick is then rebuilt through AddToEmptyOnmap. Because
		// the picks pass through a hash set, the order of the lazy result does not follow
		// vec-any-n's order.
		return map.invoke(addToEmpty, ((IFn)SetFn.getRawRoot()).invoke(((IFn)VecAnyNFn.getRawRoot()).invoke(((IFn)ToVecFn.getRawRoot()).invoke(om), n)));
	}

		public override bool HasArity(int arity)
	{
			if (arity != 2)
			{
				return false;
			}
			return true;
	}
}

public class PlusMajorFn : AFunction
{
	internal static Var PlusFn;

	/// <summary>
	/// Fixed first operand for plus, set by PlusAnyNSequences before map calls the instance.
	/// </summary>
	internal object major;

	static PlusMajorFn()
	{
		PlusFn = RT.var("norsavel.poker-utils.combination.onmap", "plus");
	}

	public override object invoke(object a)
	{
		return ((IFn)PlusFn.getRawRoot()).invoke(major, a);
	}

		public override bool HasArity(int arity)
	{
			if (arity != 1)
			{
				return false;
			}
			return true;
	}
}

public class PlusAnyNSequences : AFunction
{
	internal static Var PlusFn;

	internal static Var MapFn;

	internal static Var NthFn;

	internal static Var AnyNFn;

	internal object Onmap;

	static PlusAnyNSequences()
	{
		PlusFn = RT.var("norsavel.poker-utils.combination.onmap", "plus");
		MapFn = RT.var("clojure.core", "map");
		NthFn = RT.var("clojure.core", "nth");
		AnyNFn = RT.var("norsavel.poker-utils.combination.onmap", "any-n");
	}

	public override object invoke(object split)
	{
		object pair = split;
		// pair is a [major remainder] vector from split-on. nth with a nil default yields nil for
		// a missing slot instead of throwing.
		object major = ((IFn)NthFn.getRawRoot()).invoke(pair, 0L, null);
		object remainder = ((IFn)NthFn.getRawRoot()).invoke(pair, 1L, null);
		IFn map = (IFn)MapFn.getRawRoot();
		PlusMajorFn plusMajor = new PlusMajorFn();
		plusMajor.major = major;
		// The field Onmap here holds the count m set by SplitAndCombine, so any-n is called as
		// (any-n remainder m). Each of its results is joined with major as (plus major x).
		return map.invoke(plusMajor, ((IFn)AnyNFn.getRawRoot()).invoke(remainder, Onmap));
	}

		public override bool HasArity(int arity)
	{
			if (arity != 1)
			{
				return false;
			}
			return true;
	}
}

public class SplitAndCombine : AFunction
{
	internal static Keyword StartLineKey;

	internal static Keyword SourceSpanKey;

	internal static Keyword EndColumnKey;

	internal static Keyword ColumnKey;

	internal static Keyword LineKey;

	internal static Keyword EndLineKey;

	internal static Keyword StartColumnKey;

	internal static Var MapcatFn;

	internal static Var PlusFn;

	internal static Var MapFn;

	internal static Var NthFn;

	internal static Var SplitOnFn;

	internal static Var AnyNFn;

	static SplitAndCombine()
	{
		StartLineKey = Keyword.intern(null, "start-line");
		SourceSpanKey = Keyword.intern(null, "source-span");
		EndColumnKey = Keyword.intern(null, "end-column");
		ColumnKey = Keyword.intern(null, "column");
		LineKey = Keyword.intern(null, "line");
		EndLineKey = Keyword.intern(null, "end-line");
		StartColumnKey = Keyword.intern(null, "start-column");
		MapcatFn = RT.var("clojure.core", "mapcat");
		PlusFn = RT.var("norsavel.poker-utils.combination.onmap", "plus");
		MapFn = RT.var("clojure.core", "map");
		NthFn = RT.var("clojure.core", "nth");
		SplitOnFn = RT.var("norsavel.poker-utils.combination.onmap", "split-on");
		AnyNFn = RT.var("norsavel.poker-utils.combination.onmap", "any-n");
	}

	/// <summary>
	/// n-any-m: n of one num plus any m other nums.
	/// </summary>
	public override object invoke(object om, object n, object m)
	{
		// split-on gives a sequence of [picked rest] pairs. PlusAnyNSequences expands each pair
		// into several results, and mapcat concatenates them lazily.
		return ((IFn)MapcatFn.getRawRoot()).invoke(new PlusAnyNSequences { Onmap = m }, ((IFn)SplitOnFn.getRawRoot()).invoke(om, n));
	}

	public override bool HasArity(int arity)
	{
			if (arity != 3)
			{
				return false;
			}
			return true;
	}
}

public class PlusFirstFn : AFunction
{
	internal static Var PlusFn;

	internal static Var FirstFn;

	/// <summary>
	/// Fixed first operand for plus, set by PlusSplitOnSequences before map calls the instance.
	/// </summary>
	internal object major;

	static PlusFirstFn()
	{
		PlusFn = RT.var("norsavel.poker-utils.combination.onmap", "plus");
		FirstFn = RT.var("clojure.core", "first");
	}

	public override object invoke(object a)
	{
		// a is a [picked rest] pair, so only its picked part is joined with major and its rest is
		// dropped.
		return ((IFn)PlusFn.getRawRoot()).invoke(major, ((IFn)FirstFn.getRawRoot()).invoke(a));
	}

		public override bool HasArity(int arity)
	{
			if (arity != 1)
			{
				return false;
			}
			return true;
	}
}

public class PlusSplitOnSequences : AFunction
{
	internal static Var PlusFn;

	internal static Var MapFn;

	internal static Var NthFn;

	internal static Var SplitOnFn;

	internal static Var FirstFn;

	internal object Onmap;

	static PlusSplitOnSequences()
	{
		PlusFn = RT.var("norsavel.poker-utils.combination.onmap", "plus");
		MapFn = RT.var("clojure.core", "map");
		NthFn = RT.var("clojure.core", "nth");
		SplitOnFn = RT.var("norsavel.poker-utils.combination.onmap", "split-on");
		FirstFn = RT.var("clojure.core", "first");
	}

	public override object invoke(object split)
	{
		object pair = split;
		object major = ((IFn)NthFn.getRawRoot()).invoke(pair, 0L, null);
		object remainder = ((IFn)NthFn.getRawRoot()).invoke(pair, 1L, null);
		IFn map = (IFn)MapFn.getRawRoot();
		PlusFirstFn plusFirst = new PlusFirstFn();
		plusFirst.major = major;
		// Splits the remainder again, using the field Onmap as the count; SetCombineSplit sets it
		// to m. Each second pick is then joined with major through PlusFirstFn.
		return map.invoke(plusFirst, ((IFn)SplitOnFn.getRawRoot()).invoke(remainder, Onmap));
	}

		public override bool HasArity(int arity)
	{
			if (arity != 1)
			{
				return false;
			}
			return true;
	}
}

public class SetCombineSplit : AFunction
{
	internal static Keyword StartLineKey;

	internal static Keyword SourceSpanKey;

	internal static Keyword EndColumnKey;

	internal static Keyword ColumnKey;

	internal static Keyword LineKey;

	internal static Keyword EndLineKey;

	internal static Keyword StartColumnKey;

	internal static Var MapcatFn;

	internal static Var SetFn;

	internal static Var PlusFn;

	internal static Var MapFn;

	internal static Var NthFn;

	internal static Var VecFn;

	internal static Var SplitOnFn;

	internal static Var FirstFn;

	static SetCombineSplit()
	{
		StartLineKey = Keyword.intern(null, "start-line");
		SourceSpanKey = Keyword.intern(null, "source-span");
		EndColumnKey = Keyword.intern(null, "end-column");
		ColumnKey = Keyword.intern(null, "column");
		LineKey = Keyword.intern(null, "line");
		EndLineKey = Keyword.intern(null, "end-line");
		StartColumnKey = Keyword.intern(null, "start-column");
		MapcatFn = RT.var("clojure.core", "mapcat");
		SetFn = RT.var("clojure.core", "set");
		PlusFn = RT.var("norsavel.poker-utils.combination.onmap", "plus");
		MapFn = RT.var("clojure.core", "map");
		NthFn = RT.var("clojure.core", "nth");
		VecFn = RT.var("clojure.core", "vec");
		SplitOnFn = RT.var("norsavel.poker-utils.combination.onmap", "split-on");
		FirstFn = RT.var("clojure.core", "first");
	}

	/// <summary>
	/// n-m: n of one num plus m of another num, each onmap once.
	/// </summary>
	public override object invoke(object om, object n, object m)
	{
		// Builds all two-stage picks lazily, then set collapses equal results and vec turns them
		// into a vector. The result order follows the hash set, not the split order.
		return ((IFn)VecFn.getRawRoot()).invoke(((IFn)SetFn.getRawRoot()).invoke(((IFn)MapcatFn.getRawRoot()).invoke(new PlusSplitOnSequences { Onmap = m }, ((IFn)SplitOnFn.getRawRoot()).invoke(om, n))));
	}

	public override bool HasArity(int arity)
	{
			if (arity != 3)
			{
				return false;
			}
			return true;
	}
}

public class PlusMajorValueFn : AFunction
{
	internal static Var PlusFn;

	/// <summary>
	/// Fixed first operand for plus, set by NAnyMPlusSequences before map calls the instance.
	/// </summary>
	internal object major;

	static PlusMajorValueFn()
	{
		PlusFn = RT.var("norsavel.poker-utils.combination.onmap", "plus");
	}

	public override object invoke(object a)
	{
		return ((IFn)PlusFn.getRawRoot()).invoke(major, a);
	}

		public override bool HasArity(int arity)
	{
			if (arity != 1)
			{
				return false;
			}
			return true;
	}
}

public class NAnyMPlusSequences : AFunction
{
	internal static Var NAnyMFn;

	internal static Var PlusFn;

	internal static Var MapFn;

	internal static Var NthFn;

	internal object Onmap;

	internal object Pool;

	static NAnyMPlusSequences()
	{
		NAnyMFn = RT.var("norsavel.poker-utils.combination.onmap", "n-any-m");
		PlusFn = RT.var("norsavel.poker-utils.combination.onmap", "plus");
		MapFn = RT.var("clojure.core", "map");
		NthFn = RT.var("clojure.core", "nth");
	}

	public override object invoke(object split)
	{
		object pair = split;
		object major = ((IFn)NthFn.getRawRoot()).invoke(pair, 0L, null);
		object remainder = ((IFn)NthFn.getRawRoot()).invoke(pair, 1L, null);
		IFn map = (IFn)MapFn.getRawRoot();
		PlusMajorValueFn plusMajor = new PlusMajorValueFn();
		plusMajor.major = major;
		// Onmap and Pool carry m and p from NAnyMSplitCombine, so n-any-m is called as (n-any-m
		// remainder m p). Each of its results is joined with major through plus.
		return map.invoke(plusMajor, ((IFn)NAnyMFn.getRawRoot()).invoke(remainder, Onmap, Pool));
	}

		public override bool HasArity(int arity)
	{
			if (arity != 1)
			{
				return false;
			}
			return true;
	}
}

public class NAnyMSplitCombine : AFunction
{
	internal static Keyword StartLineKey;

	internal static Keyword SourceSpanKey;

	internal static Keyword EndColumnKey;

	internal static Keyword ColumnKey;

	internal static Keyword LineKey;

	internal static Keyword EndLineKey;

	internal static Keyword StartColumnKey;

	internal static Var NAnyMFn;

	internal static Var MapcatFn;

	internal static Var PlusFn;

	internal static Var MapFn;

	internal static Var NthFn;

	internal static Var SplitOnFn;

	static NAnyMSplitCombine()
	{
		StartLineKey = Keyword.intern(null, "start-line");
		SourceSpanKey = Keyword.intern(null, "source-span");
		EndColumnKey = Keyword.intern(null, "end-column");
		ColumnKey = Keyword.intern(null, "column");
		LineKey = Keyword.intern(null, "line");
		EndLineKey = Keyword.intern(null, "end-line");
		StartColumnKey = Keyword.intern(null, "start-column");
		NAnyMFn = RT.var("norsavel.poker-utils.combination.onmap", "n-any-m");
		MapcatFn = RT.var("clojure.core", "mapcat");
		PlusFn = RT.var("norsavel.poker-utils.combination.onmap", "plus");
		MapFn = RT.var("clojure.core", "map");
		NthFn = RT.var("clojure.core", "nth");
		SplitOnFn = RT.var("norsavel.poker-utils.combination.onmap", "split-on");
	}

	/// <summary>
	/// n-m-any-p: n of one num, m of another num and any p other nums.
	/// </summary>
	public override object invoke(object om, object n, object m, object p)
	{
		// Splits om on n, then NAnyMPlusSequences enumerates the rest of each [picked rest] pair.
		// mapcat concatenates the results lazily, and unlike SetCombineSplit, no set is applied to
		// collapse equal results.
		return ((IFn)MapcatFn.getRawRoot()).invoke(new NAnyMPlusSequences { Onmap = m, Pool = p }, ((IFn)SplitOnFn.getRawRoot()).invoke(om, n));
	}

	public override bool HasArity(int arity)
	{
			if (arity != 4)
			{
				return false;
			}
			return true;
	}
}
