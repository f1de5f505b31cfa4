/*
 * Fifth stage of the state chain: the value it receives was drawn from on-turn-cg, and it binds
 * move-cnt-cg into HandStateBinder with that value and the earlier ones.
 */
using clojure.lang;
using Magic;

public class MoveCountBinder : clojure.lang.AFunction {
	internal static Var ReturnVar;
	internal static Var SpecReturnVar;
	internal static Var IsGeneratorVar;
	internal static Var MoveCntGenVar;
	internal static Var BindVar;
	internal static Var GameStateCtorVar;

	internal object players;
	internal object Position;
	internal object OnTable;

	static MoveCountBinder() {
		ReturnVar = RT.var("clojure.test.check.generators", "return");
		SpecReturnVar = RT.var("clojure.spec.gen.alpha", "return");
		IsGeneratorVar = RT.var("clojure.test.check.generators", "generator?");
		MoveCntGenVar = RT.var("norsavel.big-two.specs.generators", "move-cnt-cg");
		BindVar = RT.var("clojure.test.check.generators", "bind");
		GameStateCtorVar = RT.var("norsavel.big-two.state", "->BTGameState");
	}

	public MoveCountBinder() {
	}

	public override object invoke(object moveCnt) {
		var bind = (IFn)BindVar.getRawRoot();
		// move-cnt-cg's root is already a generator (choose over 1 to 50), so it goes to bind as
		// is rather than being invoked.
		var ret = MoveCntGenVar.getRawRoot();
		var fn = new HandStateBinder();
		fn.players = players;

		fn.Position = Position;
		// Fields shift here: the on-turn draw goes into OnTable, and the next position held in
		// OnTable moves into Turn.
		fn.OnTable = moveCnt;
		fn.Turn = OnTable;

		return bind.invoke(ret, fn);
	}

	public override bool HasArity(int n) {
		if (n != 1) {
			return false;
		}

		return true;
	}
}
