/*
 * First stage of the state-generator chain; state-cg binds combis-cg to this function, which
 * starts a nested series of binds. Each stage draws one value and copies it, with the values drawn
 * before, into the next stage's fields. It then binds the next generator. The draws come in this
 * order: players, on-table, next position, on-turn, move count, then two constants.
 * RulesStateFactory finally builds the game state.
 */
using clojure.lang;
using Magic;

public class CombisBinder : clojure.lang.AFunction {
	internal static Var OnTableGenVar;
	internal static Var OnTurnGenVar;
	internal static Var ReturnVar;
	internal static Var ButlastVar;
	internal static Var SpecReturnVar;
	internal static Var IsGeneratorVar;
	internal static Var MoveCntGenVar;
	internal static Var BindVar;
	internal static Var CountVar;
	internal static Var PlayersGenVar;
	internal static Var NextPosGenVar;
	internal static Var LastVar;
	internal static Var GameStateCtorVar;

	static CombisBinder() {
		OnTableGenVar = RT.var("norsavel.big-two.specs.generators", "on-table-cg");
		OnTurnGenVar = RT.var("norsavel.big-two.specs.generators", "on-turn-cg");
		ReturnVar = RT.var("clojure.test.check.generators", "return");
		ButlastVar = RT.var("clojure.core", "butlast");
		SpecReturnVar = RT.var("clojure.spec.gen.alpha", "return");
		IsGeneratorVar = RT.var("clojure.test.check.generators", "generator?");
		MoveCntGenVar = RT.var("norsavel.big-two.specs.generators", "move-cnt-cg");
		BindVar = RT.var("clojure.test.check.generators", "bind");
		CountVar = RT.var("clojure.core", "count");
		PlayersGenVar = RT.var("norsavel.big-two.specs.generators", "players-cg");
		NextPosGenVar = RT.var("norsavel.big-two.specs.generators", "next-pos-cg");
		LastVar = RT.var("clojure.core", "last");
		GameStateCtorVar = RT.var("norsavel.big-two.state", "->BTGameState");
	}

	public CombisBinder() {
	}

	public override object invoke(object combis) {
		var bind = (IFn)BindVar.getRawRoot();
		// All but the last combination go to players-cg; OnTableBinder keeps the whole sequence so
		// it can pass the last one to on-table-cg.
		var ret = ((IFn)PlayersGenVar.getRawRoot()).invoke(((IFn)ButlastVar.getRawRoot()).invoke(combis));
		var fn = new OnTableBinder();
		fn.combis = combis;

		return bind.invoke(ret, fn);
	}

	public override bool HasArity(int n) {
		if (n != 1) {
			return false;
		}

		return true;
	}
}
