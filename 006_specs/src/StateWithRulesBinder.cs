/*
 * Seventh stage of the state chain: receives the constant false from HandStateBinder and stores it
 * in Round. It then binds a constant empty map into RulesStateFactory, which uses it as the last
 * constructor argument.
 */
using clojure.lang;
using Magic;

public class StateWithRulesBinder : clojure.lang.AFunction {
	internal static Var ReturnVar;
	internal static Var SpecReturnVar;
	internal static Var IsGeneratorVar;
	internal static Var BindVar;
	internal static Var GameStateCtorVar;

	internal object players;
	internal object Position;
	internal object OnTable;
	internal object Turn;
	internal object Passers;

	static StateWithRulesBinder() {
		ReturnVar = RT.var("clojure.test.check.generators", "return");
		SpecReturnVar = RT.var("clojure.spec.gen.alpha", "return");
		IsGeneratorVar = RT.var("clojure.test.check.generators", "generator?");
		BindVar = RT.var("clojure.test.check.generators", "bind");
		GameStateCtorVar = RT.var("norsavel.big-two.state", "->BTGameState");
	}

	public StateWithRulesBinder() {
	}

	public override object invoke(object rules) {
		var bind = (IFn)BindVar.getRawRoot();
		// Both constants come from return generators, so these last two stages add no randomness;
		// they only keep the same bind shape as the earlier stages.
		var ret = ((IFn)SpecReturnVar.getRawRoot()).invoke(PersistentArrayMap.EMPTY);
		var fn = new RulesStateFactory();
		fn.players = players;

		fn.Position = Position;
		fn.OnTable = OnTable;
		fn.Turn = Turn;
		fn.Passers = Passers;
		fn.Round = rules;

		return bind.invoke(ret, fn);
	}

	public override bool HasArity(int n) {
		if (n != 1) {
			return false;
		}

		return true;
	}
}
