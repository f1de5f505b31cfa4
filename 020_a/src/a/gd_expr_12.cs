/*
 * Defines function objects for a card game engine and binds three of them to vars in the
 * nornerio.gd namespace: biggest-hand-cards picks a player's strongest non-universal cards,
 * can-be-repay-cards filters cards usable for repaying, and wrap-non-interact tags moves. The
 * small helper classes act as closures, so a caller creates one, sets its instance field (Level,
 * Inner, Threshold, Expected, rules or Act) and only then hands it to map, filter or mapv. Static
 * constructors resolve keywords and vars once, but each call reads the var's current root, so a
 * later rebinding takes effect. GameStateBuilder turns a rules map into the initial game state.
 */
using System;
using clojure.lang;

/// <summary>
/// Maps one card to a [card point] pair, where point is the card's strength as a single.
/// BiggestHandCards uses these pairs to group cards by strength.
/// </summary>
public class CardWithStrength : clojure.lang.AFunction {
    internal static Keyword SingleKey;
    internal static Keyword PointKey;
    internal static Var CardsStrengthVar;
    /// <summary>
    /// Level card number passed as the third argument to cards-strength. It stays null unless the
    /// creator sets it before the first call.
    /// </summary>
    internal object Level;
    static CardWithStrength() {
        SingleKey = Keyword.intern((String)null, "single");
        PointKey = Keyword.intern((String)null, "point");
        CardsStrengthVar = RT.var("nornerio.gd.combination", "cards-strength");
    }
    public CardWithStrength() {
    }
    /// <summary>
    /// Calls cards-strength with :single, a one-element vector holding the card, and Level, then
    /// reads :point from the result. For a card c whose single strength has point 7, the result is
    /// [c 7].
    /// </summary>
    public clojure.lang.APersistentVector invokeTyped(object card) {
        return (clojure.lang.APersistentVector)RT.vector(new object[]{card, ((IFn)PointKey).invoke(((IFn)CardsStrengthVar.getRawRoot()).invoke(SingleKey, RT.vector(new object[]{card}), this.Level))});
    }
    public override object invoke(object card){
        return invokeTyped(card);
    }
    public override bool HasArity(int i){
        if(i != 1)return false;
        return true;
    }
}
/// <summary>
/// Clojure-style "not" over another function: returns true exactly when Inner's result is falsey.
/// </summary>
public class NegatedPredicate2 : clojure.lang.AFunction ,Magic.Function<bool,object> {
    /// <summary>
    /// Called as a function on each card. BiggestHandCards stores the result of
    /// find-universal-cards here, so that value must be invokable; otherwise the IFn cast throws
    /// InvalidCastException.
    /// </summary>
    internal object Inner;
    internal static Var NotVar;
    static NegatedPredicate2() {
        NotVar = RT.var("clojure.core", "not");
    }
    public NegatedPredicate2() {
    }
    public bool invokeTyped(object i) {
        object rawAs=((IFn)this.Inner).invoke(i);
        object other_arg=rawAs;
        // Clojure truthiness: only null and a boxed false count as false. Any other result,
        // including 0 or an empty collection, counts as true and makes this predicate return
        // false.
        bool truthyAs=(other_arg is bool)?(bool)other_arg:(other_arg!=null);
        return !truthyAs;
    }
    public override object invoke(object i){
        // The untyped entry point boxes the bool through the shared constants, so callers such as
        // filter see a real boolean.
        return invokeTyped(i) ? Magic.Constants.True : Magic.Constants.False;
    }
    public override bool HasArity(int i){
        if(i != 1)return false;
        return true;
    }
}
/// <summary>
/// Function behind biggest-hand-cards, called with (rules players pos). It returns the cards in
/// that player's hand that share the highest single-card point, leaving out universal cards.
/// </summary>
public class BiggestHandCards : clojure.lang.AFunction {
    internal static Keyword StartLineKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword SingleKey;
    internal static Keyword EndColumnKey;
    internal static Keyword ColumnKey;
    internal static Keyword LineKey;
    internal static Keyword CardsKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;
    internal static Keyword PointKey;
    internal static Keyword LevelCardNumKey;
    internal static Var SortByVar;
    internal static Var FindUniversalCardsVar;
    internal static Var NotVar;
    internal static Var SeqVar;
    internal static Var GroupByVar;
    internal static Var FilterVar;
    internal static Var MapVar;
    internal static Var NthVar;
    internal static Var IsSeqVar;
    internal static Var SecondVar;
    internal static Var FirstVar;
    internal static Var CardsStrengthVar;
    internal static Var LastVar;
    static BiggestHandCards() {
        StartLineKey = Keyword.intern((String)null, "start-line");
        SourceSpanKey = Keyword.intern((String)null, "source-span");
        SingleKey = Keyword.intern((String)null, "single");
        EndColumnKey = Keyword.intern((String)null, "end-column");
        ColumnKey = Keyword.intern((String)null, "column");
        LineKey = Keyword.intern((String)null, "line");
        CardsKey = Keyword.intern((String)null, "cards");
        EndLineKey = Keyword.intern((String)null, "end-line");
        StartColumnKey = Keyword.intern((String)null, "start-column");
        PointKey = Keyword.intern((String)null, "point");
        LevelCardNumKey = Keyword.intern((String)null, "level-card-num");
        SortByVar = RT.var("clojure.core", "sort-by");
        FindUniversalCardsVar = RT.var("nornerio.gd.combination", "find-universal-cards");
        NotVar = RT.var("clojure.core", "not");
        SeqVar = RT.var("clojure.core", "seq");
        GroupByVar = RT.var("clojure.core", "group-by");
        FilterVar = RT.var("clojure.core", "filter");
        MapVar = RT.var("clojure.core", "map");
        NthVar = RT.var("clojure.core", "nth");
        IsSeqVar = RT.var("clojure.core", "seq?");
        SecondVar = RT.var("clojure.core", "second");
        FirstVar = RT.var("clojure.core", "first");
        CardsStrengthVar = RT.var("nornerio.gd.combination", "cards-strength");
        LastVar = RT.var("clojure.core", "last");
    }
    public BiggestHandCards() {
    }
    public override object invoke(object rules, object players, object pos){
        // Destructures rules the way a Clojure keys map does: a seq of alternating keys and values
        // is turned into a hash map, and anything else is used as is. For example, the seq
        // (:level-card-num 2) becomes {:level-card-num 2}.
        object isSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(rules);
        object rulesMap = (isSeq is bool ? (bool)isSeq : (isSeq != null)) ?
            PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)rules)) :
            rules;
        object level_card_num = RT.get(rulesMap, LevelCardNumKey);
        // nth throws if pos is outside players. A missing :cards entry yields null, which the
        // later seq functions treat as an empty hand.
        object cards = ((IFn)CardsKey).invoke(((IFn)NthVar.getRawRoot()).invoke(players, pos));
        // Universal cards are computed from this hand alone, using the rules and the level card
        // number.
        object universal_cards = ((IFn)FindUniversalCardsVar.getRawRoot()).invoke(rulesMap, cards);
        CardWithStrength withStrength = new CardWithStrength();
        withStrength.Level = level_card_num;
        // The attached metadata only records source position. It does not change what the function
        // returns.
        IObj withStrengthMeta = ((IObj)withStrength).withMeta((IPersistentMap)RT.map(LineKey,((int)229),ColumnKey,((int)16),SourceSpanKey,RT.map(StartLineKey,((int)229),StartColumnKey,((int)16),EndLineKey,((int)229),EndColumnKey,((int)92))));
        NegatedPredicate2 notUniversal = new NegatedPredicate2();
        notUniversal.Inner = universal_cards;
        // The pipeline runs inside-out. Non-universal cards become [card point] pairs, are grouped
        // by point, the groups are sorted by point, the last (highest) group is taken, the last
        // element of that entry is its list of pairs, and first strips each pair back to its card.
        // Example: a=5, b=5, c=3 gives groups {5 [[a 5] [b 5]], 3 [[c 3]]}, so the result is (a
        // b). An empty or all-universal hand gives an empty lazy seq. Points must be mutually
        // comparable for sort-by.
        return ((IFn)MapVar.getRawRoot()).invoke(FirstVar.getRawRoot(), ((IFn)LastVar.getRawRoot()).invoke(((IFn)LastVar.getRawRoot()).invoke(((IFn)SortByVar.getRawRoot()).invoke(FirstVar.getRawRoot(), ((IFn)GroupByVar.getRawRoot()).invoke(SecondVar.getRawRoot(), ((IFn)MapVar.getRawRoot()).invoke(withStrengthMeta, ((IFn)FilterVar.getRawRoot()).invoke(notUniversal, cards)))))));
    }
    public override bool HasArity(int i){
        if(i != 3)return false;
        return true;
    }
}

