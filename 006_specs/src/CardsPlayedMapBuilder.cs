/*
 * Final step of the move generator: puts the state, position and cards into one map and turns it
 * into a generator for bind.
 */
using clojure.lang;
using Magic;

public class CardsPlayedMapBuilder : clojure.lang.AFunction {
	internal static Keyword PosKey;
	internal static Keyword StateKey;
	internal static Keyword CardsKey;
	internal static Var ReturnVar;
	internal static Var IsGeneratorVar;

	internal object state;
	internal object pos;

	static CardsPlayedMapBuilder() {
		PosKey = Keyword.intern(null, "pos");
		StateKey = Keyword.intern(null, "state");
		CardsKey = Keyword.intern(null, "cards");
		ReturnVar = RT.var("clojure.test.check.generators", "return");
		IsGeneratorVar = RT.var("clojure.test.check.generators", "generator?");
	}

	public CardsPlayedMapBuilder() {
	}

	public override object invoke(object cards) {
		var attrs = RT.mapUniqueKeys(StateKey, state, PosKey, pos, CardsKey, cards);
		var x1 = ((IFn)IsGeneratorVar.getRawRoot()).invoke(attrs);
		// A plain map is not a generator, so return wraps it into a constant generator of exactly
		// that map, which is what bind needs back from this function.
		return (x1 is bool x2 ? x2 : x1 != null) ? attrs : ((IFn)ReturnVar.getRawRoot()).invoke(attrs);
	}

	public override bool HasArity(int n) {
		if (n != 1) {
			return false;
		}

		return true;
	}
}
