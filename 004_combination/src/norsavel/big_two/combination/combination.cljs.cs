/*
 * Represents a card combination as an immutable map with two fixed keys, :types-def and :cards,
 * backed by fields, while any other keys live in __extmap. Lookups test the two fixed keywords
 * first and fall back to __extmap; assoc builds a new instance with one field or __extmap
 * replaced, and the mutating IDictionary members throw. Map hashes are computed on first use and
 * cached in __hash and __hasheq. The combination methods delegate to namespace functions resolved
 * once by Var, and strength and rank first compute the type with -type before passing it on.
 */
using System;
using System.Collections;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using Magic;
using clojure.core.protocols;
using clojure.lang;

namespace norsavel.big_two.combination
{
	public partial class BTCombination : Associative, Combination, IObj, IPersistentMap, Hand, ILookup, IPersistentCollection, IDictionary, Datafiable, IRecord, IHashEq, IKeywordLookup, Counted
	{
		/// <summary>
		/// Exposed as the :types-def entry and passed to create-types by _type_table.
		/// </summary>
		public readonly object TypesDef;

		/// <summary>
		/// Exposed as the :cards entry; _contains_QMARK_ reads the :id of each element.
		/// </summary>
		public readonly object cards;

		public readonly object __meta;

		/// <summary>
		/// Entries for keys other than the two fixed ones. It may be null, which RT.count treats as
		/// zero and RT.get as missing.
		/// </summary>
		public readonly object __extmap;

		/// <summary>
		/// Cached GetHashCode result. Zero means not yet computed, so a map whose hash really is
		/// zero is rehashed on every call.
		/// </summary>
		public int __hash;

		/// <summary>
		/// Cached hasheq result, under the same zero-means-unset rule as __hash.
		/// </summary>
		public int __hasheq;

		internal static Keyword NumKey;

		internal static Keyword StartLineKey;

		internal static Keyword CtorKey;

		internal static Keyword SourceSpanKey;

		internal static Keyword ThisKey;

		internal static Keyword NumMapKey;

		internal static Keyword OtherKey;

		internal static Keyword NameKey;

		internal static Keyword EndColumnKey;

		internal static Keyword ColumnKey;

		internal static Keyword LineKey;

		internal static Keyword IdKey;

		internal static Keyword CardsKey;

		internal static Keyword EndLineKey;

		internal static Keyword StartColumnKey;

		internal static Keyword FStrengthKey;

		internal static Keyword TypesDefKey;

		internal static Var NotEmptyFn;

		internal static Var ChunkFn;

		internal static Var ConcatFn;

		internal static Var RankFn;

		internal static Var IntoFn;

		internal static Var ClassFn;

		internal static Var TypeTableFn;

		internal static Var ChunkRestFn;

		internal static Var ContainsFn;

		internal static Var NumRankFn;

		internal static Var AssocFn;

		internal static Var IntFn;

		internal static Var WithMetaFn;

		internal static Var UncheckedIncFn;

		internal static Var NotFn;

		internal static Var ChunkBufferFn;

		internal static Var RestFn;

		internal static Var IsUnknownCardFn;

		internal static Var StrengthFn;

		internal static Var SubCollFn;

		internal static Var KeysFn;

		internal static Var LessThanFn;

		internal static Var ValsFn;

		internal static Var SetFn;

		internal static Var IsChunkedSeqFn;

		internal static Var SeqFn;

		internal static Var EqualsFn;

		internal static Var CreateTypesFn;

		internal static Var FilterFn;

		internal static Var CardsMinusFn;

		internal static Var CntTypeFn;

		internal static Var ChunkConsFn;

		internal static Var MapFn;

		internal static Var CountFn;

		internal static Var ExInfoFn;

		internal static Var OfTypeFn;

		internal static Var TypeFn;

		internal static Var ChunkAppendFn;

		internal static Var SomeFn;

		internal static Var IdenticalFn;

		internal static Var AddFn;

		internal static Var DatafyFn;

		internal static Var StrFn;

		internal static Var ContainsCardFn;