namespace a {
    public static class gd_expr_12 {
        /// <summary>
        /// Installs BiggestHandCards as the root of nornerio.gd/biggest-hand-cards and attaches
        /// arglists, doc and source-location metadata. It must run before anything calls that var.
        /// </summary>
        public static void eval() {
            Var v = RT.var("nornerio.gd", "biggest-hand-cards");
            v.bindRoot(new BiggestHandCards());
            v.setMeta((IPersistentMap)RT.map(Keyword.intern((String)null, "arglists"),PersistentList.create(new Object[]{RT.vector(new Object[]{RT.map(Keyword.intern((String)null, "keys"),RT.vector(new Object[]{Symbol.intern((String)null, "level-card-num")}),Keyword.intern((String)null, "as"),Symbol.intern((String)null, "rules")),Symbol.intern((String)null, "players"),Symbol.intern((String)null, "pos")})}),Keyword.intern((String)null, "doc"),"手上最大的牌，不包括万能牌，可以有多张同样大的牌，因此返回的是cards",Keyword.intern((String)null, "source-span"),RT.map(Keyword.intern((String)null, "start-line"),((int)222),Keyword.intern((String)null, "start-column"),((int)2),Keyword.intern((String)null, "end-line"),((int)234),Keyword.intern((String)null, "end-column"),((int)24)),Keyword.intern((String)null, "column"),((int)2),Keyword.intern((String)null, "line"),((int)222),Keyword.intern((String)null, "file"),"/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"));
        }
    }
    public static class gd_expr_13 {
        public static void eval() {
        }
    }
}

