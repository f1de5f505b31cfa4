/*
 * Builds a generator for the cards one player plays. It lists the plays the player's hand allows
 * against what is on the table and drops those the state's rules reject. It then returns a
 * constant generator of one remaining play's cards, or of an empty vector.
 */
using clojure.lang;
using Magic;

public class CardsPlayedGenerator : clojure.lang.AFunction {
	internal static Keyword CardsKey;
	internal static Var NotVar;
	internal static Var SpecReturnVar;
	internal static Var SeqVar;
	internal static Var HandOfVar;
	internal static Var FilterVar;
	internal static Var PossiblePlaysVar;
	internal static Var BreakRulesVar;
	internal static Var RandNthVar;
	internal static Var OnTableVar;
	internal static Var VecVar;

	static CardsPlayedGenerator() {
		CardsKey = Keyword.intern(null, "cards");
		NotVar = RT.var("clojure.core", "not");
		SpecReturnVar = RT.var("clojure.spec.gen.alpha", "return");
		SeqVar = RT.var("clojure.core", "seq");
		HandOfVar = RT.var("norsavel.big-two.state", "-hand-of");
		FilterVar = RT.var("clojure.core", "filter");
		PossiblePlaysVar = RT.var("norsavel.big-two.combination", "possible-plays");
		BreakRulesVar = RT.var("norsavel.big-two.state", "-break-rules?");
		RandNthVar = RT.var("clojure.core", "rand-nth");
		OnTableVar = RT.var("norsavel.big-two.state", "-on-table");
		VecVar = RT.var("clojure.core", "vec");
	}

	public CardsPlayedGenerator() {
	}

	/// <summary>
	/// The cards of one of pos's possible plays that breaks no rule, chosen at random; no cards
	/// (a pass) when there is none.
	/// </summary>
	public override object invoke(object state, object pos) {
		IPersistentVector moves = PersistentVector.EMPTY;
		object plays = ((IFn)PossiblePlaysVar.getRawRoot()).invoke(((IFn)HandOfVar.getRawRoot()).invoke(state, pos), ((IFn)OnTableVar.getRawRoot()).invoke(state));
		for (ISeq s = RT.seq(plays); s != null; s = s.next()) {
			// Each play becomes a {:pos :cards} move map, appended in order, so -break-rules? sees
			// that shape; any other keys of a play are dropped.
			moves = moves.cons(RT.mapUniqueKeys(Keyword.intern(null, "pos"), pos, CardsKey, CardsKey.invoke(s.first())));
		}
		object legal = ((IFn)VecVar.getRawRoot()).invoke(((IFn)FilterVar.getRawRoot()).invoke(new NotBreakingRules { state = state }, moves));
		// rand-nth runs here, outside any generator, so the pick is fixed when this method runs
		// and the returned generator yields only that choice. With three legal moves, one is
		// picked per call, and every sample from the result gives that same cards value. When no
		// move survives, seq returns nil and the generator yields an empty vector.
		return ((IFn)SpecReturnVar.getRawRoot()).invoke(((IFn)SeqVar.getRawRoot()).invoke(legal) == null ? PersistentVector.EMPTY : CardsKey.invoke(((IFn)RandNthVar.getRawRoot()).invoke(legal)));
	}

	public override bool HasArity(int n) {
		if (n != 2) {
			return false;
		}

		return true;
	}
}
