using clojure.lang;

namespace norsavel.big_two.combination
{
	public partial class BTCombination
	{
		internal static Var NumMap2BestFn = RT.var("norsavel.big-two.combination.rank", "num-map-2-best");
		internal static Var SuitMapDchsFn = RT.var("norsavel.big-two.combination.rank", "suit-map-dchs");
		internal static Keyword SuitKey = Keyword.intern(null, "suit");
		internal static Keyword StrengthKey = Keyword.intern(null, "strength");

		/// <summary>
		/// The strongest type of the type table that the cards make, or nil (no such type, or an
		/// unknown card among them).
		/// </summary>
		public object _type()
		{
			if (RT.booleanCast(((IFn)SomeFn.getRawRoot()).invoke(IsUnknownCardFn.getRawRoot(), this.cards)))
			{
				return null;
			}
			for (ISeq s = RT.seq(((IFn)CntTypeFn.getRawRoot()).invoke(((IFn)TypeTableFn.getRawRoot()).invoke(this), RT.count(this.cards))); s != null; s = s.next())
			{
				object name = ((IFn)NameKey).invoke(s.first());
				if (RT.booleanCast(((IFn)OfTypeFn.getRawRoot()).invoke(name, this.cards)))
				{
					return name;
				}
			}
			return null;
		}

		/// <summary>
		/// The strength of type in the type table, nil for a type not in it.
		/// </summary>
		public object _strength(object type)
		{
			for (ISeq s = RT.seq(((IFn)TypeTableFn.getRawRoot()).invoke(this)); s != null; s = s.next())
			{
				if (Util.equiv(type, ((IFn)NameKey).invoke(s.first())))
				{
					return ((IFn)StrengthKey).invoke(s.first());
				}
			}
			return null;
		}

		/// <summary>
		/// The num-rank of the cards as type, then the place of the best suit among the cards of
		/// the deciding num. Ranks of one type compare with compare.
		/// </summary>
		public object _rank(object type)
		{
			IPersistentVector rank = (IPersistentVector)((IFn)NumRankFn.getRawRoot()).invoke(type, ((IFn)CardsOnMapFn.getRawRoot()).invoke(this.cards));
			long suit = -1;
			for (ISeq s = RT.seq(this.cards); s != null; s = s.next())
			{
				if (Util.equiv(RT.get(NumMap2BestFn.getRawRoot(), ((IFn)NumKey).invoke(s.first())), rank.nth(0)))
				{
					suit = System.Math.Max(suit, RT.longCast(RT.get(SuitMapDchsFn.getRawRoot(), ((IFn)SuitKey).invoke(s.first()))));
				}
			}
			return rank.cons(suit);
		}

		public object datafy()
		{
			return ((IFn)WithMetaFn.getRawRoot()).invoke(((IFn)IntoFn.getRawRoot()).invoke(RT.mapUniqueKeys(TypesDefKey, this.TypesDef, CardsKey, this.cards), this.__extmap), RT.mapUniqueKeys(CtorKey, Symbol.intern(null, "map->BTCombination")));
		}
	}
}