/// <summary>
/// Predicate that keeps a card when num-&gt;point of its :num is less than or equal to Threshold.
/// </summary>
public class PointAtMost : clojure.lang.AFunction ,Magic.Function<bool,object> {
    internal static Keyword NumKey;
    internal static Var NumToPointVar;
    internal object Threshold;
    static PointAtMost() {
        NumKey = Keyword.intern((String)null, "num");
        NumToPointVar = RT.var("nornerio.gd.combination", "num->point");
    }
    public PointAtMost() {
    }
    public bool invokeTyped(object i) {
        // Numbers.lte compares numerically, so both the converted point and Threshold must be
        // numbers. An unset Threshold (null) makes the comparison throw.
        return Numbers.lte(((IFn)NumToPointVar.getRawRoot()).invoke(((IFn)NumKey).invoke(i)),this.Threshold);
    }
    public override object invoke(object i){
        return invokeTyped(i) ? Magic.Constants.True : Magic.Constants.False;
    }
    public override bool HasArity(int i){
        if(i != 1)return false;
        return true;
    }
}
/// <summary>
/// Predicate that keeps a card whose raw :num is not equal to Expected. It compares :num directly,
/// without converting it to a point.
/// </summary>
public class PointNotEqual : clojure.lang.AFunction ,Magic.Function<bool,object> {
    internal static Keyword NumKey;
    internal static Var NotEqualVar;
    internal object Expected;
    static PointNotEqual() {
        NumKey = Keyword.intern((String)null, "num");
        NotEqualVar = RT.var("clojure.core", "not=");
    }
    public PointNotEqual() {
    }
    public bool invokeTyped(object i) {
        // not= uses Clojure value equality, so numbers of different boxed integer types but the
        // same value count as equal. A card with no :num is compared as null.
        object rawAs=((IFn)NotEqualVar.getRawRoot()).invoke(this.Expected,((IFn)NumKey).invoke(i));
        object other_arg=rawAs;
        bool truthyAs=(other_arg is bool)?(bool)other_arg:(other_arg!=null);
        return truthyAs;
    }
    public override object invoke(object i){
        return invokeTyped(i) ? Magic.Constants.True : Magic.Constants.False;
    }
    public override bool HasArity(int i){
        if(i != 1)return false;
        return true;
    }
}
/// <summary>
/// Function behind can-be-repay-cards, called with (rules players pos). It returns the player's
/// cards that are not the level card and whose point does not exceed the point of :t.
/// </summary>
public class RepayableCards : clojure.lang.AFunction {
    internal static Keyword NumKey;
    internal static Keyword CardsKey;
    internal static Keyword TKey;
    internal static Keyword LevelCardNumKey;
    internal static Var NumToPointVar;
    internal static Var SeqVar;
    internal static Var NotEqualVar;
    internal static Var FilterVar;
    internal static Var NthVar;
    internal static Var IsSeqVar;
    static RepayableCards() {
        NumKey = Keyword.intern((String)null, "num");
        CardsKey = Keyword.intern((String)null, "cards");
        TKey = Keyword.intern((String)null, "t");
        LevelCardNumKey = Keyword.intern((String)null, "level-card-num");
        NumToPointVar = RT.var("nornerio.gd.combination", "num->point");
        SeqVar = RT.var("clojure.core", "seq");
        NotEqualVar = RT.var("clojure.core", "not=");
        FilterVar = RT.var("clojure.core", "filter");
        NthVar = RT.var("clojure.core", "nth");
        IsSeqVar = RT.var("clojure.core", "seq?");
    }
    public RepayableCards() {
    }
    public override object invoke(object rules, object players, object pos){
        object isSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(rules);
        // Same seq-to-map destructuring of rules as in BiggestHandCards.
        object rulesMap = (isSeq is bool ? (bool)isSeq : (isSeq != null)) ?
            PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)rules)) :
            rules;
        object level_card_num = RT.get(rulesMap, LevelCardNumKey);
        // The upper bound is the point that num->point gives for the keyword :t. It is computed
        // once per call and shared by every card test.
        object repay_point = ((IFn)NumToPointVar.getRawRoot()).invoke(TKey);
        PointAtMost atMost = new PointAtMost();
        atMost.Threshold = repay_point;
        PointNotEqual notLevel = new PointNotEqual();
        notLevel.Expected = level_card_num;
        // The inner filter drops level cards first, then the outer filter applies the point bound.
        // Both filters are lazy, so num->point runs, and may throw, only when the caller consumes
        // the result. Example: with level-card-num 2, a card with :num 2 is dropped, and a card
        // with :num 5 is kept when (num->point 5) <= (num->point :t).
        return ((IFn)FilterVar.getRawRoot()).invoke(atMost, ((IFn)FilterVar.getRawRoot()).invoke(notLevel, ((IFn)CardsKey).invoke(((IFn)NthVar.getRawRoot()).invoke(players, pos))));
    }
    public override bool HasArity(int i){
        if(i != 3)return false;
        return true;
    }
}

