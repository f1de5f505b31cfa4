/*
 * Second stage of the state chain. It receives the drawn players and draws the on-table value from
 * on-table-cg using the last combination and the player count. It then binds NextPosBinder with
 * the players.
 */
using clojure.lang;
using Magic;

public class OnTableBinder : clojure.lang.AFunction {
	internal static Var OnTableGenVar;
	internal static Var OnTurnGenVar;
	internal static Var ReturnVar;
	internal static Var SpecReturnVar;
	internal static Var IsGeneratorVar;
	internal static Var MoveCntGenVar;
	internal static Var BindVar;
	internal static Var CountVar;
	internal static Var NextPosGenVar;
	internal static Var LastVar;
	internal static Var GameStateCtorVar;

	/// <summary>
	/// Full combination sequence from CombisBinder; only its last element is used here.
	/// </summary>
	internal object combis;

	static OnTableBinder() {
		OnTableGenVar = RT.var("norsavel.big-two.specs.generators", "on-table-cg");
		OnTurnGenVar = RT.var("norsavel.big-two.specs.generators", "on-turn-cg");
		ReturnVar = RT.var("clojure.test.check.generators", "return");
		SpecReturnVar = RT.var("clojure.spec.gen.alpha", "return");
		IsGeneratorVar = RT.var("clojure.test.check.generators", "generator?");
		MoveCntGenVar = RT.var("norsavel.big-two.specs.generators", "move-cnt-cg");
		BindVar = RT.var("clojure.test.check.generators", "bind");
		CountVar = RT.var("clojure.core", "count");
		NextPosGenVar = RT.var("norsavel.big-two.specs.generators", "next-pos-cg");
		LastVar = RT.var("clojure.core", "last");
		GameStateCtorVar = RT.var("norsavel.big-two.state", "->BTGameState");
	}

	public OnTableBinder() {
	}

	public override object invoke(object players) {
		var bind = (IFn)BindVar.getRawRoot();
		// The player count is the second argument: with four players drawn, on-table-cg gets the
		// last combination and 4. An empty combis makes last return nil.
		var ret = ((IFn)OnTableGenVar.getRawRoot()).invoke(((IFn)LastVar.getRawRoot()).invoke(combis), RT.count(players));
		var fn = new NextPosBinder();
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
