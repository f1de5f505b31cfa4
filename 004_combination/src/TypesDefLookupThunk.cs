/*
 * Speeds up the :types-def keyword lookup for one combination class by reading the field directly
 * when the target's class is identical to the stored class.
 */
using clojure.lang;
using norsavel.big_two.combination;
using Magic;

public sealed class TypesDefLookupThunk : IObj, ILookupThunk
{
	private readonly object gclass;

	private readonly IPersistentMap metaMap;

	public TypesDefLookupThunk(object gclass)
	{
		this.gclass = gclass;
	}

	public TypesDefLookupThunk(IPersistentMap meta, object gclass)
		: this(gclass)
	{
		this.metaMap = meta;
	}

	/// <summary>
	/// A target of any other class gets the thunk itself back, which signals a miss so the call
	/// site falls back to a normal lookup.
	/// </summary>
	public object get(object target)
	{
		return ((!Util.identical(((IFn)BTCombination.ClassFn.getRawRoot()).invoke(target), this.gclass)) ? this : ((BTCombination)target).TypesDef);
	}

	public IObj withMeta(IPersistentMap meta)
	{
		return new TypesDefLookupThunk(meta, this.gclass);
	}

	public IPersistentMap meta()
	{
		return this.metaMap;
	}
}