namespace a {
    public static class gd_expr_14 {
        public static void eval() {
            // Installs RepayableCards as the root of nornerio.gd/can-be-repay-cards, with
            // arglists, doc and source-location metadata.
            Var v = RT.var("nornerio.gd", "can-be-repay-cards");
            v.bindRoot(new RepayableCards());
            v.setMeta((IPersistentMap)RT.map(Keyword.intern((String)null, "arglists"),PersistentList.create(new Object[]{RT.vector(new Object[]{RT.map(Keyword.intern((String)null, "keys"),RT.vector(new Object[]{Symbol.intern((String)null, "level-card-num")})),Symbol.intern((String)null, "players"),Symbol.intern((String)null, "pos")})}),Keyword.intern((String)null, "doc"),"手上可用于还贡的牌，不能大于10",Keyword.intern((String)null, "source-span"),RT.map(Keyword.intern((String)null, "start-line"),((int)244),Keyword.intern((String)null, "start-column"),((int)2),Keyword.intern((String)null, "end-line"),((int)251),Keyword.intern((String)null, "end-column"),((int)62)),Keyword.intern((String)null, "column"),((int)2),Keyword.intern((String)null, "line"),((int)244),Keyword.intern((String)null, "file"),"/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"));
        }
    }
    public static class gd_expr_15 {
        public static void eval() {
        }
    }
}