		internal static Var ChunkFirstFn;

		internal static Var FirstFn;

		internal static Var LastFn;

		internal static Var ConsFn;

		internal static Var DissocFn;

		internal static Var CardsOnMapFn;

		internal static Var SortCardsFn;

		/// <summary>
		/// Created on first use by assocEx, once per thread because the field is thread-static.
		/// </summary>
		[ThreadStatic]
		internal static CallsiteInstanceMethod02 AssocCallSite;

		/// <summary>
		/// Resolves the Vars once. Each use calls getRawRoot, so a later redefinition of a function
		/// is still picked up.
		/// </summary>
		static BTCombination()
		{
			NumKey = Keyword.intern((string)null, "num");
			StartLineKey = Keyword.intern((string)null, "start-line");
			CtorKey = Keyword.intern((string)null, "ctor");
			SourceSpanKey = Keyword.intern((string)null, "source-span");
			ThisKey = Keyword.intern((string)null, "this");
			NumMapKey = Keyword.intern((string)null, "num-map");
			OtherKey = Keyword.intern((string)null, "other");
			NameKey = Keyword.intern((string)null, "name");
			EndColumnKey = Keyword.intern((string)null, "end-column");
			ColumnKey = Keyword.intern((string)null, "column");
			LineKey = Keyword.intern((string)null, "line");
			IdKey = Keyword.intern((string)null, "id");
			CardsKey = Keyword.intern((string)null, "cards");
			EndLineKey = Keyword.intern((string)null, "end-line");
			StartColumnKey = Keyword.intern((string)null, "start-column");
			FStrengthKey = Keyword.intern((string)null, "f-strength");
			TypesDefKey = Keyword.intern((string)null, "types-def");
			NotEmptyFn = RT.var("clojure.core", "not-empty");
			ChunkFn = RT.var("clojure.core", "chunk");
			ConcatFn = RT.var("clojure.core", "concat");
			RankFn = RT.var("norsavel.big-two.combination", "-rank");
			IntoFn = RT.var("clojure.core", "into");
			ClassFn = RT.var("clojure.core", "class");
			TypeTableFn = RT.var("norsavel.big-two.combination", "-type-table");
			ChunkRestFn = RT.var("clojure.core", "chunk-rest");
			ContainsFn = RT.var("clojure.core", "contains?");
			NumRankFn = RT.var("norsavel.big-two.combination.rank", "num-rank");
			AssocFn = RT.var("clojure.core", "assoc");
			IntFn = RT.var("clojure.core", "int");
			WithMetaFn = RT.var("clojure.core", "with-meta");
			UncheckedIncFn = RT.var("clojure.core", "unchecked-inc");
			NotFn = RT.var("clojure.core", "not");
			ChunkBufferFn = RT.var("clojure.core", "chunk-buffer");
			RestFn = RT.var("clojure.core", "rest");
			IsUnknownCardFn = RT.var("norsavel.poker-utils.card", "unknown-card?");
			StrengthFn = RT.var("norsavel.big-two.combination", "-strength");
			SubCollFn = RT.var("norsavel.big-two.combination", "sub-coll?");
			KeysFn = RT.var("clojure.core", "keys");
			LessThanFn = RT.var("clojure.core", "<");
			ValsFn = RT.var("clojure.core", "vals");
			SetFn = RT.var("clojure.core", "set");
			IsChunkedSeqFn = RT.var("clojure.core", "chunked-seq?");
			SeqFn = RT.var("clojure.core", "seq");
			EqualsFn = RT.var("clojure.core", "=");
			CreateTypesFn = RT.var("norsavel.big-two.combination.type", "create-types");
			FilterFn = RT.var("clojure.core", "filter");
			CardsMinusFn = RT.var("norsavel.big-two.combination", "cards-minus");
			CntTypeFn = RT.var("norsavel.big-two.combination.type", "cnt-type");
			ChunkConsFn = RT.var("clojure.core", "chunk-cons");
			MapFn = RT.var("clojure.core", "map");
			CountFn = RT.var("clojure.core", "count");
			ExInfoFn = RT.var("clojure.core", "ex-info");
			OfTypeFn = RT.var("norsavel.big-two.combination", "of-type");
			TypeFn = RT.var("norsavel.big-two.combination", "-type");
			ChunkAppendFn = RT.var("clojure.core", "chunk-append");
			SomeFn = RT.var("clojure.core", "some");
			IdenticalFn = RT.var("clojure.core", "identical?");
			AddFn = RT.var("clojure.core", "+");
			DatafyFn = RT.var("norsavel.big-two.utils", "datafy");
			StrFn = RT.var("clojure.core", "str");
			ContainsCardFn = RT.var("norsavel.big-two.combination", "-contains?");
			ChunkFirstFn = RT.var("clojure.core", "chunk-first");
			FirstFn = RT.var("clojure.core", "first");
			LastFn = RT.var("clojure.core", "last");
			ConsFn = RT.var("clojure.core", "cons");
			DissocFn = RT.var("clojure.core", "dissoc");
			CardsOnMapFn = RT.var("norsavel.big-two.combination", "cards->onmap");
			SortCardsFn = RT.var("norsavel.big-two.combination.rank", "sort-cards");
		}

