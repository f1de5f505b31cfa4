/*
 * Handles the :declare-level act of the advance multimethod. It normalises the act into a map,
 * runs verify-act, and checks the act's :level-card-num against the one in the state's rules. It
 * then returns the state with the act recorded and the admin position expected to deal next.
 * gd_expr_51.eval installs it and must run before advance can dispatch :declare-level.
 */
using clojure.lang;

public class DeclareLevelAct
    : AFunction
{

    internal static Keyword DealKey;
    internal static Keyword OnTurnKey;
    internal static Keyword AdminPosKey;
    internal static Keyword RulesKey;
    internal static Keyword ReasonKey;
    internal static Keyword NextActsKey;
    internal static Keyword InvalidLevelKey;
    internal static Keyword LevelCardNumKey;
    internal static Var VerifyActVar;
    internal static Var SeqVar;
    internal static Var EqualsVar;
    internal static Var SeqPredicateVar;
    internal static Var AssertExVar;
    internal static Var MergeVar;

    static DeclareLevelAct()
    {
        DealKey = Keyword.intern((string)null, "deal");
        OnTurnKey = Keyword.intern((string)null, "on-turn");
        AdminPosKey = Keyword.intern((string)null, "admin-pos");
        RulesKey = Keyword.intern((string)null, "rules");
        ReasonKey = Keyword.intern((string)null, "reason");
        NextActsKey = Keyword.intern((string)null, "next-acts");
        InvalidLevelKey = Keyword.intern((string)null, "invalid-level");
        LevelCardNumKey = Keyword.intern((string)null, "level-card-num");
        VerifyActVar = RT.var("nornerio.gd", "verify-act");
        SeqVar = RT.var("clojure.core", "seq");
        EqualsVar = RT.var("clojure.core", "=");
        SeqPredicateVar = RT.var("clojure.core", "seq?");
        AssertExVar = RT.var("nornerio.gd", "assert-ex");
        MergeVar = RT.var("clojure.core", "merge");
    }

    public DeclareLevelAct()
    {
    }

    public override object invoke(object state, object actArg)
    {
        var actInput = actArg;
        var isActSeq = ((IFn)(SeqPredicateVar.getRawRoot())).invoke(actInput);
        // An act given as a seq of alternating keys and values, such as (:level-card-num 2), is
        // turned into a hash map. Any other value is used as it is.
        var actMap = (isActSeq is bool ? (bool)isActSeq : isActSeq != null)
            ? PersistentHashMap.create((ISeq)((IFn)(SeqVar.getRawRoot())).invoke((ISeq)actInput))
            : actInput;
        var act = actMap;
        // Read from the normalised map; it is nil when the act has no :level-card-num, and then it
        // only matches rules that also lack one.
        var levelCardNum = RT.get(actMap, LevelCardNumKey);
        ((IFn)(VerifyActVar.getRawRoot())).invoke(state, act);
        ((IFn)(AssertExVar.getRawRoot()))
            .invoke(
                ((IFn)(EqualsVar.getRawRoot()))
                    .invoke(
                        levelCardNum,
                        ((IFn)(LevelCardNumKey))
                            .invoke(((IFn)(RulesKey)).invoke(state))),
                (APersistentMap)RT.mapUniqueKeys(ReasonKey, InvalidLevelKey, LevelCardNumKey, levelCardNum));
        // verify-act runs first, then the level check, and both run before the result is built.
        // With rules {:admin-pos 1}, the result is state plus :on-turn [act] and :next-acts {1
        // [:deal]}, replacing any earlier :next-acts entirely.
        return ((IFn)(MergeVar.getRawRoot()))
            .invoke(
                state,
                (APersistentMap)
                RT.mapUniqueKeys(
                    OnTurnKey,
                    (APersistentVector)RT.vector(act),
                    NextActsKey,
                    (APersistentMap)
                    RT.mapUniqueKeys(
                        ((IFn)(AdminPosKey)).invoke(((IFn)(RulesKey)).invoke(state)),
                        (APersistentVector)RT.vector(DealKey))));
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

    public static class gd_expr_51
    {
        /// <summary>
        /// addMethod replaces any method already registered for :declare-level, so running eval
        /// twice still leaves one handler.
        /// </summary>
        public static void eval()
        {
            ((MultiFn)(RT.var("nornerio.gd", "advance").getRawRoot()))
                .addMethod(Keyword.intern((string)null, "declare-level"), new DeclareLevelAct());
        }
    }
}
