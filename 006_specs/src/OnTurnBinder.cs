/*
 * Fourth stage of the state chain. It receives the drawn next position and draws the on-turn value
 * from on-turn-cg, given the on-table value and that position. It then binds MoveCountBinder with
 * the players and both values.
 */
using clojure.lang;
using Magic;

public class OnTurnBinder : clojure.lang.AFunction {
	internal static Var OnTurnGenVar;
	internal static Var ReturnVar;
	internal static Var SpecReturnVar;
	internal static Var IsGeneratorVar;
	internal static Var MoveCntGenVar;
	internal static Var BindVar;
	internal static Var GameStateCtorVar;

	internal object Position;
	internal object players;

	static OnTurnBinder() {
		OnTurnGenVar = RT.var("norsavel.big-two.specs.generators", "on-turn-cg");
		ReturnVar = RT.var("clojure.test.check.generators", "return");
		SpecReturnVar = RT.var("clojure.spec.gen.alpha", "return");
		IsGeneratorVar = RT.var("clojure.test.check.generators", "generator?");
		MoveCntGenVar = RT.var("norsavel.big-two.specs.generators", "move-cnt-cg");
		BindVar = RT.var("clojure.test.check.generators", "bind");
		GameStateCtorVar = RT.var("norsavel.big-two.state", "->BTGameState");
	}

	public OnTurnBinder() {
	}

	public override object invoke(object onTurn) {
		var bind = (IFn)BindVar.getRawRoot();
		var ret = ((IFn)OnTurnGenVar.getRawRoot()).invoke(Position, onTurn);
		var fn = new MoveCountBinder();
		fn.players = players;

		fn.Position = Position;
		// The next position goes into OnTable here; MoveCountBinder later moves it to Turn and
		// puts the on-turn draw in OnTable.
		fn.OnTable = onTurn;

		return bind.invoke(ret, fn);
	}

	public override bool HasArity(int n) {
		if (n != 1) {
			return false;
		}

		return true;
	}
}