		public BTCombination(object this_typesDef, object this_cards, object this_meta, object this__extmap, int this___hash, int this___hasheq)
		{
			this.TypesDef = this_typesDef;
			this.cards = this_cards;
			this.__meta = this_meta;
			this.__extmap = this__extmap;
			this.__hash = this___hash;
			this.__hasheq = this___hasheq;
		}

		/// <summary>
		/// The hash caches start at zero so they are computed on first request.
		/// </summary>
		public BTCombination(object this_typesDef, object this_cards, object this_meta, object this__extmap)
			: this(this_typesDef, this_cards, this_meta, this__extmap, 0, 0)
		{
		}

		public BTCombination(object this_typesDef, object this_cards)
			: this(this_typesDef, this_cards, null, null, 0, 0)
		{
		}

		/// <summary>
		/// Lists the two fixed fields in the order the constructors take them.
		/// </summary>
		public static IPersistentVector getBasis()
		{
			return RT.vector(new object[]
			{
				Symbol.intern(null, "types-def"),
				Symbol.intern(null, "cards")
			});
		}

		/// <summary>
		/// Splits a plain map into the record's parts. Example: {:types-def t, :cards c, :owner 1}
		/// gives TypesDef t, cards c and __extmap {:owner 1}. A missing fixed key leaves that field
		/// null, and when nothing else remains seqOrElse stores null instead of an empty map. The
		/// new record gets null metadata.
		/// </summary>
		public static BTCombination create(IPersistentMap map)
		{
			Keyword keyword = Keyword.intern(null, "types-def");
			object typesDef = ((ILookup)map).valAt(keyword);
			map = map.without(keyword);
			keyword = Keyword.intern(null, "cards");
			object cards = ((ILookup)map).valAt(keyword);
			map = map.without(keyword);
			return new BTCombination(typesDef, cards, null, RT.seqOrElse(map));
		}

		/// <summary>
		/// Computes the type first through -type, then asks -strength for the strength of this
		/// combination under that type.
		/// </summary>
		public object _strength()
		{
			object type = ((IFn)TypeFn.getRawRoot()).invoke(this);
			return ((IFn)StrengthFn.getRawRoot()).invoke(this, type);
		}

		public object this[object key]
		{
			get
			{
				return ((ILookup)this).valAt(key);
			}
			// Records are read-only, so assigning through the indexer throws.
			set
			{
				throw new NotSupportedException();
			}
		}

		IPersistentMap IPersistentMap.cons(object _)
		{
			return (IPersistentMap)((IFn)RT.var("clojure.core", "imap-cons")).invoke(this, _);
		}

		/// <summary>
		/// A record always has its two fixed keys, so no empty instance exists and this throws.
		/// </summary>
		public IPersistentCollection empty()
		{
			throw new InvalidOperationException((string)((IFn)StrFn.getRawRoot()).invoke("Can't create empty: ", "norsavel.big_two.combination.BTCombination"));
		}

