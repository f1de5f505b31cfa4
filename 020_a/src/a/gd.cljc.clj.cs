/*
 * Defines three game-state functions and binds each one to a Clojure var: the next allowed actions
 * after a play or finish-order hint, the next actions after a player shows their hand, and the
 * state change caused by a play. Each function turns a seq-shaped argument into a hash map, reads
 * keys from the state and move maps, and calls other vars through their current roots. The
 * next-actions functions return a map from one position to a vector of action keywords, or null.
 * The gd_expr classes must run eval before Clojure callers can reach these functions through their
 * vars. Two small helper functions hold their collaborator in a field that must be set before they
 * are invoked.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Applies Clojure truthiness to values coming back from Clojure calls, so C# branches agree with
/// Clojure `if`.
/// </summary>
internal static class ClojureTruth {
    internal static bool IsTruthy(object value) {
        // Only null and a boxed false are falsey. Any other value counts as true, including 0, an
        // empty string and an empty collection.
        return value is bool ? (bool)value : value != null;
    }
}

/// <summary>
/// Decides who acts next after a play or a finish-order hint. It checks whether a whole camp has
/// finished and whether that finish is a double-down, then returns a single-entry map from a
/// position to a one-keyword action vector, or null when no case matches.
/// </summary>
public class NextActsAfterHintFinishOrderFn : clojure.lang.AFunction {
    /// <summary>
    /// Keywords are interned once by the static constructor and then used both as map keys and as
    /// lookup functions, such as `(:act x)`.
    /// </summary>
    internal static clojure.lang.Keyword OnTurnKey;
    internal static clojure.lang.Keyword TargetPosKey;
    internal static clojure.lang.Keyword ShowHandCardsKey;
    internal static clojure.lang.Keyword AdminPosKey;
    internal static clojure.lang.Keyword FinishOrderKey;
    internal static clojure.lang.Keyword HintFinishOrderKey;
    internal static clojure.lang.Keyword CampsKey;
    internal static clojure.lang.Keyword ActKey;
    internal static clojure.lang.Keyword RulesKey;
    internal static clojure.lang.Keyword PlayersKey;
    internal static clojure.lang.Keyword PlayKey;
    internal static clojure.lang.Keyword FinisherLookPartnerKey;
    internal static clojure.lang.Keyword LookPartnerCardsKey;
    /// <summary>
    /// Vars are resolved by namespace and name when the class loads. They are dereferenced with
    /// getRawRoot on every call, so a later change to a var's root is seen on the next invocation.
    /// </summary>
    internal static clojure.lang.Var WinCampVar;
    internal static clojure.lang.Var NextPlayActsVar;
    internal static clojure.lang.Var NotVar;
    internal static clojure.lang.Var HaveCampFinishVar;
    internal static clojure.lang.Var DownUnfinishedPosVar;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var EqualsVar;
    internal static clojure.lang.Var MapvVar;
    internal static clojure.lang.Var SeqPredVar;
    internal static clojure.lang.Var DoubleDownVar;
    internal static clojure.lang.Var LastVar;
    static NextActsAfterHintFinishOrderFn() {
        OnTurnKey = clojure.lang.Keyword.intern((string)null, "on-turn");
        TargetPosKey = clojure.lang.Keyword.intern((string)null, "target-pos");
        ShowHandCardsKey = clojure.lang.Keyword.intern((string)null, "show-hand-cards");
        AdminPosKey = clojure.lang.Keyword.intern((string)null, "admin-pos");
        FinishOrderKey = clojure.lang.Keyword.intern((string)null, "finish-order");
        HintFinishOrderKey = clojure.lang.Keyword.intern((string)null, "hint-finish-order");
        CampsKey = clojure.lang.Keyword.intern((string)null, "camps");
        ActKey = clojure.lang.Keyword.intern((string)null, "act");
        RulesKey = clojure.lang.Keyword.intern((string)null, "rules");
        PlayersKey = clojure.lang.Keyword.intern((string)null, "players");
        PlayKey = clojure.lang.Keyword.intern((string)null, "play");
        FinisherLookPartnerKey = clojure.lang.Keyword.intern((string)null, "finisher-look-partner?");
        LookPartnerCardsKey = clojure.lang.Keyword.intern((string)null, "look-partner-cards");
        WinCampVar = clojure.lang.RT.var("nornerio.gd.core", "win-camp");
        NextPlayActsVar = clojure.lang.RT.var("nornerio.gd", "next-play-acts");
        NotVar = clojure.lang.RT.var("clojure.core", "not");
        HaveCampFinishVar = clojure.lang.RT.var("nornerio.gd.core", "have-camp-finish?");
        DownUnfinishedPosVar = clojure.lang.RT.var("nornerio.gd.core", "down-unfinished-pos");
        SeqVar = clojure.lang.RT.var("clojure.core", "seq");
        EqualsVar = clojure.lang.RT.var("clojure.core", "=");
        MapvVar = clojure.lang.RT.var("clojure.core", "mapv");
        SeqPredVar = clojure.lang.RT.var("clojure.core", "seq?");
        DoubleDownVar = clojure.lang.RT.var("nornerio.gd.core", "double-down?");
        LastVar = clojure.lang.RT.var("clojure.core", "last");
    }
    public NextActsAfterHintFinishOrderFn() {}
    /// <summary>
    /// The first argument is the game state and the second is the move. Camp facts are computed
    /// once up front, and the ordered if-chain below then picks the result.
    /// </summary>
    override public object invoke (object stateArg, object moveArg) {
        // This follows Clojure map destructuring. A seq of alternating keys and values becomes a
        // hash map. A map or nil is used unchanged, and RT.get on nil gives nil for every key.
        object stateIsSeq = ((clojure.lang.IFn)(SeqPredVar.getRawRoot())).invoke(stateArg);
        object state = ClojureTruth.IsTruthy(stateIsSeq) ? clojure.lang.PersistentHashMap.create(((clojure.lang.ISeq)(((clojure.lang.IFn)(SeqVar.getRawRoot())).invoke((clojure.lang.ISeq)stateArg)))) : stateArg;
        object rules = clojure.lang.RT.get(state, RulesKey);
        object players = clojure.lang.RT.get(state, PlayersKey);
        object onTurn = clojure.lang.RT.get(state, OnTurnKey);
        object moveIsSeq = ((clojure.lang.IFn)(SeqPredVar.getRawRoot())).invoke(moveArg);
        object move = ClojureTruth.IsTruthy(moveIsSeq) ? clojure.lang.PersistentHashMap.create(((clojure.lang.ISeq)(((clojure.lang.IFn)(SeqVar.getRawRoot())).invoke((clojure.lang.ISeq)moveArg)))) : moveArg;
        object targetPos = clojure.lang.RT.get(move, TargetPosKey);
        // Reads the :act of the last entry in on-turn. If on-turn is empty or nil, last gives nil
        // and so does lastAct. Neither the play test nor the hint test can then match, and the
        // method returns null.
        object lastAct = ((clojure.lang.IFn)(ActKey)).invoke(((clojure.lang.IFn)(LastVar.getRawRoot())).invoke(onTurn));
        // have-camp-finish? gets the players and the :camps value from the rules. Its truthiness
        // controls every branch below.
        object campFinished = ((clojure.lang.IFn)(HaveCampFinishVar.getRawRoot())).invoke(players, ((clojure.lang.IFn)(CampsKey)).invoke(rules));
        bool isCampFinished = ClojureTruth.IsTruthy(campFinished);
        // The winning camp and the double-down test are only computed once a camp has finished;
        // otherwise both stay null.
        object winCamp = isCampFinished ? ((clojure.lang.IFn)(WinCampVar.getRawRoot())).invoke(players, ((clojure.lang.IFn)(CampsKey)).invoke(rules)) : null;
        // double-down? gets a vector with every player's :finish-order, built in player order by
        // mapv, together with the winning camp.
        object doubleDown = isCampFinished ? ((clojure.lang.IFn)(DoubleDownVar.getRawRoot())).invoke(((clojure.lang.IFn)(MapvVar.getRawRoot())).invoke(FinishOrderKey, players), winCamp) : null;
        bool lastActIsPlay = ClojureTruth.IsTruthy(((clojure.lang.IFn)(EqualsVar.getRawRoot())).invoke(lastAct, PlayKey));
        // A play while no camp has finished yet means the hand goes on.
        if (lastActIsPlay && !isCampFinished)
        {
            object lookPartner = ((clojure.lang.IFn)(FinisherLookPartnerKey)).invoke(rules);
            // When the rules enable finisher-look-partner?, only the target position is offered
            // look-partner-cards, in place of the normal play actions.
            if (ClojureTruth.IsTruthy(lookPartner))
            {
                return (clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(new object[] {targetPos, (clojure.lang.APersistentVector)(clojure.lang.RT.vector(new object[] {LookPartnerCardsKey}))}));
            }
            // Otherwise next-play-acts computes the result from the rules, players, on-turn and
            // the target position.
            return ((clojure.lang.IFn)(NextPlayActsVar.getRawRoot())).invoke(rules, players, onTurn, targetPos);
        }
        // This test must come before the plain camp-finished branch below. That branch also
        // matches every double-down case, so it would shadow this one if the order were swapped.
        if (lastActIsPlay && isCampFinished && ClojureTruth.IsTruthy(doubleDown))
        {
            // down-unfinished-pos picks, from the players and the target position, which
            // unfinished player shows their hand.
            return (clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(new object[] {((clojure.lang.IFn)(DownUnfinishedPosVar.getRawRoot())).invoke(players, targetPos), (clojure.lang.APersistentVector)(clojure.lang.RT.vector(new object[] {ShowHandCardsKey}))}));
        }
        if (lastActIsPlay && isCampFinished)
        {
            // If the finish is not a double-down, the position stored as :admin-pos in the rules
            // is asked to give the hint-finish-order action.
            return (clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(new object[] {((clojure.lang.IFn)(AdminPosKey)).invoke(rules), (clojure.lang.APersistentVector)(clojure.lang.RT.vector(new object[] {HintFinishOrderKey}))}));
        }
        object lastActIsHint = ((clojure.lang.IFn)(EqualsVar.getRawRoot())).invoke(lastAct, HintFinishOrderKey);
        // A hint that follows a finished camp moves straight to showing hands, using the same
        // position choice as the double-down branch.
        if (ClojureTruth.IsTruthy(lastActIsHint) && isCampFinished)
        {
            return (clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(new object[] {((clojure.lang.IFn)(DownUnfinishedPosVar.getRawRoot())).invoke(players, targetPos), (clojure.lang.APersistentVector)(clojure.lang.RT.vector(new object[] {ShowHandCardsKey}))}));
        }
        // Any other combination returns null. Examples are a hint while no camp has finished, or a
        // last act that is neither a play nor a hint.
        return null;
    }
    /// <summary>
    /// Only the two-argument form is reported as supported, which matches the single invoke
    /// override.
    /// </summary>
    override public bool HasArity(int i) {
        if(i != 2) {
            return false;
        }
        return true;
    }
}

namespace a {
    /// <summary>
    /// Binds the hint-finish-order next-actions function to its var and attaches metadata with the
    /// arglists, doc string and source position.
    /// </summary>
    public static class gd_expr_68
    {
        public static void eval ()
        {
            // RT.var looks up the named var and creates it if it does not exist. Binding the root
            // makes the new function instance the value every caller of that var sees.
            clojure.lang.Var nextActsVar = clojure.lang.RT.var("nornerio.gd", "next-acts-after-hint-finish-order");
            nextActsVar.bindRoot(new NextActsAfterHintFinishOrderFn());
            // setMeta replaces the var's metadata. The arglists entry records the destructuring
            // shape: a state map keyed by rules, players and on-turn, and a move map keyed by
            // target-pos.
            nextActsVar.setMeta((clojure.lang.IPersistentMap)(clojure.lang.RT.mapUniqueKeys(new object[] {
                clojure.lang.Keyword.intern((string)null, "arglists"), clojure.lang.PersistentList.create(((IList)(new object[] {(clojure.lang.APersistentVector)(clojure.lang.RT.vector(new object[] {
                    (clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(new object[] {clojure.lang.Keyword.intern((string)null, "keys"), (clojure.lang.APersistentVector)(clojure.lang.RT.vector(new object[] {clojure.lang.Symbol.intern((string)null, "rules"), clojure.lang.Symbol.intern((string)null, "players"), clojure.lang.Symbol.intern((string)null, "on-turn")})), clojure.lang.Keyword.intern((string)null, "as"), clojure.lang.Symbol.intern((string)null, "_before-state")})),
                    (clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(new object[] {clojure.lang.Keyword.intern((string)null, "keys"), (clojure.lang.APersistentVector)(clojure.lang.RT.vector(new object[] {clojure.lang.Symbol.intern((string)null, "target-pos")}))}))}))}))),
                clojure.lang.Keyword.intern((string)null, "doc"), "报游次后的下一步动作\n  如果上一步是出牌，不是一方都出完的情况，则根据规则开关选择继续出牌或者上一步出牌者看对家牌\n  如果上一步是出牌，有一方都出完了：\n    如果是双下，剩下的玩家亮手牌\n    如果不是双下，剩下的玩家报游次（末游）\n  如果上一步是报游次，则当前是报末游游次（双下时不用报三四游），下一步让剩下的玩家（末游）亮手牌",
                clojure.lang.Keyword.intern((string)null, "source-span"), (clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(new object[] {clojure.lang.Keyword.intern((string)null, "start-line"), 824, clojure.lang.Keyword.intern((string)null, "start-column"), 2, clojure.lang.Keyword.intern((string)null, "end-line"), 849, clojure.lang.Keyword.intern((string)null, "end-column"), 76})),
                clojure.lang.Keyword.intern((string)null, "column"), 2,
                clojure.lang.Keyword.intern((string)null, "line"), 824,
                clojure.lang.Keyword.intern((string)null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"})));
        }
    }
}

/// <summary>
/// Computes the next action after a player shows their hand. Once every player is marked finished,
/// the admin position declares the end; otherwise the next unfinished position is asked to show.
/// </summary>
public class NextActsAfterShowHandCardsFn : clojure.lang.AFunction {
    internal static clojure.lang.Keyword ShowHandCardsKey;
    internal static clojure.lang.Keyword AdminPosKey;
    internal static clojure.lang.Keyword PosKey;
    internal static clojure.lang.Keyword RulesKey;
    internal static clojure.lang.Keyword DeclareEndKey;
    internal static clojure.lang.Keyword FinishedKey;
    internal static clojure.lang.Keyword PlayersKey;
    internal static clojure.lang.Var DownUnfinishedPosVar;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var SeqPredVar;
    internal static clojure.lang.Var EveryVar;
    internal static clojure.lang.Var VecVar;
    internal static clojure.lang.Var AssocInVar;
    static NextActsAfterShowHandCardsFn() {
        ShowHandCardsKey = clojure.lang.Keyword.intern((string)null, "show-hand-cards");
        AdminPosKey = clojure.lang.Keyword.intern((string)null, "admin-pos");
        PosKey = clojure.lang.Keyword.intern((string)null, "pos");
        RulesKey = clojure.lang.Keyword.intern((string)null, "rules");
        DeclareEndKey = clojure.lang.Keyword.intern((string)null, "declare-end");
        FinishedKey = clojure.lang.Keyword.intern((string)null, "finish?");
        PlayersKey = clojure.lang.Keyword.intern((string)null, "players");
        DownUnfinishedPosVar = clojure.lang.RT.var("nornerio.gd.core", "down-unfinished-pos");
        SeqVar = clojure.lang.RT.var("clojure.core", "seq");
        SeqPredVar = clojure.lang.RT.var("clojure.core", "seq?");
        EveryVar = clojure.lang.RT.var("clojure.core", "every?");
        VecVar = clojure.lang.RT.var("clojure.core", "vec");
        AssocInVar = clojure.lang.RT.var("clojure.core", "assoc-in");
    }
    public NextActsAfterShowHandCardsFn() {}
    /// <summary>
    /// Gives a typed entry point that returns the map directly. The untyped invoke forwards to it.
    /// </summary>
    public clojure.lang.APersistentMap invokeTyped(object stateArg, object moveArg) {
        object stateIsSeq = ((clojure.lang.IFn)(SeqPredVar.getRawRoot())).invoke(stateArg);
        object state = ClojureTruth.IsTruthy(stateIsSeq) ? clojure.lang.PersistentHashMap.create(((clojure.lang.ISeq)(((clojure.lang.IFn)(SeqVar.getRawRoot())).invoke((clojure.lang.ISeq)stateArg)))) : stateArg;
        object rules = clojure.lang.RT.get(state, RulesKey);
        object players = clojure.lang.RT.get(state, PlayersKey);
        object moveIsSeq = ((clojure.lang.IFn)(SeqPredVar.getRawRoot())).invoke(moveArg);
        object move = ClojureTruth.IsTruthy(moveIsSeq) ? clojure.lang.PersistentHashMap.create(((clojure.lang.ISeq)(((clojure.lang.IFn)(SeqVar.getRawRoot())).invoke((clojure.lang.ISeq)moveArg)))) : moveArg;
        object pos = clojure.lang.RT.get(move, PosKey);
        // Marks the showing position as :finish? true on a vector copy of the players. This lets
        // the every? check below count the player who just showed, without touching the caller's
        // collection. Example: four players with 0, 2 and 3 already finished and pos 1 showing
        // gives all four finished.
        object updatedPlayers = ((clojure.lang.IFn)(AssocInVar.getRawRoot())).invoke(((clojure.lang.IFn)(VecVar.getRawRoot())).invoke(players), (clojure.lang.APersistentVector)(clojure.lang.RT.vector(new object[] {pos, FinishedKey})), Magic.Constants.True);
        // The :finish? keyword acts as the predicate, so a missing or false flag fails the check.
        // An empty players vector passes every?.
        object allFinished = ((clojure.lang.IFn)(EveryVar.getRawRoot())).invoke(FinishedKey, updatedPlayers);
        if (ClojureTruth.IsTruthy(allFinished))
        {
            // The admin position from the rules gets the single declare-end action.
            return (clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(new object[] {((clojure.lang.IFn)(AdminPosKey)).invoke(rules), (clojure.lang.APersistentVector)(clojure.lang.RT.vector(new object[] {DeclareEndKey}))}));
        }
        // The next position to show is chosen from the updated players, so the player who just
        // showed is already counted as finished.
        return (clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(new object[] {((clojure.lang.IFn)(DownUnfinishedPosVar.getRawRoot())).invoke(updatedPlayers, pos), (clojure.lang.APersistentVector)(clojure.lang.RT.vector(new object[] {ShowHandCardsKey}))}));
    }
    /// <summary>
    /// Clojure callers come in through this untyped override.
    /// </summary>
    public override object invoke(object stateArg, object moveArg) {
        return invokeTyped(stateArg, moveArg);
    }
    /// <summary>
    /// Reports only arity 2 as supported.
    /// </summary>
    public override bool HasArity(int i) {
        if(i != 2) {
            return false;
        }
        return true;
    }
}

namespace a {
    /// <summary>
    /// Binds the show-hand-cards next-actions function to its var, with arglists that destructure
    /// rules and players from the state and pos from the move.
    /// </summary>
    public static class gd_expr_69
    {
        public static void eval ()
        {
            clojure.lang.Var nextActsVar = clojure.lang.RT.var("nornerio.gd", "next-acts-after-show-hand-cards");
            nextActsVar.bindRoot(new NextActsAfterShowHandCardsFn());
            nextActsVar.setMeta((clojure.lang.IPersistentMap)(clojure.lang.RT.mapUniqueKeys(new object[] {
                clojure.lang.Keyword.intern((string)null, "arglists"), clojure.lang.PersistentList.create(((IList)(new object[] {(clojure.lang.APersistentVector)(clojure.lang.RT.vector(new object[] {
                    (clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(new object[] {clojure.lang.Keyword.intern((string)null, "keys"), (clojure.lang.APersistentVector)(clojure.lang.RT.vector(new object[] {clojure.lang.Symbol.intern((string)null, "rules"), clojure.lang.Symbol.intern((string)null, "players")}))})),
                    (clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(new object[] {clojure.lang.Keyword.intern((string)null, "keys"), (clojure.lang.APersistentVector)(clojure.lang.RT.vector(new object[] {clojure.lang.Symbol.intern((string)null, "pos")}))}))}))}))),
                clojure.lang.Keyword.intern((string)null, "doc"), "亮手牌后的下一步动作，如果还有没出完牌的人没亮过手牌，换下一位亮牌；都亮完了下一个动作是宣告牌局结束\n  亮牌执行时也会在:players相应座位标记:finish?为true，因此检查:finish?即可",
                clojure.lang.Keyword.intern((string)null, "source-span"), (clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(new object[] {clojure.lang.Keyword.intern((string)null, "start-line"), 851, clojure.lang.Keyword.intern((string)null, "start-column"), 2, clojure.lang.Keyword.intern((string)null, "end-line"), 858, clojure.lang.Keyword.intern((string)null, "end-column"), 73})),
                clojure.lang.Keyword.intern((string)null, "column"), 2,
                clojure.lang.Keyword.intern((string)null, "line"), 851,
                clojure.lang.Keyword.intern((string)null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"})));
        }
    }
}

/// <summary>
/// A predicate that is true for a card whose :id is not selected by Selector. Selector must be
/// assigned before the first call, since invoke calls it unchecked.
/// </summary>
public class NotMatchingIdPredicate : clojure.lang.AFunction, Magic.Function<bool, object> {
    internal static clojure.lang.Keyword IdKey;
    internal static clojure.lang.Var NotVar;
    /// <summary>
    /// Holds the function applied to each card's id. PlayUpdateFn supplies a set of played ids, and
    /// a set called as a function returns the member or nil.
    /// </summary>
    internal object Selector;
    static NotMatchingIdPredicate() {
        IdKey = clojure.lang.Keyword.intern((string)null, "id");
        NotVar = clojure.lang.RT.var("clojure.core", "not");
    }
    public NotMatchingIdPredicate() {}
    /// <summary>
    /// Example with Selector #{3 7}: the card {:id 7} gives 7, which is truthy, so the result is
    /// false and the card is dropped. The card {:id 5} gives nil, so the result is true and the
    /// card is kept.
    /// </summary>
    public bool invokeTyped(object card) {
        object matched = ((clojure.lang.IFn)(Selector)).invoke(((clojure.lang.IFn)(IdKey)).invoke(card));
        return !ClojureTruth.IsTruthy(matched);
    }
    override public object invoke (object card) {
        // Boxes the typed result as the runtime's shared true or false object for Clojure callers.
        return invokeTyped(card) ? (object)Magic.Constants.True : (object)Magic.Constants.False;
    }
    override public bool HasArity(int i) {
        if(i != 1) {
            return false;
        }
        return true;
    }
}

/// <summary>
/// Applies a play to the game state without checking whether the play is legal. It removes the
/// played cards from the player's hand, records a finish when the hand empties, extends on-turn,
/// and recomputes the next actions.
/// </summary>
public class PlayUpdateFn : clojure.lang.AFunction {
    internal static clojure.lang.Keyword OnTurnKey;
    internal static clojure.lang.Keyword PosKey;
    internal static clojure.lang.Keyword FinishOrderKey;
    internal static clojure.lang.Keyword NextActsKey;
    internal static clojure.lang.Keyword IdKey;
    internal static clojure.lang.Keyword CardsKey;
    internal static clojure.lang.Keyword FinishedKey;
    internal static clojure.lang.Keyword PlayersKey;
    internal static clojure.lang.Var ConjVar;
    internal static clojure.lang.Var AssocVar;
    internal static clojure.lang.Var NotVar;
    internal static clojure.lang.Var SetVar;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var MapVar;
    internal static clojure.lang.Var FilterVVar;
    internal static clojure.lang.Var NextActsAfterPlayVar;
    internal static clojure.lang.Var NthVar;
    internal static clojure.lang.Var SeqPredVar;
    internal static clojure.lang.Var NextFinishOrderVar;
    internal static clojure.lang.Var VecVar;
    internal static clojure.lang.Var MergeVar;
    internal static clojure.lang.Var EmptyPredVar;
    static PlayUpdateFn() {
        OnTurnKey = clojure.lang.Keyword.intern((string)null, "on-turn");
        PosKey = clojure.lang.Keyword.intern((string)null, "pos");
        FinishOrderKey = clojure.lang.Keyword.intern((string)null, "finish-order");
        NextActsKey = clojure.lang.Keyword.intern((string)null, "next-acts");
        IdKey = clojure.lang.Keyword.intern((string)null, "id");
        CardsKey = clojure.lang.Keyword.intern((string)null, "cards");
        FinishedKey = clojure.lang.Keyword.intern((string)null, "finish?");
        PlayersKey = clojure.lang.Keyword.intern((string)null, "players");
        ConjVar = clojure.lang.RT.var("clojure.core", "conj");
        AssocVar = clojure.lang.RT.var("clojure.core", "assoc");
        NotVar = clojure.lang.RT.var("clojure.core", "not");
        SetVar = clojure.lang.RT.var("clojure.core", "set");
        SeqVar = clojure.lang.RT.var("clojure.core", "seq");
        MapVar = clojure.lang.RT.var("clojure.core", "map");
        FilterVVar = clojure.lang.RT.var("clojure.core", "filterv");
        NextActsAfterPlayVar = clojure.lang.RT.var("nornerio.gd", "next-acts-after-play");
        NthVar = clojure.lang.RT.var("clojure.core", "nth");
        SeqPredVar = clojure.lang.RT.var("clojure.core", "seq?");
        NextFinishOrderVar = clojure.lang.RT.var("nornerio.gd.core", "next-finish-order");
        VecVar = clojure.lang.RT.var("clojure.core", "vec");
        MergeVar = clojure.lang.RT.var("clojure.core", "merge");
        EmptyPredVar = clojure.lang.RT.var("clojure.core", "empty?");
    }
    public PlayUpdateFn() {}
    /// <summary>
    /// Takes the state, the move and a first-play flag. The flag decides whether on-turn starts
    /// over or grows.
    /// </summary>
    public override object invoke(object stateArg, object moveArg, object firstPlay) {
        object stateIsSeq = ((clojure.lang.IFn)(SeqPredVar.getRawRoot())).invoke(stateArg);
        object state = ClojureTruth.IsTruthy(stateIsSeq) ? clojure.lang.PersistentHashMap.create(((clojure.lang.ISeq)(((clojure.lang.IFn)(SeqVar.getRawRoot())).invoke((clojure.lang.ISeq)stateArg)))) : stateArg;
        object players = clojure.lang.RT.get(state, PlayersKey);
        object onTurn = clojure.lang.RT.get(state, OnTurnKey);
        object moveIsSeq = ((clojure.lang.IFn)(SeqPredVar.getRawRoot())).invoke(moveArg);
        object move = ClojureTruth.IsTruthy(moveIsSeq) ? clojure.lang.PersistentHashMap.create(((clojure.lang.ISeq)(((clojure.lang.IFn)(SeqVar.getRawRoot())).invoke((clojure.lang.ISeq)moveArg)))) : moveArg;
        object pos = clojure.lang.RT.get(move, PosKey);
        object cards = clojure.lang.RT.get(move, CardsKey);
        // nth is given a null default, so a position outside the players collection gives a nil
        // player instead of throwing.
        object player = ((clojure.lang.IFn)(NthVar.getRawRoot())).invoke(players, pos, null);
        object handCards = ((clojure.lang.IFn)(CardsKey)).invoke(player);
        // Builds the set of ids of the played cards. Cards are matched only by :id.
        object playedIds = ((clojure.lang.IFn)(SetVar.getRawRoot())).invoke(((clojure.lang.IFn)(MapVar.getRawRoot())).invoke(IdKey, cards));
        // Keeps hand cards in their original order and drops every card whose id appears among the
        // played ids. Example: a hand with ids [1 2 3 4] and a play with ids [2 4] leaves [1 3].
        object remainingCards = ((clojure.lang.IFn)(FilterVVar.getRawRoot())).invoke(new NotMatchingIdPredicate() { Selector = playedIds }, handCards);
        // When first-play? is truthy, on-turn restarts as a vector holding only this move.
        // Otherwise the move is conj'ed onto the existing on-turn, which appends it when on-turn
        // is a vector.
        object newOnTurn = ClojureTruth.IsTruthy(firstPlay) ? (object)(clojure.lang.APersistentVector)(clojure.lang.RT.vector(new object[] {move})) : ((clojure.lang.IFn)(ConjVar.getRawRoot())).invoke(onTurn, move);
        object handEmpty = ((clojure.lang.IFn)(EmptyPredVar.getRawRoot())).invoke(remainingCards);
        // An empty remaining hand produces a patch of :finish? true and :finish-order, where
        // next-finish-order is computed from the players before this update. Otherwise the patch
        // is nil.
        object finishInfo = ClojureTruth.IsTruthy(handEmpty) ? (object)(clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(new object[] {FinishedKey, Magic.Constants.True, FinishOrderKey, ((clojure.lang.IFn)(NextFinishOrderVar.getRawRoot())).invoke(players)})) : null;
        // The hand is replaced first and the finish patch merged in afterwards. Merging a nil
        // patch leaves the player with just the new cards.
        object updatedPlayer = ((clojure.lang.IFn)(MergeVar.getRawRoot())).invoke(((clojure.lang.IFn)(AssocVar.getRawRoot())).invoke(player, CardsKey, remainingCards), finishInfo);
        // players is turned into a vector before assoc, so the position is used as an index.
        object updatedPlayers = ((clojure.lang.IFn)(AssocVar.getRawRoot())).invoke(((clojure.lang.IFn)(VecVar.getRawRoot())).invoke(players), pos, updatedPlayer);
        // next-acts-after-play receives the old state and the move, plus the updated players and
        // on-turn as separate arguments. The returned state keeps every other key and replaces
        // only players, next-acts and on-turn.
        return ((clojure.lang.IFn)(MergeVar.getRawRoot())).invoke(state, (clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(new object[] {PlayersKey, updatedPlayers, NextActsKey, ((clojure.lang.IFn)(NextActsAfterPlayVar.getRawRoot())).invoke(state, move, updatedPlayers, newOnTurn), OnTurnKey, newOnTurn})));
    }
    /// <summary>
    /// Reports only the three-argument form as supported.
    /// </summary>
    override public bool HasArity(int i) {
        if(i != 3) {
            return false;
        }
        return true;
    }
}

namespace a {
    /// <summary>
    /// Binds the play-update function to its var, with arglists that destructure players and
    /// on-turn from the state, pos and cards from the move, and a third first-play? argument.
    /// </summary>
    public static class gd_expr_70
    {
        public static void eval ()
        {
            clojure.lang.Var playUpdateVar = clojure.lang.RT.var("nornerio.gd", "play-update");
            playUpdateVar.bindRoot(new PlayUpdateFn());
            playUpdateVar.setMeta((clojure.lang.IPersistentMap)(clojure.lang.RT.mapUniqueKeys(new object[] {
                clojure.lang.Keyword.intern((string)null, "arglists"), clojure.lang.PersistentList.create(((IList)(new object[] {(clojure.lang.APersistentVector)(clojure.lang.RT.vector(new object[] {
                    (clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(new object[] {clojure.lang.Keyword.intern((string)null, "keys"), (clojure.lang.APersistentVector)(clojure.lang.RT.vector(new object[] {clojure.lang.Symbol.intern((string)null, "players"), clojure.lang.Symbol.intern((string)null, "on-turn")})), clojure.lang.Keyword.intern((string)null, "as"), clojure.lang.Symbol.intern((string)null, "state")})),
                    (clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(new object[] {clojure.lang.Keyword.intern((string)null, "keys"), (clojure.lang.APersistentVector)(clojure.lang.RT.vector(new object[] {clojure.lang.Symbol.intern((string)null, "pos"), clojure.lang.Symbol.intern((string)null, "cards")})), clojure.lang.Keyword.intern((string)null, "as"), clojure.lang.Symbol.intern((string)null, "move")})),
                    clojure.lang.Symbol.intern((string)null, "first-play?")}))}))),
                clojure.lang.Keyword.intern((string)null, "doc"), "出牌的状态变更，不包括是否可出牌的判断",
                clojure.lang.Keyword.intern((string)null, "source-span"), (clojure.lang.APersistentMap)(clojure.lang.RT.mapUniqueKeys(new object[] {clojure.lang.Keyword.intern((string)null, "start-line"), 860, clojure.lang.Keyword.intern((string)null, "start-column"), 2, clojure.lang.Keyword.intern((string)null, "end-line"), 874, clojure.lang.Keyword.intern((string)null, "end-column"), 45})),
                clojure.lang.Keyword.intern((string)null, "column"), 2,
                clojure.lang.Keyword.intern((string)null, "line"), 860,
                clojure.lang.Keyword.intern((string)null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"})));
        }
    }
}

/// <summary>
/// Calls Handler with the :type value of its single argument. Handler must be set before
/// invocation. A value without :type passes nil to the handler.
/// </summary>
public class TypeKeyDispatcher : clojure.lang.AFunction {
    internal static clojure.lang.Keyword TypeKey;
    internal object Handler;
    static TypeKeyDispatcher() {
        TypeKey = clojure.lang.Keyword.intern((string)null, "type");
    }
    public TypeKeyDispatcher() {}
    /// <summary>
    /// The keyword lookup happens first, so Handler only ever sees the type value and never the
    /// whole argument.
    /// </summary>
    override public object invoke(object value) {
        return ((clojure.lang.IFn)(Handler)).invoke(((clojure.lang.IFn)(TypeKey)).invoke(value));
    }
    override public bool HasArity(int i) {
        if(i != 1) {
            return false;
        }
        return true;
    }
}
