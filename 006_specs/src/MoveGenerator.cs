/*
 * Generator for a full move, bound to move-cg. With no argument it first draws one state from
 * state-cg. It then fixes the mover as that state's :next-pos and binds through CardsPlayedBinder
 * and CardsPlayedMapBuilder to yield a {:state :pos :cards} map.
 */
using clojure.lang;
using Magic;

public class MoveGenerator : clojure.lang.AFunction {
	internal static Keyword NextPosKey;
	internal static Keyword PosKey;
	internal static Keyword StateKey;
	internal static Keyword CardsKey;
	internal static Var ReturnVar;
	internal static Var SpecReturnVar;
	internal static Var GenerateVar;
	internal static Var IsGeneratorVar;
	internal static Var BindVar;
	internal static Var CardsPlayedGenVar;
	internal static Var StateGenVar;

	static MoveGenerator() {
		NextPosKey = Keyword.intern(null, "next-pos");
		PosKey = Keyword.intern(null, "pos");
		StateKey = Keyword.intern(null, "state");
		CardsKey = Keyword.intern(null, "cards");
		ReturnVar = RT.var("clojure.test.check.generators", "return");
		SpecReturnVar = RT.var("clojure.spec.gen.alpha", "return");
		GenerateVar = RT.var("clojure.spec.gen.alpha", "generate");
		IsGeneratorVar = RT.var("clojure.test.check.generators", "generator?");
		BindVar = RT.var("clojure.test.check.generators", "bind");
		CardsPlayedGenVar = RT.var("norsavel.big-two.specs.generators", "cards-played-cg");
		StateGenVar = RT.var("norsavel.big-two.specs.generators", "state-cg");
	}

	public MoveGenerator() {
	}

	public override object invoke() {
		// The state is sampled once when this is called, so every move from the returned generator
		// shares that state.
		return this.invoke(((IFn)GenerateVar.getRawRoot()).invoke(StateGenVar.getRawRoot()));
	}

	public override object invoke(object state) {
		var bind = (IFn)BindVar.getRawRoot();
		// The position is a constant taken from the state rather than a random draw, so cards are
		// always sought for the :next-pos player.
		var ret = ((IFn)SpecReturnVar.getRawRoot()).invoke(NextPosKey.invoke(state));
		var fn = new CardsPlayedBinder();
		fn.state = state;

		return bind.invoke(ret, fn);
	}

	public override bool HasArity(int n) {
		if (n != 0 && n != 1) {
			return false;
		}

		return true;
	}
}
