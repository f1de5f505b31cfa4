/*
 * Second step of the move generator. Given a position drawn for a fixed state, it asks
 * cards-played-cg for a cards generator. It then binds that generator to a CardsPlayedMapBuilder
 * carrying the same state and position, so the final value is a {:state :pos :cards} map.
 */
using clojure.lang;
using Magic;

public class CardsPlayedBinder : clojure.lang.AFunction {
	internal static Keyword PosKey;
	internal static Keyword StateKey;
	internal static Keyword CardsKey;
	internal static Var ReturnVar;
	internal static Var IsGeneratorVar;
	internal static Var BindVar;
	internal static Var CardsPlayedGenVar;

	/// <summary>
	/// Set by MoveGenerator before this object is passed to bind, so it is in place when bind calls
	/// invoke.
	/// </summary>
	internal object state;

	static CardsPlayedBinder() {
		PosKey = Keyword.intern(null, "pos");
		StateKey = Keyword.intern(null, "state");
		CardsKey = Keyword.intern(null, "cards");
		ReturnVar = RT.var("clojure.test.check.generators", "return");
		IsGeneratorVar = RT.var("clojure.test.check.generators", "generator?");
		BindVar = RT.var("clojure.test.check.generators", "bind");
		CardsPlayedGenVar = RT.var("norsavel.big-two.specs.generators", "cards-played-cg");
	}

	public CardsPlayedBinder() {
	}

	public override object invoke(object pos) {
		var bind = (IFn)BindVar.getRawRoot();
		var ret = ((IFn)CardsPlayedGenVar.getRawRoot()).invoke(state, pos);
		var fn = new CardsPlayedMapBuilder();
		fn.state = state;
		fn.pos = pos;

		return bind.invoke(ret, fn);
	}

	public override bool HasArity(int n) {
		if (n != 1) {
			return false;
		}

		return true;
	}
}