		public IPersistentMap meta()
		{
			return (IPersistentMap)this.__meta;
		}

		/// <summary>
		/// Yields the two fixed keys first, read through ILookup, then the entries of __extmap.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return (IEnumerator)new RecordEnumerable((ILookup)this, (IPersistentVector)RT.vector(new object[]
			{
				TypesDefKey,
				CardsKey
			}), RT.iter(this.__extmap)).GetEnumerator();
		}

		public bool IsFixedSize
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Add, Remove and Clear all throw, since the record cannot change in place.
		/// </summary>
		public void Add(object key, object val)
		{
			throw new NotSupportedException();
		}

		public object SyncRoot
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Only the metadata changes, and metadata is not part of the entries, so the cached hashes
		/// are passed along.
		/// </summary>
		public IObj withMeta(IPersistentMap meta)
		{
			return new BTCombination(this.TypesDef, this.cards, meta, this.__extmap, this.__hash, this.__hasheq);
		}

		public ICollection Keys
		{
			get
			{
				return (ICollection)((IFn)SetFn.getRawRoot()).invoke(((IFn)KeysFn.getRawRoot()).invoke(this));
			}
		}

		/// <summary>
		/// The fixed entries always come first; concat with a null __extmap leaves just those two.
		/// </summary>
		public ISeq seq()
		{
			return (ISeq)((IFn)SeqFn.getRawRoot()).invoke(((IFn)ConcatFn.getRawRoot()).invoke(RT.vector(new object[]
			{
				MapEntry.create(TypesDefKey, this.TypesDef),
				MapEntry.create(CardsKey, this.cards)
			}), this.__extmap));
		}

		/// <summary>
		/// Builds the table from TypesDef through create-types; the instance keeps no copy of it.
		/// </summary>
		public object _type_table()
		{
			return ((IFn)CreateTypesFn.getRawRoot()).invoke(this.TypesDef);
		}

		/// <summary>
		/// Bit 3 of the key's hasheq picks one candidate, so at most one reference comparison is
		/// made before the fallback: the case labels place :cards where the bit is clear and
		/// :types-def where it is set. Keys are compared by identity, which works for interned
		/// keywords. Any other key, including the string "cards", is looked up in __extmap.
		/// </summary>
		public object valAt(object k, object else_)
		{
			switch (Util.hasheq(k) >> 3 & 1)
			{
			case 0:
				if (k == (object)CardsKey)
				{
					return this.cards;
				}
				break;
			case 1:
				if (k == (object)TypesDefKey)
				{
					return this.TypesDef;
				}
				break;
			}
			// else_ is returned when __extmap is null or lacks k.
			return RT.get(this.__extmap, k, else_);
		}

		/// <summary>
		/// Compares entries against any map, so a plain map with the same entries is Equals even
		/// though equiv below rejects it.
		/// </summary>
		public override bool Equals(object that)
		{
			return APersistentMap.mapEquals(this, that);
		}

		/// <summary>
		/// The record itself is the not-found sentinel, so a key present with a null value still
		/// counts as contained.
		/// </summary>
		public bool containsKey(object k)
		{
			return !Util.identical(this, ((ILookup)this).valAt(k, this));
		}

		IPersistentCollection IPersistentCollection.cons(object _)
		{
			return (IPersistentCollection)((IFn)RT.var("clojure.core", "imap-cons")).invoke(this, _);
		}

		/// <summary>
		/// Returns a thunk bound to this class for the two fixed keywords. Returning null for any
		/// other keyword lets the keyword call site fall back to an ordinary lookup.
		/// </summary>
		public ILookupThunk getLookupThunk(Keyword k)
		{
			object thisClass = ((IFn)ClassFn.getRawRoot()).invoke(this);
			object key = k;
			switch (Util.hasheq(key) >> 3 & 1)
			{
			case 0:
				if (key == (object)CardsKey)
				{
					return new CardsLookupThunk(thisClass);
				}
				break;
			case 1:
				if (key == (object)TypesDefKey)
				{
					return new TypesDefLookupThunk(thisClass);
				}
				break;
			}
			return null;
		}

		/// <summary>
		/// Uses the same self-sentinel as containsKey, so an entry with a null value is still
		/// returned.
		/// </summary>
		public IMapEntry entryAt(object k)
		{
			object val = ((ILookup)this).valAt(k, this);
			return (IMapEntry)((!Util.identical(this, val)) ? MapEntry.create(k, val) : null);
		}

		public void Remove(object key)
		{
			throw new NotSupportedException();
		}

		public bool IsReadOnly
		{
			get
			{
				return true;
			}
		}

		public bool Contains(object k)
		{
			return ((Associative)this).containsKey(k);
		}

		public int Count
		{
			get
			{
				return ((IPersistentMap)this).count();
			}
		}

		/// <summary>
		/// Follows the same two-step order as _strength: -type first, then -rank with that type.
		/// </summary>
		public object _rank()
		{
			object type = ((IFn)TypeFn.getRawRoot()).invoke(this);
			return ((IFn)RankFn.getRawRoot()).invoke(this, type);
		}

		/// <summary>
		/// The fixed keys are always present, so assocEx on :types-def or :cards always throws.
		/// Other keys throw when they are already in __extmap.
		/// </summary>
		public IPersistentMap assocEx(object key, object val)
		{
			if (((Associative)this).containsKey(key))
			{
				throw new Exception("Key already present");
			}
			// Otherwise the per-thread call site invokes the record's assoc by name.
			if (BTCombination.AssocCallSite == null)
			{
				BTCombination.AssocCallSite = new CallsiteInstanceMethod02("assoc");
			}
			return (IPersistentMap)BTCombination.AssocCallSite.Invoke(this, key, val);
		}

		/// <summary>
		/// The count is the two fixed keys plus the size of __extmap; checked arithmetic throws on
		/// overflow instead of wrapping.
		/// </summary>
		int IPersistentMap.count()
		{
			return checked(2 + RT.count(this.__extmap));
		}

		public object valAt(object k)
		{
			return ((ILookup)this).valAt(k, null);
		}

		/// <summary>
		/// Example: the first call finds __hash zero, computes mapHash over all entries and stores
		/// it, and later calls return the stored value.
		/// </summary>
		public override int GetHashCode()
		{
			int cached = this.__hash;
			int result;
			if (!Numbers.isZero(cached))
			{
				result = cached;
			}
			else
			{
				result = (this.__hash = APersistentMap.mapHash(this));
			}
			return result;
		}

		/// <summary>
		/// Stricter than Equals: the other object must have the identical class. TypesDef, cards
		/// and __extmap are then compared in that order with clojure =, stopping at the first
		/// mismatch. Metadata is not compared.
		/// </summary>
		public bool equiv(object o)
		{
			bool same = Util.identical(this, o);
			object result;
			if (same)
			{
				result = same;
			}
			else if (!Util.identical(((IFn)ClassFn.getRawRoot()).invoke(this), ((IFn)ClassFn.getRawRoot()).invoke(o)))
			{
				// A different class, including a plain map with the same entries, is not
				// equivalent.
				result = null;
			}
			else
			{
				BTCombination other = (BTCombination)o;
				object typesDefEqual = ((IFn)EqualsFn.getRawRoot()).invoke(this.TypesDef, other.TypesDef);
				if (!RT.booleanCast(typesDefEqual))
				{
					result = typesDefEqual;
				}
				else
				{
					object cardsEqual = ((IFn)EqualsFn.getRawRoot()).invoke(this.cards, other.cards);
					if (!RT.booleanCast(cardsEqual))
					{
						result = cardsEqual;
					}
					else
					{
						result = ((IFn)EqualsFn.getRawRoot()).invoke(this.__extmap, other.__extmap);
					}
				}
			}
			return RT.booleanCast(result);
		}

		/// <summary>
		/// Xors a fixed nonzero constant into APersistentMap.mapHasheq, so the result always
		/// differs from that map hash of the same entries.
		/// </summary>
		public int hasheq()
		{
			int cached = this.__hasheq;
			int result;
			if (!Numbers.isZero(cached))
			{
				result = cached;
			}
			else
			{
				result = (this.__hasheq = (int)Numbers.xor(803483074L, APersistentMap.mapHasheq(this)));
			}
			return result;
		}

		int IPersistentCollection.count()
		{
			return checked(2 + RT.count(this.__extmap));
		}

		/// <summary>
		/// Replaces a fixed field when k is identical to its keyword, and otherwise assocs into
		/// __extmap, which turns a null __extmap into a new one-entry map. Metadata is kept but the
		/// hash caches are not copied, so the new instance hashes on demand. Example: assoc of
		/// :cards c2 gives a record with the old TypesDef, cards c2 and the same __extmap.
		/// </summary>
		Associative Associative.assoc(object k, object v)
		{
			object identical = IdenticalFn.getRawRoot();
			object isTypesDef = ((IFn)identical).invoke(TypesDefKey, k);
			object result;
			if (!RT.booleanCast(isTypesDef))
			{
				object isCards = ((IFn)identical).invoke(CardsKey, k);
				if (!RT.booleanCast(isCards))
				{
					result = new BTCombination(this.TypesDef, this.cards, this.__meta, ((IFn)AssocFn.getRawRoot()).invoke(this.__extmap, k, v));
				}
				else
				{
					result = new BTCombination(this.TypesDef, v, this.__meta, this.__extmap);
				}
			}
			else
			{
				result = new BTCombination(v, this.cards, this.__meta, this.__extmap);
			}
			return (Associative)result;
		}

		/// <summary>
		/// Takes the :cards of the argument and of this instance and maps each to its :id values.
		/// It passes them to sub-coll? with the argument's ids first and this instance's ids
		/// second.
		/// </summary>
		public object _contains_QMARK_(object cards)
		{
			return ((IFn)SubCollFn.getRawRoot()).invoke(((IFn)MapFn.getRawRoot()).invoke(IdKey, ((IFn)CardsKey).invoke(cards)), ((IFn)MapFn.getRawRoot()).invoke(IdKey, this.cards));
		}

		int Counted.count()
		{
			return checked(2 + RT.count(this.__extmap));
		}

		/// <summary>
		/// Uses the same branching as Associative.assoc, typed for IPersistentMap callers.
		/// </summary>
		IPersistentMap IPersistentMap.assoc(object k, object v)
		{
			object identical = IdenticalFn.getRawRoot();
			object isTypesDef = ((IFn)identical).invoke(TypesDefKey, k);
			object result;
			if (!RT.booleanCast(isTypesDef))
			{
				object isCards = ((IFn)identical).invoke(CardsKey, k);
				if (!RT.booleanCast(isCards))
				{
					result = new BTCombination(this.TypesDef, this.cards, this.__meta, ((IFn)AssocFn.getRawRoot()).invoke(this.__extmap, k, v));
				}
				else
				{
					result = new BTCombination(this.TypesDef, v, this.__meta, this.__extmap);
				}
			}
			else
			{
				result = new BTCombination(v, this.cards, this.__meta, this.__extmap);
			}
			return (IPersistentMap)result;
		}

		IDictionaryEnumerator IDictionary.GetEnumerator()
		{
			return new clojure.lang.Runtime.ImmutableDictionaryEnumerator((IDictionary)this);
		}

		public void Clear()
		{
			throw new NotSupportedException();
		}

		public bool IsSynchronized
		{
			get
			{
				return true;
			}
		}

		public void CopyTo(Array arr, int i)
		{
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Built as a set, so equal values appear only once.
		/// </summary>
		public ICollection Values
		{
			get
			{
				return (ICollection)((IFn)SetFn.getRawRoot()).invoke(((IFn)ValsFn.getRawRoot()).invoke(this));
			}
		}
	}
}
