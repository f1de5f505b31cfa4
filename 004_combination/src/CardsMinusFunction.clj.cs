/*
 * Removes from one card sequence every card whose :id appears among the :id values of a second
 * sequence. invoke gathers the second sequence's ids into a set, hands that set to a new
 * RemainingCardsFunction and applies it to the first sequence, so the result is a lazy sequence
 * that keeps the first sequence's order.
 */
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using Magic;
using clojure.lang;

public class CardsMinusFunction : AFunction
{
	internal static Keyword IdKeyword;

	internal static Var ChunkFn;

	internal static Var ChunkRestFn;

	internal static Var IntFn;

	internal static Var UncheckedIncFn;

	internal static Var NotFn;

	internal static Var ChunkBufferFn;

	internal static Var RestFn;

	internal static Var LessThanFn;

	internal static Var SetFn;

	internal static Var IsChunkedSeqFn;

	internal static Var SeqFn;

	internal static Var ChunkConsFn;

	internal static Var MapFn;

	internal static Var CountFn;

	internal static Var ChunkAppendFn;

	internal static Var ChunkFirstFn;

	internal static Var FirstFn;

	internal static Var ConsFn;

	static CardsMinusFunction()
	{
		IdKeyword = Keyword.intern((string)null, "id");
		ChunkFn = RT.var("clojure.core", "chunk");
		ChunkRestFn = RT.var("clojure.core", "chunk-rest");
		IntFn = RT.var("clojure.core", "int");
		UncheckedIncFn = RT.var("clojure.core", "unchecked-inc");
		NotFn = RT.var("clojure.core", "not");
		ChunkBufferFn = RT.var("clojure.core", "chunk-buffer");
		RestFn = RT.var("clojure.core", "rest");
		LessThanFn = RT.var("clojure.core", "<");
		SetFn = RT.var("clojure.core", "set");
		IsChunkedSeqFn = RT.var("clojure.core", "chunked-seq?");
		SeqFn = RT.var("clojure.core", "seq");
		ChunkConsFn = RT.var("clojure.core", "chunk-cons");
		MapFn = RT.var("clojure.core", "map");
		CountFn = RT.var("clojure.core", "count");
		ChunkAppendFn = RT.var("clojure.core", "chunk-append");
		ChunkFirstFn = RT.var("clojure.core", "chunk-first");
		FirstFn = RT.var("clojure.core", "first");
		ConsFn = RT.var("clojure.core", "cons");
	}

	public CardsMinusFunction()
	{
	}

	/// <summary>
	/// Example: cards1 with ids 1, 2, 3 and cards2 with id 2 give the set #{2} and a result holding
	/// the cards with ids 1 and 3. An empty or nil cards2 yields an empty set, so every card of
	/// cards1 comes back, and a nil cards1 yields an empty sequence. Nothing is filtered until the
	/// result is walked.
	/// </summary>
	public override object invoke(object cards1, object cards2)
	{
		object ids = ((IFn)CardsMinusFunction.SetFn.getRawRoot()).invoke(((IFn)CardsMinusFunction.MapFn.getRawRoot()).invoke(CardsMinusFunction.IdKeyword, cards2));
		RemainingCardsFunction remaining = new RemainingCardsFunction();
		remaining.IdSet = ids;
		IFn iter = remaining;
		return iter.invoke(cards1);
	}

	/// <summary>
	/// Only the two-argument form is supported.
	/// </summary>
	public override bool HasArity(int arity)
	{
		return arity == 2 && true;
	}
}