/// <summary>
/// Tags a single move. The rules field must hold the game rules before this is invoked, and one
/// instance is shared across all moves in a call to WrapNonInteract.
/// </summary>
public class MarkNonInteract : clojure.lang.AFunction {
    internal static Keyword NonInteractActsKey;
    internal static Keyword NonInteractKey;
    internal static Keyword ActTypeKey;
    internal static Keyword ActKey;
    internal static Var AssocVar;
    internal static Var SeqVar;
    internal static Var IsSeqVar;
    internal object rules;
    static MarkNonInteract() {
        NonInteractActsKey = Keyword.intern((String)null, "non-interact-acts");
        NonInteractKey = Keyword.intern((String)null, "non-interact");
        ActTypeKey = Keyword.intern((String)null, "act-type");
        ActKey = Keyword.intern((String)null, "act");
        AssocVar = RT.var("clojure.core", "assoc");
        SeqVar = RT.var("clojure.core", "seq");
        IsSeqVar = RT.var("clojure.core", "seq?");
    }
    public MarkNonInteract() {
    }
    public override object invoke(object move){
        object isSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(move);
        // A move given as a key/value seq is first turned into a hash map. The returned value is
        // that map, not the original seq.
        object moveMap = (isSeq is bool ? (bool)isSeq : (isSeq != null)) ?
            PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)move)) :
            move;
        object _act = RT.get(moveMap, ActKey);
        // Looks up the move's :act in the rules' :non-interact-acts collection. RT.get returns
        // null when the rules have no such entry or the act is not listed, and the move then
        // passes through unchanged.
        object without_user_interact = RT.get(((IFn)NonInteractActsKey).invoke(this.rules), _act);
        // Any truthy lookup result adds :act-type :non-interact to the move. A stored value of
        // false leaves the move untagged, just as a missing entry does.
        return ((without_user_interact is bool ? (bool)without_user_interact : (without_user_interact != null)))
            ? ((IFn)AssocVar.getRawRoot()).invoke(moveMap, ActTypeKey, NonInteractKey)
            : moveMap;
    }
    public override bool HasArity(int i){
        if(i != 1)return false;
        return true;
    }
}
public class WrapNonInteract : clojure.lang.AFunction {
    internal static Keyword StartLineKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword NonInteractActsKey;
    internal static Keyword NonInteractKey;
    internal static Keyword ActTypeKey;
    internal static Keyword EndColumnKey;
    internal static Keyword ActKey;
    internal static Keyword ColumnKey;
    internal static Keyword LineKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;
    internal static Var AssocVar;
    internal static Var SeqVar;
    internal static Var MapvVar;
    internal static Var IsSeqVar;
    static WrapNonInteract() {
        StartLineKey = Keyword.intern((String)null, "start-line");
        SourceSpanKey = Keyword.intern((String)null, "source-span");
        NonInteractActsKey = Keyword.intern((String)null, "non-interact-acts");
        NonInteractKey = Keyword.intern((String)null, "non-interact");
        ActTypeKey = Keyword.intern((String)null, "act-type");
        EndColumnKey = Keyword.intern((String)null, "end-column");
        ActKey = Keyword.intern((String)null, "act");
        ColumnKey = Keyword.intern((String)null, "column");
        LineKey = Keyword.intern((String)null, "line");
        EndLineKey = Keyword.intern((String)null, "end-line");
        StartColumnKey = Keyword.intern((String)null, "start-column");
        AssocVar = RT.var("clojure.core", "assoc");
        SeqVar = RT.var("clojure.core", "seq");
        MapvVar = RT.var("clojure.core", "mapv");
        IsSeqVar = RT.var("clojure.core", "seq?");
    }
    public WrapNonInteract() {
    }
    /// <summary>
    /// Applies MarkNonInteract to each move and returns a vector. mapv is eager, so every move is
    /// tagged before the call returns, and an empty or null moves argument yields an empty vector.
    /// </summary>
    public override object invoke(object rules, object moves){
        MarkNonInteract mark = new MarkNonInteract();
        mark.rules = rules;
        return ((IFn)MapvVar.getRawRoot()).invoke(((IObj)mark).withMeta((IPersistentMap)RT.map(LineKey,((int)264),ColumnKey,((int)10),SourceSpanKey,RT.map(StartLineKey,((int)264),StartColumnKey,((int)10),EndLineKey,((int)267),EndColumnKey,((int)19)))), moves);
    }
    public override bool HasArity(int i){
        if(i != 2)return false;
        return true;
    }
}

