/*
 * Final step of MoveBinder: pairs the fixed state with the position that bind supplies in a
 * {:state :pos} map and returns it as a generator.
 */
using clojure.lang;
using Magic;

public class MoveMapBuilder : clojure.lang.AFunction {
	internal static Keyword PosKey;
	internal static Keyword StateKey;
	internal static Var ReturnVar;
	internal static Var IsGeneratorVar;

	internal object state;

	static MoveMapBuilder() {
		PosKey = Keyword.intern(null, "pos");
		StateKey = Keyword.intern(null, "state");
		ReturnVar = RT.var("clojure.test.check.generators", "return");
		IsGeneratorVar = RT.var("clojure.test.check.generators", "generator?");
	}

	public MoveMapBuilder() {
	}

	public override object invoke(object pos) {
		var attrs = RT.mapUniqueKeys(StateKey, state, PosKey, pos);
		var x1 = ((IFn)IsGeneratorVar.getRawRoot()).invoke(attrs);
		// A map is not a generator, so it is wrapped with return; bind needs a generator back from
		// this function, not a plain value.
		return (x1 is bool x2 ? x2 : x1 != null) ? attrs : ((IFn)ReturnVar.getRawRoot()).invoke(attrs);
	}

	public override bool HasArity(int n) {
		if (n != 1) {
			return false;
		}

		return true;
	}
}
