/*
 * Sixth stage of the state chain: receives the drawn move count, passes it on with the earlier
 * values, and binds a constant false into StateWithRulesBinder.
 */
using clojure.lang;
using Magic;

public class HandStateBinder : clojure.lang.AFunction {
	internal static Var ReturnVar;
	internal static Var SpecReturnVar;
	internal static Var IsGeneratorVar;
	internal static Var BindVar;
	internal static Var GameStateCtorVar;

	/// <summary>
	/// Earlier draws: players; Position holds the on-table value, OnTable the on-turn value, Turn
	/// the next position.
	/// </summary>
	internal object players;
	internal object Position;
	internal object OnTable;
	internal object Turn;

	static HandStateBinder() {
		ReturnVar = RT.var("clojure.test.check.generators", "return");
		SpecReturnVar = RT.var("clojure.spec.gen.alpha", "return");
		IsGeneratorVar = RT.var("clojure.test.check.generators", "generator?");
		BindVar = RT.var("clojure.test.check.generators", "bind");
		GameStateCtorVar = RT.var("norsavel.big-two.state", "->BTGameState");
	}

	public HandStateBinder() {
	}

	public override object invoke(object is3Clubs) {
		var bind = (IFn)BindVar.getRawRoot();
		var ret = ((IFn)SpecReturnVar.getRawRoot()).invoke(Constants.False);
		var fn = new StateWithRulesBinder();
		fn.players = players;

		fn.Position = Position;
		fn.OnTable = OnTable;
		fn.Turn = Turn;
		// The value received here comes from move-cnt-cg and becomes the fifth constructor
		// argument; the false from return becomes the sixth.
		fn.Passers = is3Clubs;

		return bind.invoke(ret, fn);
	}

	public override bool HasArity(int n) {
		if (n != 1) {
			return false;
		}

		return true;
	}
}