namespace a {
    public static class gd_expr_16 {
        public static void eval() {
            // Installs WrapNonInteract as the root of nornerio.gd/wrap-non-interact, with
            // arglists, doc and source-location metadata.
            Var v = RT.var("nornerio.gd", "wrap-non-interact");
            v.bindRoot(new WrapNonInteract());
            v.setMeta((IPersistentMap)RT.map(Keyword.intern((String)null, "arglists"),PersistentList.create(new Object[]{RT.vector(new Object[]{Symbol.intern((String)null, "rules"),Symbol.intern((String)null, "moves")})}),Keyword.intern((String)null, "doc"),"对可能的moves进行是否无需用户操作的标签，无需用户操作的 move ，加上字段kv [:act-type :non-interact]",Keyword.intern((String)null, "source-span"),RT.map(Keyword.intern((String)null, "start-line"),((int)261),Keyword.intern((String)null, "start-column"),((int)2),Keyword.intern((String)null, "end-line"),((int)268),Keyword.intern((String)null, "end-column"),((int)16)),Keyword.intern((String)null, "column"),((int)2),Keyword.intern((String)null, "line"),((int)261),Keyword.intern((String)null, "file"),"/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"));
        }
    }
    public static class gd_expr_17 {
        public static void eval() {
        }
    }
}

