/*
 * Defines an immutable record of type, cards, as-cards, replace and strength values that acts as a
 * Clojure persistent map: the five fixed keys are backed by fields and any other keys live in an
 * extension map. Keyword lookups use the key's hash to pick a field, or fall through to the
 * extension map. Assoc returns a new record, and equality and hashing follow map rules. Per-key
 * lookup thunks give fast keyword access, and two factory functions build records either
 * positionally or from a map. An init routine binds those factories to their vars, and a builder
 * reads a spec, computes strength in another namespace and passes the result to the map factory.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using clojure.lang;
using nornerio.gd.combination;

namespace nornerio.gd.combination {
public partial class GDCombination: Associative, Combination, IObj, IPersistentMap, ILookup, IPersistentCollection, IDictionary, clojure.core.protocols.Datafiable, IRecord, IHashEq, IKeywordLookup, Counted {

	/// <summary>
	/// The five public fields back the fixed map keys :type, :cards, :as-cards, :replace and
	/// :strength; their values are stored as given, with no checking of their shape.
	/// </summary>
	public readonly object type;
	public readonly object cards;
	public readonly object AsCards;
	public readonly object replace;
	public readonly object strength;
	/// <summary>
	/// Metadata map, carried over by assoc and withMeta but left out of equiv and the hash
	/// computations.
	/// </summary>
	public readonly object __meta;
	/// <summary>
	/// Keys beyond the five fields, or null when there are none; RT.count and RT.get treat null as
	/// empty.
	/// </summary>
	public readonly object __extmap;
	/// <summary>
	/// Cached hash values where zero means not yet computed; they are mutable so the cache can be
	/// filled lazily after construction.
	/// </summary>
	public int __hash;
	public int __hasheq;

	/// <summary>
	/// Interned keywords are compared by reference in valAt, getLookupThunk and assoc, so callers
	/// must pass the interned instances for a field to be found.
	/// </summary>
	internal static Keyword KeyReplace;

	internal static Keyword KeyAsCards;

	internal static Keyword KeyType;

	internal static Keyword KeyStrength;

	internal static Keyword KeyCards;

	/// <summary>
	/// Vars are resolved once here but read through getRawRoot on each call, so a later change to a
	/// var's root takes effect without reloading this class.
	/// </summary>
	internal static Var VarNotEmpty;

	internal static Var VarConcat;

	internal static Var VarInto;

	internal static Var VarClass;

	internal static Var VarContainsQ;

	internal static Var VarAssoc;

	internal static Var VarInt;

	internal static Var VarWithMeta;

	internal static Var VarNot;

	internal static Var VarKeys;

	internal static Var VarVals;

	internal static Var VarSet;

	internal static Var VarSeq;

	internal static Var VarEquals;

	/// <summary>
	/// -strength and higher? belong to this program's own namespaces and are used only by
	/// _higher_QMARK_; they must be bound before that method runs.
	/// </summary>
	internal static Var VarNegStrength;

	internal static Var VarCount;

	internal static Var VarHigherQ;

	internal static Var VarIdentical;

	internal static Var VarPlus;

	internal static Var VarStr;

	internal static Var VarDissoc;

	/// <summary>
	/// Callsite cache used by assocEx; being thread-static, each thread starts with null and
	/// creates its own instance on first use, hence the null check before each call.
	/// </summary>
	[ThreadStatic]
	internal static Magic.CallsiteInstanceMethod02 AssocCallsite;
	/// <summary>
	/// Runs once before the class is first used, interning the keyword keys and looking up every
	/// var the methods call.
	/// </summary>
	static GDCombination() {
		KeyReplace = Keyword.intern(null, "replace");
		KeyAsCards = Keyword.intern(null, "as-cards");
		KeyType = Keyword.intern(null, "type");
		KeyStrength = Keyword.intern(null, "strength");
		KeyCards = Keyword.intern(null, "cards");
		VarNotEmpty = RT.var("clojure.core", "not-empty");
		VarConcat = RT.var("clojure.core", "concat");
		VarInto = RT.var("clojure.core", "into");
		VarClass = RT.var("clojure.core", "class");
		VarContainsQ = RT.var("clojure.core", "contains?");
		VarAssoc = RT.var("clojure.core", "assoc");
		VarInt = RT.var("clojure.core", "int");
		VarWithMeta = RT.var("clojure.core", "with-meta");
		VarNot = RT.var("clojure.core", "not");
		VarKeys = RT.var("clojure.core", "keys");
		VarVals = RT.var("clojure.core", "vals");
		VarSet = RT.var("clojure.core", "set");
		VarSeq = RT.var("clojure.core", "seq");
		VarEquals = RT.var("clojure.core", "=");
		VarNegStrength = RT.var("nornerio.gd.combination", "-strength");
		VarCount = RT.var("clojure.core", "count");
		VarHigherQ = RT.var("nornerio.gd.combination.strength", "higher?");
		VarIdentical = RT.var("clojure.core", "identical?");
		VarPlus = RT.var("clojure.core", "+");
		VarStr = RT.var("clojure.core", "str");
		VarDissoc = RT.var("clojure.core", "dissoc");
	}

	/// <summary>
	/// Full constructor that also takes the cached hashes; withMeta passes the current cache
	/// because metadata does not affect hashing.
	/// </summary>
	public GDCombination(object type_1, object cards_1, object asCards_1, object replace_1, object strength_1, object __meta_1, object __extmap_1, int __hash_1, int __hasheq_1) {

		type = type_1;
		cards = cards_1;
		this.AsCards = asCards_1;
		this.replace = replace_1;
		this.strength = strength_1;
		this.__meta = __meta_1;
		this.__extmap = __extmap_1;
		this.__hash = __hash_1;
		this.__hasheq = __hasheq_1;
	}

	/// <summary>
	/// Used by assoc: hashes start at zero so they are recomputed for the changed contents.
	/// </summary>
	public GDCombination(object type_1, object cards_1, object asCards_1, object replace_1, object strength_1, object __meta_1, object __extmap_1) : this(type_1, cards_1, asCards_1, replace_1, strength_1, __meta_1, __extmap_1, 0, 0) {
	}

	/// <summary>
	/// Five-value form used by the positional factory; metadata and extension map start null.
	/// </summary>
	public GDCombination(object type_1, object cards_1, object asCards_1, object replace_1, object strength_1) : this(type_1, cards_1, asCards_1, replace_1, strength_1, null, null, 0, 0) {
	}

	/// <summary>
	/// Returns the field names as symbols in constructor order: type, cards, as-cards, replace,
	/// strength.
	/// </summary>
	public static IPersistentVector getBasis() {
		return (APersistentVector) RT.vector(Symbol.intern(null, "type"), Symbol.intern(null, "cards"), Symbol.intern(null, "as-cards"), Symbol.intern(null, "replace"), Symbol.intern(null, "strength"));
	}

	/// <summary>
	/// Takes each of the five known keys out of the map and passes whatever remains as the
	/// extension map. Example: {:type :pair, :cards c, :x 1} gives type :pair, cards c, null for
	/// the other three fields and extension {:x 1}; if nothing remains, RT.seqOrElse yields null
	/// rather than an empty map.
	/// </summary>
	public static GDCombination create(IPersistentMap __m) {
		Keyword typeKey = Keyword.intern(null, "type");
		object type_1 = ((ILookup) __m).valAt(typeKey, null);
		__m = __m.without(typeKey);
		Keyword cardsKey = Keyword.intern(null, "cards");
		object cards_1 = ((ILookup) __m).valAt(cardsKey, null);
		__m = __m.without(cardsKey);
		Keyword asCardsKey = Keyword.intern(null, "as-cards");
		object asCards_1 = ((ILookup) __m).valAt(asCardsKey, null);
		__m = __m.without(asCardsKey);
		Keyword replaceKey = Keyword.intern(null, "replace");
		object replace_1 = ((ILookup) __m).valAt(replaceKey, null);
		__m = __m.without(replaceKey);
		Keyword strengthKey = Keyword.intern(null, "strength");
		object strength_1 = ((ILookup) __m).valAt(strengthKey, null);
		__m = __m.without(strengthKey);
		return new GDCombination(type_1, cards_1, asCards_1, replace_1, strength_1, null, RT.seqOrElse(__m));
	}

	public object PokerType() {
		return type;
	}

	/// <summary>
	/// Reads go through the one-argument valAt, so a missing key yields null; writes always throw
	/// because the record is immutable.
	/// </summary>
	public object this[object key] {
		get { return ((ILookup)this).valAt(key); }
		set { throw new NotSupportedException(); }
	}

	/// <summary>
	/// Delegated to clojure.core's imap-cons, which accepts a map entry, a two-element vector or a
	/// map and assocs its pairs onto this record.
	/// </summary>
	IPersistentMap IPersistentMap.cons(object entry) {
		return (IPersistentMap) ((IFn)(object)RT.var("clojure.core", "imap-cons")).invoke(this, entry);
	}

	/// <summary>
	/// The five field keys can never be removed, so no empty record of this type exists and this
	/// throws with the class name in the message.
	/// </summary>
	public IPersistentCollection empty() {
		throw new System.InvalidOperationException((string) ((IFn) VarStr.getRawRoot()).invoke("Can't create empty: ", "nornerio.gd.combination.GDCombination"));
	}

	/// <summary>
	/// Returns a plain map of the five fields only; extension keys and metadata are left out.
	/// </summary>
	public object datafy() {
		return (APersistentMap) RT.mapUniqueKeys(KeyType, this.type, GDCombination.KeyCards, this.cards, GDCombination.KeyAsCards, this.AsCards, GDCombination.KeyReplace, this.replace, GDCombination.KeyStrength, this.strength);
	}

	public IPersistentMap meta() {
		return (IPersistentMap) __meta;
	}

	/// <summary>
	/// Yields the five field entries in fixed order, followed by the extension map's entries.
	/// </summary>
	IEnumerator IEnumerable.GetEnumerator() {
		return (IEnumerator)(new RecordEnumerable(this, (APersistentVector) RT.vector(GDCombination.KeyType, GDCombination.KeyCards, GDCombination.KeyAsCards, GDCombination.KeyReplace, GDCombination.KeyStrength), RT.iter(__extmap))).GetEnumerator();
	}

	/// <summary>
	/// IsFixedSize and IsReadOnly report true, and the IDictionary mutators Add, Remove and Clear
	/// all throw NotSupportedException.
	/// </summary>
	public bool IsFixedSize {
		get { return true; }
	}

	public void Add(object key, object val) {
		throw new NotSupportedException();
	}

	public object SyncRoot {
		get { return this; }
	}

	/// <summary>
	/// Calls higher? with this record's strength and with whatever -strength returns for the
	/// argument, and returns that result unchanged.
	/// </summary>
	public object _higher_QMARK_(object card) {
		return ((IFn) VarHigherQ.getRawRoot()).invoke(this.strength, ((IFn) GDCombination.VarNegStrength.getRawRoot()).invoke(card));
	}

	/// <summary>
	/// Only the metadata changes; fields, extension map and cached hashes are reused in the new
	/// record.
	/// </summary>
	public IObj withMeta(IPersistentMap meta) {
		return (IObj)(new GDCombination(this.type, this.cards, this.AsCards, this.replace, this.strength, meta, this.__extmap, this.__hash, this.__hasheq));
	}

	/// <summary>
	/// _as_cards, _strength, _cards and _replace each return the matching field directly, without
	/// going through valAt.
	/// </summary>
	public object _as_cards() {
		return AsCards;
	}

	/// <summary>
	/// Builds a Clojure set of the keys, which holds the five field keys plus any extension keys,
	/// each once.
	/// </summary>
	public ICollection Keys {
		get { return (ICollection) ((IFn) VarSet.getRawRoot()).invoke(((IFn) GDCombination.VarKeys.getRawRoot()).invoke(this)); }
	}

	/// <summary>
	/// Concatenates the five field entries, present even when a value is null, with the extension
	/// map's entries, so the result is never empty.
	/// </summary>
	public ISeq seq() {
		return (ISeq) ((IFn) GDCombination.VarSeq.getRawRoot()).invoke(((IFn) GDCombination.VarConcat.getRawRoot()).invoke((APersistentVector) RT.vector(MapEntry.create(KeyType, this.type), MapEntry.create(KeyCards, this.cards), MapEntry.create(KeyAsCards, this.AsCards), MapEntry.create(KeyReplace, this.replace), MapEntry.create(KeyStrength, this.strength)), this.__extmap));
	}

	/// <summary>
	/// Buckets the key by bits 2 to 4 of its hash, so each field keyword is checked by reference in
	/// just one case. A key that matches no case, or is not the identical keyword, goes to the
	/// extension map, where notFound is returned if it is absent.
	/// </summary>
	public object valAt(object key, object notFound) {
		switch (Util.hasheq(key) >> 2 & 7) {
		case 1:
			if (key == (object)GDCombination.KeyReplace)
				return this.replace;
			break;
		case 2:
			if (key == (object)GDCombination.KeyAsCards)
				return this.AsCards;
			break;
		case 3:
			if (key == (object)GDCombination.KeyType)
				return this.type;
			break;
		case 4:
			if (key == (object)GDCombination.KeyStrength)
				return this.strength;
			break;
		case 5:
			if (key == (object)GDCombination.KeyCards)
				return this.cards;
			break;
		}
		return RT.get(this.__extmap, key, notFound);
	}

	/// <summary>
	/// Uses map equality, so a record equals any map with the same entries; equiv below also
	/// requires the same class.
	/// </summary>
	public override bool Equals(object obj) {
		return APersistentMap.mapEquals(this, obj);
	}

	/// <summary>
	/// Passes the record itself as the not-found sentinel, so a field holding null still counts as
	/// present; only a lookup that returns this exact object means absent.
	/// </summary>
	public bool containsKey(object key) {
		return !Util.identical(this, ((ILookup)this).valAt(key, this));
	}

	IPersistentCollection IPersistentCollection.cons(object entry) {
		return (IPersistentCollection) ((IFn)(object)RT.var("clojure.core", "imap-cons")).invoke(this, entry);
	}

	/// <summary>
	/// Captures the record's class now and returns a thunk that reads one field directly; a key
	/// that is not one of the five field keywords gets null, leaving the caller to use ordinary
	/// lookup.
	/// </summary>
	public ILookupThunk getLookupThunk(Keyword key) {
		object gclass = ((IFn) GDCombination.VarClass.getRawRoot()).invoke(this);
		object k = key;
		switch (Util.hasheq(k) >> 2 & 7) {
		case 1:
			if (k == (object)GDCombination.KeyReplace)
				return new ReplaceLookupThunk(gclass);
			break;
		case 2:
			if (k == (object)GDCombination.KeyAsCards)
				return new AsCardsLookupThunk(gclass);
			break;
		case 3:
			if (k == (object)GDCombination.KeyType)
				return new TypeLookupThunk(gclass);
			break;
		case 4:
			if (k == (object)GDCombination.KeyStrength)
				return new StrengthLookupThunk(gclass);
			break;
		case 5:
			if (k == (object)GDCombination.KeyCards)
				return new GdCombinationCardsLookupThunk(gclass);
			break;
		}
		return (ILookupThunk) null;
	}

	/// <summary>
	/// Uses the same sentinel as containsKey, so a field holding null still yields an entry whose
	/// value is null.
	/// </summary>
	public IMapEntry entryAt(object key) {
		object val = ((ILookup)this).valAt(key, this);
		return (IMapEntry) (Util.identical(this, val) ? null : MapEntry.create(key, val));
	}

	public void Remove(object key) {
		throw new NotSupportedException();
	}

	public bool IsReadOnly {
		get { return true; }
	}

	public bool Contains(object key) {
		return ((Associative)this).containsKey(key);
	}

	/// <summary>
	/// Count, IPersistentMap.count, IPersistentCollection.count and Counted.count all give the same
	/// number.
	/// </summary>
	public int Count {
		get { return ((IPersistentMap)this).count(); }
	}

	public object _strength() {
		return strength;
	}

	public object _cards() {
		return cards;
	}

	/// <summary>
	/// Only adds a key that is not already present. The five field keys are always present, so
	/// assocEx with any of them throws. Other keys go through assoc via the per-thread callsite.
	/// </summary>
	public IPersistentMap assocEx(object key, object val) {
		if (!((Associative)this).containsKey(key)) {
			object result;
			if (GDCombination.AssocCallsite == null) {
				GDCombination.AssocCallsite = new Magic.CallsiteInstanceMethod02("assoc");
			}
			result = GDCombination.AssocCallsite.Invoke(this, key, val);
			return (IPersistentMap) result;
		}
		else
			throw new Exception("Key already present");
	}

	/// <summary>
	/// Five fixed fields plus the extension map's size; RT.count of a null extension is 0, so a
	/// plain record counts 5.
	/// </summary>
	int IPersistentMap.count() {
		return 5 + RT.count(__extmap);
	}

	public object valAt(object key) {
		return ((ILookup)this).valAt(key, null);
	}

	/// <summary>
	/// Computes the map hash on the first call and caches it; a hash that comes out as zero cannot
	/// be told apart from an empty cache, so it is recomputed on each call.
	/// </summary>
	public override int GetHashCode() {
		int hashCode = this.__hash;
		if (!Numbers.isZero(hashCode))
			return hashCode;
		else {
			int hash = APersistentMap.mapHash(this);
			this.__hash = hash;
			return hash;
		}
	}

	/// <summary>
	/// Requires the identical class, then compares each field and the extension map with =,
	/// ignoring metadata. Unlike Equals, a plain map with the same entries is not equiv.
	/// </summary>
	public bool equiv(object obj) {
		if (Util.identical(this, obj))
			return true;
		if (!Util.identical(((IFn) GDCombination.VarClass.getRawRoot()).invoke(this), ((IFn) GDCombination.VarClass.getRawRoot()).invoke(obj)))
			return false;
		GDCombination that = (GDCombination)(obj);
		return RT.booleanCast(((IFn) GDCombination.VarEquals.getRawRoot()).invoke(this.type, that.type))
			&& RT.booleanCast(((IFn) GDCombination.VarEquals.getRawRoot()).invoke(this.cards, that.cards))
			&& RT.booleanCast(((IFn) GDCombination.VarEquals.getRawRoot()).invoke(this.AsCards, that.AsCards))
			&& RT.booleanCast(((IFn) GDCombination.VarEquals.getRawRoot()).invoke(this.replace, that.replace))
			&& RT.booleanCast(((IFn) GDCombination.VarEquals.getRawRoot()).invoke(this.strength, that.strength))
			&& RT.booleanCast(((IFn) GDCombination.VarEquals.getRawRoot()).invoke(this.__extmap, that.__extmap));
	}

	/// <summary>
	/// XORs the map hasheq with a fixed constant and caches the result, with zero again meaning not
	/// yet cached.
	/// </summary>
	public int hasheq() {
		int hasheq = this.__hasheq;
		if (!Numbers.isZero(hasheq))
			return hasheq;
		else {
			int hasheq_1 = (int)Numbers.xor(-482499757L, APersistentMap.mapHasheq(this));
			this.__hasheq = hasheq_1;
			return hasheq_1;
		}
	}

	int IPersistentCollection.count() {
		return 5 + RT.count(__extmap);
	}

	/// <summary>
	/// Checks the key by identity against each field keyword in turn and returns a new record with
	/// only that field replaced; any other key is assoc'd into the extension map. Example: assoc of
	/// :strength 7 keeps type, cards, as-cards, replace, meta and extension, sets strength to 7,
	/// and resets the cached hashes to zero.
	/// </summary>
	Associative Associative.assoc(object k, object v) {
		IFn identicalFn = (IFn) GDCombination.VarIdentical.getRawRoot();
		if (RT.booleanCast(identicalFn.invoke(GDCombination.KeyType, k)))
			return new GDCombination(v, this.cards, this.AsCards, this.replace, this.strength, this.__meta, this.__extmap);
		if (RT.booleanCast(identicalFn.invoke(GDCombination.KeyCards, k)))
			return new GDCombination(this.type, v, this.AsCards, this.replace, this.strength, this.__meta, this.__extmap);
		if (RT.booleanCast(identicalFn.invoke(GDCombination.KeyAsCards, k)))
			return new GDCombination(this.type, this.cards, v, this.replace, this.strength, this.__meta, this.__extmap);
		if (RT.booleanCast(identicalFn.invoke(GDCombination.KeyReplace, k)))
			return new GDCombination(this.type, this.cards, this.AsCards, v, this.strength, this.__meta, this.__extmap);
		if (RT.booleanCast(identicalFn.invoke(GDCombination.KeyStrength, k)))
			return new GDCombination(this.type, this.cards, this.AsCards, this.replace, v, this.__meta, this.__extmap);
		// Assoc onto a null extension map yields a new map holding just this pair.
		return new GDCombination(this.type, this.cards, this.AsCards, this.replace, this.strength, this.__meta, ((IFn) GDCombination.VarAssoc.getRawRoot()).invoke(this.__extmap, k, v));
	}

	int Counted.count() {
		return 5 + RT.count(__extmap);
	}

	/// <summary>
	/// Same logic as Associative.assoc; the two must be kept in step so both interfaces give the
	/// same record.
	/// </summary>
	IPersistentMap IPersistentMap.assoc(object k, object v) {
		IFn identicalFn = (IFn) GDCombination.VarIdentical.getRawRoot();
		if (RT.booleanCast(identicalFn.invoke(GDCombination.KeyType, k)))
			return new GDCombination(v, this.cards, this.AsCards, this.replace, this.strength, this.__meta, this.__extmap);
		if (RT.booleanCast(identicalFn.invoke(GDCombination.KeyCards, k)))
			return new GDCombination(this.type, v, this.AsCards, this.replace, this.strength, this.__meta, this.__extmap);
		if (RT.booleanCast(identicalFn.invoke(GDCombination.KeyAsCards, k)))
			return new GDCombination(this.type, this.cards, v, this.replace, this.strength, this.__meta, this.__extmap);
		if (RT.booleanCast(identicalFn.invoke(GDCombination.KeyReplace, k)))
			return new GDCombination(this.type, this.cards, this.AsCards, v, this.strength, this.__meta, this.__extmap);
		if (RT.booleanCast(identicalFn.invoke(GDCombination.KeyStrength, k)))
			return new GDCombination(this.type, this.cards, this.AsCards, this.replace, v, this.__meta, this.__extmap);
		return new GDCombination(this.type, this.cards, this.AsCards, this.replace, this.strength, this.__meta, ((IFn) GDCombination.VarAssoc.getRawRoot()).invoke(this.__extmap, k, v));
	}

	/// <summary>
	/// Enumerates through the runtime's immutable dictionary enumerator, so entries come from the
	/// same seq of fields and extension keys.
	/// </summary>
	IDictionaryEnumerator IDictionary.GetEnumerator() {
		return (IDictionaryEnumerator)(new clojure.lang.Runtime.ImmutableDictionaryEnumerator(this));
	}

	public void Clear() {
		throw new NotSupportedException();
	}

	public bool IsSynchronized {
		get { return true; }
	}

	public void CopyTo(Array array, int idx) {
		throw new InvalidOperationException();
	}

	public object _replace() {
		return replace;
	}

	/// <summary>
	/// Wraps vals in a set, so equal values under different keys, such as two null fields, appear
	/// only once.
	/// </summary>
	public ICollection Values {
		get { return (ICollection) ((IFn) VarSet.getRawRoot()).invoke(((IFn) GDCombination.VarVals.getRawRoot()).invoke(this)); }
	}
}
}


/// <summary>
/// Lookup thunk for :replace, tied to the class captured when it was made. get returns the field
/// for a target of exactly that class and returns the thunk itself otherwise, which signals a miss
/// so the caller falls back to a general lookup.
/// </summary>
public sealed class ReplaceLookupThunk: IObj, ILookupThunk {

	readonly object gclass;
	readonly IPersistentMap metadata;

	public ReplaceLookupThunk(object gclass) {
		this.gclass = gclass;
	}

	public ReplaceLookupThunk(IPersistentMap metadata, object gclass): this(gclass) {
		this.metadata = metadata;
	}

	/// <summary>
	/// Class comparison is by identity against the captured class, so a target of any other class
	/// is a miss.
	/// </summary>
	public object get(object target) {
		if (Util.identical(((IFn) GDCombination.VarClass.getRawRoot()).invoke(target), gclass))
			return ((GDCombination)target).replace;
		else
			return this;
	}

	/// <summary>
	/// Returns a new thunk with the same class and the given metadata; the original is unchanged.
	/// </summary>
	public IObj withMeta(IPersistentMap meta) {
		return (IObj) new ReplaceLookupThunk(meta, gclass);
	}

	public IPersistentMap meta() {
		return this.metadata;
	}
}


/// <summary>
/// Same pattern as ReplaceLookupThunk, reading the as-cards field.
/// </summary>
public sealed class AsCardsLookupThunk: IObj, ILookupThunk {

	readonly object gclass;
	readonly IPersistentMap metadata;

	public AsCardsLookupThunk(object gclass) {
		this.gclass = gclass;
	}

	public AsCardsLookupThunk(IPersistentMap metadata, object gclass): this(gclass) {
		this.metadata = metadata;
	}

	public object get(object target) {
		if (Util.identical(((IFn) GDCombination.VarClass.getRawRoot()).invoke(target), gclass))
			return ((GDCombination)target).AsCards;
		else
			return this;
	}

	public IObj withMeta(IPersistentMap meta) {
		return (IObj) new AsCardsLookupThunk(meta, gclass);
	}

	public IPersistentMap meta() {
		return this.metadata;
	}
}


/// <summary>
/// Same pattern as ReplaceLookupThunk, reading the type field.
/// </summary>
public sealed class TypeLookupThunk: IObj, ILookupThunk {

	readonly object gclass;
	readonly IPersistentMap metadata;

	public TypeLookupThunk(object gclass) {
		this.gclass = gclass;
	}

	public TypeLookupThunk(IPersistentMap metadata, object gclass): this(gclass) {
		this.metadata = metadata;
	}

	public object get(object target) {
		if (Util.identical(((IFn) GDCombination.VarClass.getRawRoot()).invoke(target), gclass))
			return ((GDCombination)target).type;
		else
			return this;
	}

	public IObj withMeta(IPersistentMap meta) {
		return (IObj) new TypeLookupThunk(meta, gclass);
	}

	public IPersistentMap meta() {
		return this.metadata;
	}
}


/// <summary>
/// Same pattern as ReplaceLookupThunk, reading the strength field.
/// </summary>
public sealed class StrengthLookupThunk: IObj, ILookupThunk {

	readonly object gclass;
	readonly IPersistentMap metadata;

	public StrengthLookupThunk(object gclass) {
		this.gclass = gclass;
	}

	public StrengthLookupThunk(IPersistentMap metadata, object gclass): this(gclass) {
		this.metadata = metadata;
	}

	public object get(object target) {
		if (Util.identical(((IFn) GDCombination.VarClass.getRawRoot()).invoke(target), gclass))
			return ((GDCombination)target).strength;
		else
			return this;
	}

	public IObj withMeta(IPersistentMap meta) {
		return (IObj) new StrengthLookupThunk(meta, gclass);
	}

	public IPersistentMap meta() {
		return this.metadata;
	}
}


/// <summary>
/// Same pattern as ReplaceLookupThunk, reading the cards field.
/// </summary>
public sealed class GdCombinationCardsLookupThunk: IObj, ILookupThunk {

	readonly object gclass;
	readonly IPersistentMap metadata;

	public GdCombinationCardsLookupThunk(object gclass) {
		this.gclass = gclass;
	}

	public GdCombinationCardsLookupThunk(IPersistentMap metadata, object gclass): this(gclass) {
		this.metadata = metadata;
	}

	public object get(object target) {
		if (Util.identical(((IFn) GDCombination.VarClass.getRawRoot()).invoke(target), gclass))
			return ((GDCombination)target).cards;
		else
			return this;
	}

	public IObj withMeta(IPersistentMap meta) {
		return (IObj) new GdCombinationCardsLookupThunk(meta, gclass);
	}

	public IPersistentMap meta() {
		return this.metadata;
	}
}


/// <summary>
/// Function bound to -&gt;GDCombination: takes the five field values in constructor order and
/// builds a record with no metadata or extension map; only arity 5 is reported as supported.
/// </summary>
public class PositionalFactory: AFunction, Magic.Function<nornerio.gd.combination.GDCombination, object, object, object, object, object> {

	public PositionalFactory() {
	}

	public GDCombination invokeTyped(object type, object cards, object asCards, object replace, object strength) {
		return new GDCombination(type, cards, asCards, replace, strength);
	}

	public override object invoke(object type, object cards, object asCards, object replace, object strength) {
		return invokeTyped(type, cards, asCards, replace, strength);
	}

	public override bool HasArity(int arity) {
		switch (arity) {
		case 5: {
			return true;
		}
		default: {
			return false;
		}}

	}
}


/// <summary>
/// Function bound to map-&gt;GDCombination: accepts any map-like value and hands it to
/// GDCombination.create, supporting only arity 1.
/// </summary>
public class GdCombinationMapFactory: AFunction, Magic.Function<nornerio.gd.combination.GDCombination, object> {

	internal static Var VarInto;

	internal static Var VarInstanceQ;
	static GdCombinationMapFactory() {
		VarInto = RT.var("clojure.core", "into");
		VarInstanceQ = RT.var("clojure.core", "instance?");
	}

	public GdCombinationMapFactory() {
	}

	/// <summary>
	/// A value that is not a MapEquivalence, such as a sequence of pairs, is first poured into an
	/// empty array map with into; keys other than the five fields end up in the extension map.
	/// </summary>
	public GDCombination invokeTyped(object m) {
		return GDCombination.create((IPersistentMap)((m is MapEquivalence) ? m : ((IFn) VarInto.getRawRoot()).invoke(PersistentArrayMap.EMPTY, m)));
	}

	public override object invoke(object m) {
		return invokeTyped(m);
	}

	public override bool HasArity(int arity) {
		switch (arity) {
		case 1: {
			return true;
		}
		default: {
			return false;
		}}

	}
}


namespace a.gd {
/// <summary>
/// Run once while the namespace loads: marks the two factory vars as declared, imports the record
/// class into the current namespace, then binds each var to its factory and sets its arglists and
/// doc metadata.
/// </summary>
public static class combination_expr_3 {
	public static void eval() {
		// This declared metadata is replaced by the later setMeta calls on the same vars.
		RT.var("nornerio.gd.combination", "->GDCombination").setMeta((IPersistentMap)((APersistentMap) RT.mapUniqueKeys(Keyword.intern(null, "declared"), Magic.Constants.True, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/combination.cljc")));
		RT.var("nornerio.gd.combination", "map->GDCombination").setMeta((IPersistentMap)((APersistentMap) RT.mapUniqueKeys(Keyword.intern(null, "declared"), Magic.Constants.True, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/combination.cljc")));
		Compiler.CurrentNamespace.importClass(typeof(GDCombination));
		Var positionalVar = RT.var("nornerio.gd.combination", "->GDCombination");
		positionalVar.bindRoot(new PositionalFactory());
		positionalVar.setMeta((IPersistentMap)((APersistentMap) RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create((IList)(new object[]{(APersistentVector) RT.vector(Symbol.intern(null, "type"), Symbol.intern(null, "cards"), Symbol.intern(null, "as-cards"), Symbol.intern(null, "replace"), Symbol.intern(null, "strength"))})), Keyword.intern(null, "doc"), "Positional factory function for class nornerio.gd.combination.GDCombination.", Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/combination.cljc")));
		Var mapVar = RT.var("nornerio.gd.combination", "map->GDCombination");
		// CombinationMapBuilder reads map->GDCombination at call time, so this binding must be in
		// place before the builder is invoked.
		mapVar.bindRoot(new GdCombinationMapFactory());
		mapVar.setMeta((IPersistentMap)((APersistentMap) RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create((IList)(new object[]{(APersistentVector) RT.vector(Symbol.intern(null, "m__23527__auto__"))})), Keyword.intern(null, "doc"), "Factory function for class nornerio.gd.combination.GDCombination, taking a map of keywords to field values.", Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/combination.cljc")));
	}
}
}


/// <summary>
/// Two-argument function that turns a spec and a card collection into a record by way of
/// map-&gt;GDCombination.
/// </summary>
public class CombinationMapBuilder: AFunction {

	public CombinationMapBuilder() {
	}

	public override object invoke(object spec, object cards) {
		object isSeq = ((IFn) VarSeqQ.getRawRoot()).invoke(spec);
		object specMap;
		// A seq spec, such as keyword arguments, becomes a hash map of alternating keys and
		// values; anything else is used as the map itself, and RT.get returns null for keys it
		// lacks.
		if (RT.booleanCast(isSeq))
			specMap = PersistentHashMap.create((ISeq) ((IFn) CombinationMapBuilder.VarSeq.getRawRoot()).invoke((ISeq) (spec)));
		else
			specMap = spec;
		// :combi-type in the spec is stored under :type in the record.
		object combiType = RT.get(specMap, CombinationMapBuilder.KeyCombiType);
		object cardSet = RT.get(specMap, CombinationMapBuilder.KeyCards);
		object asCards = RT.get(specMap, CombinationMapBuilder.KeyAsCards);
		object replace = RT.get(specMap, CombinationMapBuilder.KeyReplace);
		// Strength is computed by cards-strength from the type, the as-cards value and the second
		// argument, not from the spec's :cards value, which is stored unchanged. Example: spec
		// {:combi-type t :cards s :as-cards a} with argument c gives a record with cards s and
		// strength cards-strength(t, a, c).
		return ((IFn) CombinationMapBuilder.VarMapFactory.getRawRoot()).invoke((APersistentMap) (RT.mapUniqueKeys(CombinationMapBuilder.KeyType, combiType, CombinationMapBuilder.KeyCards, cardSet, CombinationMapBuilder.KeyAsCards, asCards, CombinationMapBuilder.KeyReplace, replace, CombinationMapBuilder.KeyStrength, ((IFn)(CombinationMapBuilder.VarCardsStrength.getRawRoot())).invoke(combiType, asCards, cards))));
	}

	public override bool HasArity(int arity) {
		switch (arity) {
		case 2: {
			return true;
		}
		default: {
			return false;
		}}

	}

	internal static Keyword KeyReplace;

	internal static Keyword KeyAsCards;

	internal static Keyword KeyType;

	internal static Keyword KeyStrength;

	internal static Keyword KeyCombiType;

	internal static Keyword KeyCards;

	internal static Var VarSeq;

	internal static Var VarMapFactory;

	internal static Var VarCardsStrength;

	internal static Var VarSeqQ;
	/// <summary>
	/// Runs once before the class is first used; the vars are only looked up here, and their roots
	/// are read on each call to invoke.
	/// </summary>
	static CombinationMapBuilder() {
		KeyReplace = Keyword.intern(null, "replace");
		KeyAsCards = Keyword.intern(null, "as-cards");
		KeyType = Keyword.intern(null, "type");
		KeyStrength = Keyword.intern(null, "strength");
		KeyCombiType = Keyword.intern(null, "combi-type");
		KeyCards = Keyword.intern(null, "cards");
		VarSeq = RT.var("clojure.core", "seq");
		VarMapFactory = RT.var("nornerio.gd.combination", "map->GDCombination");
		VarCardsStrength = RT.var("nornerio.gd.combination.strength", "cards-strength");
		VarSeqQ = RT.var("clojure.core", "seq?");
	}
}
