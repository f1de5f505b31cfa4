/*
 * Handles the :deal act of the advance multimethod. It destructures state and act, each of which
 * may arrive as a key/value seq, runs verify-act, and checks that the act's :flop-card equals the
 * first player's. It then picks the next expected acts: tribute acts when the rules carry
 * progress, otherwise a play turn for the starting position. The new state keeps everything else
 * and overwrites :on-turn and :next-acts.
 */
using clojure.lang;

public class DealAct
    : AFunction
{

    internal static Keyword OnTurnKey;
    internal static Keyword RulesKey;
    internal static Keyword FlopCardKey;
    internal static Keyword InvalidDealKey;
    internal static Keyword ReasonKey;
    internal static Keyword NextActsKey;
    internal static Keyword PlayersKey;
    internal static Keyword PlayKey;
    internal static Keyword ProgressKey;
    internal static Keyword StartPosKey;
    internal static Var VerifyActVar;
    internal static Var NextTributeActsVar;
    internal static Var SeqVar;
    internal static Var EqualsVar;
    internal static Var NthVar;
    internal static Var SeqPredicateVar;
    internal static Var AssertExVar;
    internal static Var MergeVar;

    static DealAct()
    {
        OnTurnKey = Keyword.intern((string)null, "on-turn");
        RulesKey = Keyword.intern((string)null, "rules");
        FlopCardKey = Keyword.intern((string)null, "flop-card");
        InvalidDealKey = Keyword.intern((string)null, "invalid-deal");
        ReasonKey = Keyword.intern((string)null, "reason");
        NextActsKey = Keyword.intern((string)null, "next-acts");
        PlayersKey = Keyword.intern((string)null, "players");
        PlayKey = Keyword.intern((string)null, "play");
        ProgressKey = Keyword.intern((string)null, "progress");
        StartPosKey = Keyword.intern((string)null, "start-pos");
        VerifyActVar = RT.var("nornerio.gd", "verify-act");
        NextTributeActsVar = RT.var("nornerio.gd", "next-tribute-acts");
        SeqVar = RT.var("clojure.core", "seq");
        EqualsVar = RT.var("clojure.core", "=");
        NthVar = RT.var("clojure.core", "nth");
        SeqPredicateVar = RT.var("clojure.core", "seq?");
        AssertExVar = RT.var("nornerio.gd", "assert-ex");
        MergeVar = RT.var("clojure.core", "merge");
    }

    public DealAct()
    {
    }

    public override object invoke(object stateArg, object actArg)
    {
        var stateInput = stateArg;
        var isStateSeq = ((IFn)(SeqPredicateVar.getRawRoot())).invoke(stateInput);
        // This is the same seq-to-map normalisation used for the act below, so a seq of
        // alternating keys and values works for either argument.
        var stateMap = (isStateSeq is bool ? (bool)isStateSeq : isStateSeq != null)
            ? PersistentHashMap.create((ISeq)((IFn)(SeqVar.getRawRoot())).invoke((ISeq)stateInput))
            : stateInput;
        var state = stateMap;
        // players and rules come from the normalised map. players is indexed with nth, so element
        // 0 is the player whose :flop-card is checked.
        var players = RT.get(stateMap, PlayersKey);
        var rules = RT.get(stateMap, RulesKey);
        var actInput = actArg;
        var isActSeq = ((IFn)(SeqPredicateVar.getRawRoot())).invoke(actInput);
        var actMap = (isActSeq is bool ? (bool)isActSeq : isActSeq != null)
            ? PersistentHashMap.create((ISeq)((IFn)(SeqVar.getRawRoot())).invoke((ISeq)actInput))
            : actInput;
        var act = actMap;
        // This value is compared with (:flop-card (nth players 0)). For example, an act :flop-card
        // 7 against a first player holding :flop-card 7 reaches assert-ex as true, along with a
        // data map naming :invalid-deal.
        var flopCard = RT.get(actMap, FlopCardKey);
        ((IFn)(VerifyActVar.getRawRoot())).invoke(state, act);
        ((IFn)(AssertExVar.getRawRoot()))
            .invoke(
                ((IFn)(EqualsVar.getRawRoot()))
                    .invoke(
                        flopCard,
                        ((IFn)(FlopCardKey))
                            .invoke(
                                ((IFn)(NthVar.getRawRoot())).invoke(players, 0L))),
                (APersistentMap)RT.mapUniqueKeys(ReasonKey, InvalidDealKey, FlopCardKey, flopCard));
        // seq of an empty or missing :progress is nil, so only a non-empty progress routes to
        // next-tribute-acts. Otherwise :start-pos is read from rules with a default of 0, so rules
        // without it give {0 [:play]}.
        var nextActs = ((ISeq)((IFn)(SeqVar.getRawRoot()))
                     .invoke(((IFn)(ProgressKey)).invoke(((IFn)(RulesKey)).invoke(state)))) != null
            ? ((IFn)(NextTributeActsVar.getRawRoot())).invoke(state)
            : (APersistentMap)RT.mapUniqueKeys(((IFn)(StartPosKey)).invoke(rules, 0L),
                (APersistentVector)RT.vector(PlayKey));
        return ((IFn)(MergeVar.getRawRoot()))
            .invoke(
                state,
                (APersistentMap)
                RT.mapUniqueKeys(
                    OnTurnKey,
                    (APersistentVector)RT.vector(act),
                    NextActsKey, nextActs));
    }

    public override bool HasArity(int i)
    {
        if (i != 2)
        {
            return false;
        }
        return true;
    }
}

namespace a {

    public static class gd_expr_52
    {
        /// <summary>
        /// Registers DealAct under :deal, replacing any earlier method for that dispatch value.
        /// </summary>
        public static void eval()
        {
            ((MultiFn)(RT.var("nornerio.gd", "advance").getRawRoot()))
                .addMethod(Keyword.intern((string)null, "deal"), new DealAct());
        }
    }
}
