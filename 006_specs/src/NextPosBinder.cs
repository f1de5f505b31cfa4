/*
 * Third stage of the state chain: the value it receives was drawn from on-table-cg. It draws the
 * next position from next-pos-cg for the players and binds OnTurnBinder with both.
 */
using clojure.lang;
using Magic;

public class NextPosBinder : clojure.lang.AFunction {
	internal static Var OnTurnGenVar;
	internal static Var ReturnVar;
	internal static Var SpecReturnVar;
	internal static Var IsGeneratorVar;
	internal static Var MoveCntGenVar;
	internal static Var BindVar;
	internal static Var NextPosGenVar;
	internal static Var GameStateCtorVar;

	/// <summary>
	/// Players drawn two stages earlier, set by OnTableBinder.
	/// </summary>
	internal object players;

	static NextPosBinder() {
		OnTurnGenVar = RT.var("norsavel.big-two.specs.generators", "on-turn-cg");
		ReturnVar = RT.var("clojure.test.check.generators", "return");
		SpecReturnVar = RT.var("clojure.spec.gen.alpha", "return");
		IsGeneratorVar = RT.var("clojure.test.check.generators", "generator?");
		MoveCntGenVar = RT.var("norsavel.big-two.specs.generators", "move-cnt-cg");
		BindVar = RT.var("clojure.test.check.generators", "bind");
		NextPosGenVar = RT.var("norsavel.big-two.specs.generators", "next-pos-cg");
		GameStateCtorVar = RT.var("norsavel.big-two.state", "->BTGameState");
	}

	public NextPosBinder() {
	}

	public override object invoke(object attrs) {
		var bind = (IFn)BindVar.getRawRoot();
		var ret = ((IFn)NextPosGenVar.getRawRoot()).invoke(players);
		var fn = new OnTurnBinder();
		// The on-table value is kept in Position; OnTurnBinder passes it to on-turn-cg together
		// with the drawn position.
		fn.Position = attrs;
		fn.players = players;

		return bind.invoke(ret, fn);
	}

	public override bool HasArity(int n) {
		if (n != 1) {
			return false;
		}

		return true;
	}
}
