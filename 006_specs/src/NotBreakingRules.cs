/*
 * Predicate for filter in CardsPlayedGenerator: keeps a move map only when -break-rules?, called
 * with the stored state, gives a falsy result.
 */
using clojure.lang;
using Magic;

public class NotBreakingRules : clojure.lang.AFunction, Function<bool, object> {
	internal static Var NotVar;
	internal static Var BreakRulesVar;

	internal object state;

	static NotBreakingRules() {
		NotVar = RT.var("clojure.core", "not");
		BreakRulesVar = RT.var("norsavel.big-two.state", "-break-rules?");
	}

	public NotBreakingRules() {
	}

	public bool invokeTyped(object ranked) {
		var x1 = ((IFn)BreakRulesVar.getRawRoot()).invoke(state, ranked);
		// Clojure truthiness: only false and nil count as false, so a nil from -break-rules? keeps
		// the move.
		return !(x1 is bool x2 ? x2 : x1 != null);
	}

	public override object invoke(object ranked) {
		return invokeTyped(ranked) ? Constants.True : Constants.False;
	}

	public override bool HasArity(int n) {
		if (n != 1) {
			return false;
		}

		return true;
	}
}
