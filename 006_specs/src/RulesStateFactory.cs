/*
 * Last stage of the state chain: calls ->BTGameState with the six stored values and the empty map
 * it receives, then wraps the state in return so bind gets a generator.
 */
using clojure.lang;
using Magic;

public class RulesStateFactory : clojure.lang.AFunction {
	internal static Var ReturnVar;
	internal static Var IsGeneratorVar;
	internal static Var GameStateCtorVar;

	internal object players;

	internal object Position;
	internal object OnTable;
	internal object Turn;
	internal object Passers;
	internal object Round;

	static RulesStateFactory() {
		ReturnVar = RT.var("clojure.test.check.generators", "return");
		IsGeneratorVar = RT.var("clojure.test.check.generators", "generator?");
		GameStateCtorVar = RT.var("norsavel.big-two.state", "->BTGameState");
	}

	public RulesStateFactory() {
	}

	public override object invoke(object rules) {
		// Argument order traced through the chain: players, on-table, on-turn, next position, move
		// count, false, empty map.
		var state = ((IFn)GameStateCtorVar.getRawRoot()).invoke(players, Position, OnTable, Turn, Passers, Round, rules);
		var x1 = ((IFn)IsGeneratorVar.getRawRoot()).invoke(state);
		return (x1 is bool x2 ? x2 : x1 != null) ? state : ((IFn)ReturnVar.getRawRoot()).invoke(state);
	}

	public override bool HasArity(int n) {
		if (n != 1) {
			return false;
		}

		return true;
	}
}
