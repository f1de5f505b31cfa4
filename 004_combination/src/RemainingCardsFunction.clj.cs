/*
 * Turns a card sequence into a lazy sequence of the cards whose :id is not in IdSet. Each call
 * wraps a fresh RemainingCardsIterator, carrying the source sequence, the set and this function
 * itself, in a LazySeq. The iterator calls back into this function for the rest of the sequence,
 * so filtering advances one card or one chunk at a time as the result is consumed.
 */
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using Magic;
using clojure.lang;

public class RemainingCardsFunction : AFunction, Function<LazySeq, object>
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

	internal static Var IsChunkedSeqFn;

	internal static Var SeqFn;

	internal static Var ChunkConsFn;

	internal static Var CountFn;

	internal static Var ChunkAppendFn;

	internal static Var ChunkFirstFn;

	internal static Var FirstFn;

	internal static Var ConsFn;

	/// <summary>
	/// Called as a function on each card's :id to decide whether to drop it. It must be assigned
	/// before invoke, because each invokeTyped call, including the recursive ones made by the
	/// iterator, copies the current value into the new iterator.
	/// </summary>
	internal object IdSet;

	static RemainingCardsFunction()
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
		IsChunkedSeqFn = RT.var("clojure.core", "chunked-seq?");
		SeqFn = RT.var("clojure.core", "seq");
		ChunkConsFn = RT.var("clojure.core", "chunk-cons");
		CountFn = RT.var("clojure.core", "count");
		ChunkAppendFn = RT.var("clojure.core", "chunk-append");
		ChunkFirstFn = RT.var("clojure.core", "chunk-first");
		FirstFn = RT.var("clojure.core", "first");
		ConsFn = RT.var("clojure.core", "cons");
	}

	public RemainingCardsFunction()
	{
	}

	/// <summary>
	/// Returns at once without touching obj; the work happens when the LazySeq is first realized.
	/// </summary>
	public LazySeq invokeTyped(object obj)
	{
		RemainingCardsIterator iterator = new RemainingCardsIterator();
		iterator.SourceSeq = obj;
		iterator.IdSet = this.IdSet;
		iterator.IterFn = this;
		return new LazySeq((IFn)iterator);
	}

	public override object invoke(object obj)
	{
		return invokeTyped(obj);
	}

	public override bool HasArity(int arity)
	{
		return arity == 1 && true;
	}
}