/// <summary>
/// Wraps one hand as a player map {:cards hand}, starting from an empty array map.
/// </summary>
public class CardsMap : clojure.lang.AFunction {
    internal static Keyword CardsKey;
    internal static Var AssocVar;
    static CardsMap() {
        CardsKey = Keyword.intern((String)null, "cards");
        AssocVar = RT.var("clojure.core", "assoc");
    }
    public CardsMap() {
    }
    public override object invoke(object i){
        return ((IFn)AssocVar.getRawRoot()).invoke(PersistentArrayMap.EMPTY,CardsKey,i);
    }
    public override bool HasArity(int i){
        if(i != 1)return false;
        return true;
    }
}
/// <summary>
/// Sorts one hand by calling sort-cards with the hand, false and Act. GameStateBuilder sets Act to
/// the level card number.
/// </summary>
public class SortCardsWith : clojure.lang.AFunction {
    internal static Var SortCardsVar;
    internal object Act;
    static SortCardsWith() {
        SortCardsVar = RT.var("nornerio.gd.combination", "sort-cards");
    }
    public SortCardsWith() {
    }
    public override object invoke(object i){
        return ((IFn)SortCardsVar.getRawRoot()).invoke(i, Magic.Constants.False, this.Act);
    }
    public override bool HasArity(int i){
        if(i != 1)return false;
        return true;
    }
}
/// <summary>
/// Builds the starting game state from a rules value. It extends the rules, deals or takes the
/// cards, sorts each hand, optionally records a flop card, and passes the resulting map to
/// map-&gt;GdGameState.
/// </summary>
public class GameStateBuilder : clojure.lang.AFunction {
    internal static Keyword DeclareLevelKey;
    internal static Keyword CustomStrCardsKey;
    internal static Keyword OnTurnKey;
    internal static Keyword EndKey;
    internal static Keyword PlayerCountKey;
    internal static Keyword DeckKey;
    internal static Keyword AdminPosKey;
    internal static Keyword RulesKey;
    internal static Keyword FlopCardKey;
    internal static Keyword NextActsKey;
    internal static Keyword CardsKey;
    internal static Keyword PlayersKey;
    internal static Keyword ShuffleKey;
    internal static Keyword FlopKey;
    internal static Keyword AssignStrCardsKey;
    internal static Keyword LevelCardNumKey;
    internal static Var MakeGameStateVar;
    internal static Var SortCardsVar;
    internal static Var FlopCardVar;
    internal static Var AssocVar;
    internal static Var FindUniversalCardsVar;
    internal static Var ExtendRulesVar;
    internal static Var SeqVar;
    internal static Var SetupHandsVar;
    internal static Var MapvVar;
    internal static Var MapVar;
    internal static Var IsSeqVar;
    internal static Var ShuffleVar;
    internal static Var AssignCardsVar;
    internal static Var AssocInVar;
    internal static Var DissocVar;
    static GameStateBuilder() {
        DeclareLevelKey = Keyword.intern((String)null, "declare-level");
        CustomStrCardsKey = Keyword.intern((String)null, "custom-str-cards");
        OnTurnKey = Keyword.intern((String)null, "on-turn");
        EndKey = Keyword.intern((String)null, "end?");
        PlayerCountKey = Keyword.intern((String)null, "player-count");
        DeckKey = Keyword.intern((String)null, "deck");
        AdminPosKey = Keyword.intern((String)null, "admin-pos");
        RulesKey = Keyword.intern((String)null, "rules");
        FlopCardKey = Keyword.intern((String)null, "flop-card");
        NextActsKey = Keyword.intern((String)null, "next-acts");
        CardsKey = Keyword.intern((String)null, "cards");
        PlayersKey = Keyword.intern((String)null, "players");
        ShuffleKey = Keyword.intern((String)null, "shuffle?");
        FlopKey = Keyword.intern((String)null, "flop?");
        AssignStrCardsKey = Keyword.intern((String)null, "assign-str-cards");
        LevelCardNumKey = Keyword.intern((String)null, "level-card-num");
        MakeGameStateVar = RT.var("nornerio.gd", "map->GdGameState");
        SortCardsVar = RT.var("nornerio.gd.combination", "sort-cards");
        FlopCardVar = RT.var("nornerio.gd", "flop-card");
        AssocVar = RT.var("clojure.core", "assoc");
        FindUniversalCardsVar = RT.var("nornerio.gd.combination", "find-universal-cards");
        ExtendRulesVar = RT.var("nornerio.gd.rulesets", "extend-rules");
        SeqVar = RT.var("clojure.core", "seq");
        SetupHandsVar = RT.var("nornerio.gd", "setup-hands");
        MapvVar = RT.var("clojure.core", "mapv");
        MapVar = RT.var("clojure.core", "map");
        IsSeqVar = RT.var("clojure.core", "seq?");
        ShuffleVar = RT.var("clojure.core", "shuffle");
        AssignCardsVar = RT.var("nornerio.gd.core", "assign-cards");
        AssocInVar = RT.var("clojure.core", "assoc-in");
        DissocVar = RT.var("clojure.core", "dissoc");
    }
    public GameStateBuilder() {
    }
    public override object invoke(object rules){
        // Rules are extended before destructuring, so every lookup below, and the rules stored in
        // the state, see the extended version.
        object extendedRules = ((IFn)ExtendRulesVar.getRawRoot()).invoke(rules);
        object isSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(extendedRules);
        object rulesMap = (isSeq is bool ? (bool)isSeq : (isSeq != null)) ?
            PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)extendedRules)) :
            extendedRules;
        object deck = RT.get(rulesMap, DeckKey);
        object player_count = RT.get(rulesMap, PlayerCountKey);
        object shuffle_ = RT.get(rulesMap, ShuffleKey);
        object cards_str = RT.get(rulesMap, AssignStrCardsKey);
        object admin_pos = RT.get(rulesMap, AdminPosKey);
        object flop_ = RT.get(rulesMap, FlopKey);
        object level_number = RT.get(rulesMap, LevelCardNumKey);
        // When :shuffle? is truthy, the deck is shuffled and passed to assign-cards with the
        // player count and :assign-str-cards. Otherwise the deck is used in its given order and
        // :assign-str-cards is ignored.
        object cards = ((shuffle_ is bool ? (bool)shuffle_ : (shuffle_ != null)))
            ? ((IFn)AssignCardsVar.getRawRoot()).invoke(((IFn)ShuffleVar.getRawRoot()).invoke(deck), player_count, cards_str)
            : deck;
        // Universal cards are found across the whole dealt card list before it is split into
        // hands.
        object universal_cards = ((IFn)FindUniversalCardsVar.getRawRoot()).invoke(rulesMap, cards);
        // setup-hands splits the card list into player_count hands. flop-card below receives these
        // hands before they are sorted.
        object hands = ((IFn)SetupHandsVar.getRawRoot()).invoke(cards, player_count);
        SortCardsWith sortCards = new SortCardsWith();
        sortCards.Act = level_number;
        // map sorts each hand lazily, and mapv then forces the result into a vector of {:cards
        // sorted-hand} maps. A vector is needed so the index-based assoc-in below can reach player
        // 0.
        object players = ((IFn)MapvVar.getRawRoot()).invoke(new CardsMap(), ((IFn)MapVar.getRawRoot()).invoke(sortCards, hands));
        // When :flop? is truthy, the result of flop-card is stored under :flop-card in the first
        // player's map, at path [0 :flop-card]. Other players are left unchanged.
        object players_state = ((flop_ is bool ? (bool)flop_ : (flop_ != null)))
            ? ((IFn)AssocInVar.getRawRoot()).invoke(players, RT.vector(new Object[]{0L, FlopCardKey}), ((IFn)FlopCardVar.getRawRoot()).invoke(hands, universal_cards))
            : players;
        // The stored rules drop :deck, :custom-str-cards and :assign-str-cards. :next-acts maps
        // the admin position to [:declare-level], :on-turn starts as an empty vector, and :end?
        // starts as false.
        return ((IFn)MakeGameStateVar.getRawRoot()).invoke((IPersistentMap)RT.map(RulesKey,((IFn)DissocVar.getRawRoot()).invoke(rulesMap,DeckKey,CustomStrCardsKey,AssignStrCardsKey),PlayersKey,players_state,NextActsKey,RT.map(admin_pos,RT.vector(new Object[]{DeclareLevelKey})),OnTurnKey,PersistentVector.EMPTY,EndKey,Magic.Constants.False));
    }
    public override bool HasArity(int i){
        if(i != 1)return false;
        return true;
    }
}
