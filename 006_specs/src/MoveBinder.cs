/*
 * Generator for a move without cards. Given a state, or one drawn from state-cg when called with
 * no argument, it yields a {:state :pos} map whose position is the state's :next-pos.
 */
using clojure.lang;
using Magic;

public class MoveBinder : clojure.lang.AFunction {
	internal static Keyword NextPosKey;
	internal static Keyword PosKey;
	internal static Keyword StateKey;
	internal static Var ReturnVar;
	internal static Var SpecReturnVar;
	internal static Var GenerateVar;
	internal static Var IsGeneratorVar;
	internal static Var BindVar;
	internal static Var StateGenVar;

	static MoveBinder() {
		NextPosKey = Keyword.intern(null, "next-pos");
		PosKey = Keyword.intern(null, "pos");
		StateKey = Keyword.intern(null, "state");
		ReturnVar = RT.var("clojure.test.check.generators", "return");
		SpecReturnVar = RT.var("clojure.spec.gen.alpha", "return");
		GenerateVar = RT.var("clojure.spec.gen.alpha", "generate");
		IsGeneratorVar = RT.var("clojure.test.check.generators", "generator?");
		BindVar = RT.var("clojure.test.check.generators", "bind");
		StateGenVar = RT.var("norsavel.big-two.specs.generators", "state-cg");
	}

	public MoveBinder() {
	}

	public override object invoke() {
		// generate draws one state immediately, outside any generator, so the result generates
		// moves over that single fixed state only.
		return this.invoke(((IFn)GenerateVar.getRawRoot()).invoke(StateGenVar.getRawRoot()));
	}

	public override object invoke(object state) {
		var bind = (IFn)BindVar.getRawRoot();
		// return of :next-pos makes a constant generator; a state without that key gives nil as
		// the position.
		var ret = ((IFn)SpecReturnVar.getRawRoot()).invoke(NextPosKey.invoke(state));
		var fn = new MoveMapBuilder();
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
