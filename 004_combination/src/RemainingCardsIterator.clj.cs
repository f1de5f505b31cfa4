/*
 * Produces one step of the lazy filtered card sequence when its LazySeq realizes it. invoke walks
 * SourceSeq and drops each card whose :id IdSet reports as present. It returns either a cons of
 * one kept card or a chunk of kept cards, and in both cases the tail is IterFn applied to the
 * rest, so the next step is another lazy value rather than more work here.
 */
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using Magic;
using clojure.lang;

public class RemainingCardsIterator : AFunction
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

	internal object SourceSeq;

	internal object IdSet;

	/// <summary>
	/// The RemainingCardsFunction that created this iterator, called to build the lazy tail.
	/// </summary>
	internal object IterFn;

	static RemainingCardsIterator()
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

	public RemainingCardsIterator()
	{
	}

	public override object invoke()
	{
		object remaining = this.SourceSeq;
		while (true)
		{
			ISeq seq = (ISeq)((IFn)RemainingCardsIterator.SeqFn.getRawRoot()).invoke(remaining);
			// An exhausted source ends the result, so an empty or nil SourceSeq gives an empty
			// sequence at once.
			if (seq == null)
			{
				return null;
			}
			object isChunked = ((IFn)RemainingCardsIterator.IsChunkedSeqFn.getRawRoot()).invoke(seq);
			if (!RT.booleanCast(isChunked))
			{
				object card = ((IFn)RemainingCardsIterator.FirstFn.getRawRoot()).invoke(seq);
				object excluded = ((IFn)this.IdSet).invoke(((IFn)RemainingCardsIterator.IdKeyword).invoke(card));
				// Excluded cards at the front are skipped by this loop rather than by recursion,
				// so a long run of them adds no nesting. The loop ends at the first kept card or
				// at the end of the source.
				if (RT.booleanCast(excluded))
				{
					remaining = (ISeq)((IFn)RemainingCardsIterator.RestFn.getRawRoot()).invoke(seq);
					continue;
				}
				// Only this one card is realized; the rest stays lazy behind the new LazySeq from
				// IterFn.
				return ((IFn)RemainingCardsIterator.ConsFn.getRawRoot()).invoke(card, ((IFn)this.IterFn).invoke((ISeq)((IFn)RemainingCardsIterator.RestFn.getRawRoot()).invoke(seq)));
			}
			IChunk chunk = (IChunk)((IFn)RemainingCardsIterator.ChunkFirstFn.getRawRoot()).invoke(seq);
			int chunkSize = RT.count(chunk);
			// The buffer is sized for the whole chunk, the most that can be kept. Example: a
			// 32-card chunk with 3 excluded ids yields a 29-card chunk.
			ChunkBuffer chunkBuffer = (ChunkBuffer)((IFn)RemainingCardsIterator.ChunkBufferFn.getRawRoot()).invoke(chunkSize);
			for (int i = 0; i < chunkSize; i++)
			{
				object card = ((Indexed)chunk).nth(i);
				object excluded = ((IFn)this.IdSet).invoke(((IFn)RemainingCardsIterator.IdKeyword).invoke(card));
				if (!RT.booleanCast(excluded))
				{
					((IFn)RemainingCardsIterator.ChunkAppendFn.getRawRoot()).invoke(chunkBuffer, card);
				}
			}
			// If every card of the chunk was excluded, clojure.core/chunk-cons returns the lazy
			// rest directly instead of adding an empty chunk.
			return ((IFn)RemainingCardsIterator.ChunkConsFn.getRawRoot()).invoke((IChunk)((IFn)RemainingCardsIterator.ChunkFn.getRawRoot()).invoke(chunkBuffer), ((IFn)this.IterFn).invoke((ISeq)((IFn)RemainingCardsIterator.ChunkRestFn.getRawRoot()).invoke(seq)));
		}
	}

	public override bool HasArity(int arity)
	{
		return arity == 0 && true;
	}
}
