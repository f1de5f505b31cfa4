/// <summary>
/// Defines functions of the nornerio.gd namespace as function objects, each paired with a small
/// static eval method that binds a fresh instance as the root of the named var and attaches
/// arglists, doc and source metadata. verify-act and verify-cards-on-hand check a requested act or
/// card set against the game state and pass the outcome to assert-ex. next-tribute-acts works out
/// which positions pay or refuse tribute. possible-moves, moves-from and sort-cards-in-move build
/// and normalize move maps. Library and game helpers are reached through vars read at call time,
/// and a map argument given as a flat key/value seq is first turned into a map.
/// </summary>
public class VerifyAct : clojure.lang.AFunction {
  internal static readonly clojure.lang.Keyword InvalidActKeyword;
  internal static readonly clojure.lang.Keyword PosKeyword;
  internal static readonly clojure.lang.Keyword ActKeyword;
  internal static readonly clojure.lang.Keyword AllowActsKeyword;
  internal static readonly clojure.lang.Keyword ReasonKeyword;
  internal static readonly clojure.lang.Var SetVar;
  internal static readonly clojure.lang.Var SeqVar;
  internal static readonly clojure.lang.Var IsSeqVar;
  internal static readonly clojure.lang.Var AssertExVar;
  /// <summary>
  /// allow-acts is called with state and a position; its result is used as the collection of acts
  /// permitted there, both here and in PossibleMoves.
  /// </summary>
  internal static readonly clojure.lang.Var AllowActsVar;

  /// <summary>
  /// Resolves each var once, when the type is first used; RT.var creates a var that does not exist
  /// yet, so load order is not forced here, but every call below reads getRawRoot at call time, so
  /// the vars must be bound by then and any later rebinding is picked up.
  /// </summary>
  static VerifyAct() {
    InvalidActKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "invalid-act");
    PosKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "pos");
    ActKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "act");
    AllowActsKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "allow-acts");
    ReasonKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "reason");
    SetVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "set");
    SeqVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "seq");
    IsSeqVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "seq?");
    AssertExVar = (clojure.lang.Var)clojure.lang.RT.var(
"nornerio.gd", "assert-ex");
    AllowActsVar = (clojure.lang.Var)clojure.lang.RT.var(
"nornerio.gd", "allow-acts");
  }

  public VerifyAct() {
  }

  /// <summary>
  /// Expects state plus a map, or a flat key/value seq, holding :pos and :act; checks whether act
  /// is among the acts allowed at pos and returns whatever assert-ex returns.
  /// </summary>
  public override object invoke(object state, object options) {
    object optionsValue = options;
    // Mirrors map destructuring: a seq such as (:pos 1 :act :play) becomes a hash map of those
    // pairs; any non-seq value, including nil, is used as is, and RT.get on nil yields nil for
    // both keys.
    object isOptionsSeq = (((clojure.lang.IFn)(object)IsSeqVar.getRawRoot()).invoke(optionsValue));
    object optionsMap = (((isOptionsSeq) is bool ? (bool)isOptionsSeq : (isOptionsSeq) != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)(object)SeqVar.getRawRoot()).invoke((clojure.lang.ISeq)optionsValue)) : optionsValue);
    object pos = (clojure.lang.RT.get(optionsMap, (object)PosKeyword));
    object act = (clojure.lang.RT.get(optionsMap, (object)ActKeyword));
    // The allowed acts are put in a set so it can be called as a lookup function; duplicates
    // collapse, and this same set is what the info map reports.
    object allowActs = (((clojure.lang.IFn)(object)SetVar.getRawRoot()).invoke(((clojure.lang.IFn)(object)AllowActsVar.getRawRoot()).invoke(state, pos)));
    // The set lookup returns act itself when present and nil otherwise, so the first argument is
    // truthy only for an allowed act that is neither nil nor false; e.g. allowed (:play
    // :pay-tribute) with act :play gives :play, with act :refuse-tribute gives nil. The info map
    // carries :reason :invalid-act plus pos, act and the allowed set.
    return ((clojure.lang.IFn)(object)AssertExVar.getRawRoot()).invoke(((clojure.lang.IFn)allowActs).invoke(act), (object)(clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(ReasonKeyword, InvalidActKeyword, PosKeyword, pos, ActKeyword, act, AllowActsKeyword, allowActs));
  }

  /// <summary>
  /// Only two-argument calls are accepted: the options come as one positional map, not as trailing
  /// rest arguments.
  /// </summary>
  public override bool HasArity(int i) {
    if (i!=2) {
      return false;
    }
    return true;
  }
}

namespace a {

  public static class gd_expr_40 {

    /// <summary>
    /// Finds or creates the var, replaces its root with a new VerifyAct, then replaces its whole
    /// metadata map, marking it private with arglists [state {:keys [pos act]}]; each run installs
    /// a fresh instance.
    /// </summary>
    public static void eval() {
      var __var = ((clojure.lang.Var)(clojure.lang.RT.var(
"nornerio.gd", "verify-act")));
      __var.bindRoot(new VerifyAct());
      __var.setMeta((clojure.lang.IPersistentMap)(clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(clojure.lang.Keyword.intern(null, "private"), true, clojure.lang.Keyword.intern(null, "arglists"), clojure.lang.PersistentList.create(new object[]{(clojure.lang.APersistentVector)clojure.lang.RT.vector(
(object)(clojure.lang.Symbol.intern(null, "state")), (clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(clojure.lang.Keyword.intern(null, "keys"), (clojure.lang.APersistentVector)clojure.lang.RT.vector((object)(clojure.lang.Symbol.intern(null, "pos")), (object)(clojure.lang.Symbol.intern(null, "act")))))}), clojure.lang.Keyword.intern(null, "doc"), "检查当前要执行的动作是否是被允许的", clojure.lang.Keyword.intern(null, "source-span"), (clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(clojure.lang.Keyword.intern(null, "start-line"), (object)519, clojure.lang.Keyword.intern(null, "start-column"), (object)2, clojure.lang.Keyword.intern(null, "end-line"), (object)523, clojure.lang.Keyword.intern(null, "end-column"), (object)87), clojure.lang.Keyword.intern(null, "column"), (object)2, clojure.lang.Keyword.intern(null, "line"), (object)519, clojure.lang.Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"));
    }

  }

}

/// <summary>
/// Checks that the given cards are in the hand of the player at a position, handing the result of
/// on-hand? to assert-ex.
/// </summary>
public class VerifyCardsOnHand : clojure.lang.AFunction {
  internal static readonly clojure.lang.Keyword ReasonKeyword;
  internal static readonly clojure.lang.Keyword CardsKeyword;
  internal static readonly clojure.lang.Keyword NotHaveCardsKeyword;
  internal static readonly clojure.lang.Keyword PlayersKeyword;
  internal static readonly clojure.lang.Var NthVar;
  internal static readonly clojure.lang.Var OnHandVar;
  internal static readonly clojure.lang.Var AssertExVar;

  static VerifyCardsOnHand() {
    ReasonKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "reason");
    CardsKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "cards");
    NotHaveCardsKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "not-have-cards");
    PlayersKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "players");
    NthVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "nth");
    OnHandVar = (clojure.lang.Var)clojure.lang.RT.var(
"nornerio.gd.core", "on-hand?");
    AssertExVar = (clojure.lang.Var)clojure.lang.RT.var(
"nornerio.gd", "assert-ex");
  }

  public VerifyCardsOnHand() {
  }

  /// <summary>
  /// pos is an index into the :players collection of state, so for a vector it must be an integer
  /// in range; if :players is missing, nth on nil gives nil and on-hand? receives nil as the hand.
  /// </summary>
  public override object invoke(object state, object pos, object cards) {
    // Reads (:cards (nth (:players state) pos)) and calls on-hand? with the requested cards first
    // and that hand second; the info map holds only :reason :not-have-cards, without the position
    // or the cards.
    return ((clojure.lang.IFn)(object)AssertExVar.getRawRoot()).invoke(((clojure.lang.IFn)(object)OnHandVar.getRawRoot()).invoke(cards, (((clojure.lang.IFn)(object)CardsKeyword).invoke(((clojure.lang.IFn)(object)NthVar.getRawRoot()).invoke(((clojure.lang.IFn)(object)PlayersKeyword).invoke(state), pos)))), (object)(clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(ReasonKeyword, NotHaveCardsKeyword));
  }

  public override bool HasArity(int i) {
    if (i!=3) {
      return false;
    }
    return true;
  }
}

namespace a {

  public static class gd_expr_41 {

    /// <summary>
    /// Same registration as verify-act: a new VerifyCardsOnHand becomes the root, with private
    /// metadata and arglists [state pos cards].
    /// </summary>
    public static void eval() {
      var __var = ((clojure.lang.Var)(clojure.lang.RT.var(
"nornerio.gd", "verify-cards-on-hand")));
      __var.bindRoot(new VerifyCardsOnHand());
      __var.setMeta((clojure.lang.IPersistentMap)(clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(clojure.lang.Keyword.intern(null, "private"), true, clojure.lang.Keyword.intern(null, "arglists"), clojure.lang.PersistentList.create(new object[]{(clojure.lang.APersistentVector)clojure.lang.RT.vector(
(object)(clojure.lang.Symbol.intern(null, "state")), (object)(clojure.lang.Symbol.intern(null, "pos")), (object)(clojure.lang.Symbol.intern(null, "cards")))}), clojure.lang.Keyword.intern(null, "doc"), "检查当前要执行的牌是否在手上", clojure.lang.Keyword.intern(null, "source-span"), (clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(clojure.lang.Keyword.intern(null, "start-line"), (object)525, clojure.lang.Keyword.intern(null, "start-column"), (object)2, clojure.lang.Keyword.intern(null, "end-line"), (object)528, clojure.lang.Keyword.intern(null, "end-column"), (object)102), clojure.lang.Keyword.intern(null, "column"), (object)2, clojure.lang.Keyword.intern(null, "line"), (object)525, clojure.lang.Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"));
    }

  }

  public static class gd_expr_42 {

    public static void eval() {
    }

  }

}

/// <summary>
/// Turns one position into a [pos [:pay-tribute]] pair, which into treats as a map entry when
/// NextTributeActs builds its result.
/// </summary>
public class AppendPayTribute : clojure.lang.AFunction {
  internal static readonly clojure.lang.Keyword PayTributeKeyword;
  internal static readonly clojure.lang.Var VectorVar;

  static AppendPayTribute() {
    PayTributeKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "pay-tribute");
    VectorVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "vector");
  }

  public AppendPayTribute() {
  }

  /// <summary>
  /// Example: pos 2 gives [2 [:pay-tribute]], which becomes the entry 2 -&gt; [:pay-tribute].
  /// </summary>
  public override object invoke(object pos) {
    return ((clojure.lang.IFn)(object)VectorVar.getRawRoot()).invoke(pos, (object)(clojure.lang.APersistentVector)clojure.lang.RT.vector((object)(PayTributeKeyword)));
  }

  public override bool HasArity(int i) {
    if (i!=1) {
      return false;
    }
    return true;
  }
}

/// <summary>
/// Computes the next tribute acts as a map from a key to a vector of acts: each paying position
/// gets [:pay-tribute], or, when refuse-tribute? holds, only the admin position gets
/// [:refuse-tribute].
/// </summary>
public class NextTributeActs : clojure.lang.AFunction {
  internal static readonly clojure.lang.Keyword PreFinishOrdersKeyword;
  internal static readonly clojure.lang.Keyword AdminPosKeyword;
  internal static readonly clojure.lang.Keyword RefuseTributeKeyword;
  internal static readonly clojure.lang.Keyword CampsKeyword;
  internal static readonly clojure.lang.Keyword RulesKeyword;
  internal static readonly clojure.lang.Keyword CurrCampKeyword;
  internal static readonly clojure.lang.Keyword PlayersKeyword;
  internal static readonly clojure.lang.Keyword PayTributeKeyword;
  internal static readonly clojure.lang.Keyword ProgressKeyword;
  internal static readonly clojure.lang.Var IntoVar;
  internal static readonly clojure.lang.Var OtherCampVar;
  internal static readonly clojure.lang.Var SeqVar;
  internal static readonly clojure.lang.Var MapVar;
  internal static readonly clojure.lang.Var VectorVar;
  internal static readonly clojure.lang.Var LastFinishPosVar;
  internal static readonly clojure.lang.Var IsSeqVar;
  internal static readonly clojure.lang.Var DoubleDownVar;
  internal static readonly clojure.lang.Var RefuseTributeVar;

  static NextTributeActs() {
    PreFinishOrdersKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "pre-finish-orders");
    AdminPosKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "admin-pos");
    RefuseTributeKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "refuse-tribute");
    CampsKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "camps");
    RulesKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "rules");
    CurrCampKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "curr-camp");
    PlayersKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "players");
    PayTributeKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "pay-tribute");
    ProgressKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "progress");
    IntoVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "into");
    OtherCampVar = (clojure.lang.Var)clojure.lang.RT.var(
"nornerio.gd.core", "other-camp");
    SeqVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "seq");
    MapVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "map");
    VectorVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "vector");
    LastFinishPosVar = (clojure.lang.Var)clojure.lang.RT.var(
"nornerio.gd.core", "last-finish-pos");
    IsSeqVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "seq?");
    DoubleDownVar = (clojure.lang.Var)clojure.lang.RT.var(
"nornerio.gd.core", "double-down?");
    RefuseTributeVar = (clojure.lang.Var)clojure.lang.RT.var(
"nornerio.gd.core", "refuse-tribute?");
  }

  public NextTributeActs() {
  }

  /// <summary>
  /// Destructures three levels: state gives :rules and :players, rules gives :camps, :progress and
  /// :admin-pos, and progress gives :curr-camp and :pre-finish-orders; each level accepts a map or
  /// a key/value seq, and a missing level yields nil for its keys.
  /// </summary>
  public override object invoke(object state) {
    object stateValue = state;
    object isStateSeq = (((clojure.lang.IFn)(object)IsSeqVar.getRawRoot()).invoke(stateValue));
    object stateMap = (((isStateSeq) is bool ? (bool)isStateSeq : (isStateSeq) != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)(object)SeqVar.getRawRoot()).invoke((clojure.lang.ISeq)stateValue)) : stateValue);
    object rules = (clojure.lang.RT.get(stateMap, (object)RulesKeyword));
    object players = (clojure.lang.RT.get(stateMap, (object)PlayersKeyword));
    object rulesValue = (rules);
    object isRulesSeq = (((clojure.lang.IFn)(object)IsSeqVar.getRawRoot()).invoke(rulesValue));
    object rulesMap = (((isRulesSeq) is bool ? (bool)isRulesSeq : (isRulesSeq) != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)(object)SeqVar.getRawRoot()).invoke((clojure.lang.ISeq)rulesValue)) : rulesValue);
    object camps = (clojure.lang.RT.get(rulesMap, (object)CampsKeyword));
    object progress = (clojure.lang.RT.get(rulesMap, (object)ProgressKeyword));
    object adminPos = (clojure.lang.RT.get(rulesMap, (object)AdminPosKeyword));
    object progressValue = (progress);
    object isProgressSeq = (((clojure.lang.IFn)(object)IsSeqVar.getRawRoot()).invoke(progressValue));
    object progressMap = (((isProgressSeq) is bool ? (bool)isProgressSeq : (isProgressSeq) != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)(object)SeqVar.getRawRoot()).invoke((clojure.lang.ISeq)progressValue)) : progressValue);
    object currCamp = (clojure.lang.RT.get(progressMap, (object)CurrCampKeyword));
    object preFinishOrders = (clojure.lang.RT.get(progressMap, (object)PreFinishOrdersKeyword));
    // double-down? is given the previous finishing orders and the current camp, and its answer
    // picks which rule supplies the paying positions.
    object doubleDown = (((clojure.lang.IFn)(object)DoubleDownVar.getRawRoot()).invoke(preFinishOrders, currCamp));
    // When it is truthy the payers are all positions other-camp returns for camps and curr-camp;
    // otherwise a one-element vector holds the position last-finish-pos reports, e.g. [3] if it
    // reports 3. Only nil and false take the else branch.
    object tributePositions = (((doubleDown) is bool ? (bool)doubleDown : (doubleDown) != null) ? ((clojure.lang.IFn)(object)OtherCampVar.getRawRoot()).invoke(camps, currCamp) : (object)(clojure.lang.APersistentVector)clojure.lang.RT.vector((object)(((clojure.lang.IFn)(object)LastFinishPosVar.getRawRoot()).invoke(preFinishOrders))));
    // refuse-tribute? sees the players and the whole list of payers at once, so one decision
    // covers all of them.
    object refuseTribute = (((clojure.lang.IFn)(object)RefuseTributeVar.getRawRoot()).invoke(players, tributePositions));
    // Refusal returns {admin-pos [:refuse-tribute]}, keyed by admin-pos rather than by a payer.
    // Otherwise the pairs are poured into an empty map: payers [0 2] give {0 [:pay-tribute], 2
    // [:pay-tribute]}; a repeated position keeps one entry and an empty list gives {}.
    return (((refuseTribute) is bool ? (bool)refuseTribute : (refuseTribute) != null) ? (object)(clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(adminPos, (clojure.lang.APersistentVector)clojure.lang.RT.vector((object)(RefuseTributeKeyword))) : (object)((clojure.lang.IFn)(object)IntoVar.getRawRoot()).invoke((object)clojure.lang.PersistentArrayMap.EMPTY, (object)((clojure.lang.IFn)(object)MapVar.getRawRoot()).invoke((object)new AppendPayTribute(), tributePositions)));
  }

  public override bool HasArity(int i) {
    if (i!=1) {
      return false;
    }
    return true;
  }
}

namespace a {

  public static class gd_expr_43 {

    /// <summary>
    /// Registers next-tribute-acts without the private flag the verify functions carry, with
    /// arglists [{:keys [rules players]}].
    /// </summary>
    public static void eval() {
      var __var = ((clojure.lang.Var)(clojure.lang.RT.var(
"nornerio.gd", "next-tribute-acts")));
      __var.bindRoot(new NextTributeActs());
      __var.setMeta((clojure.lang.IPersistentMap)(clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(clojure.lang.Keyword.intern(null, "arglists"), clojure.lang.PersistentList.create(new object[]{(clojure.lang.APersistentVector)clojure.lang.RT.vector(
(object)(clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(clojure.lang.Keyword.intern(null, "keys"), (clojure.lang.APersistentVector)clojure.lang.RT.vector((object)(clojure.lang.Symbol.intern(null, "rules")), (object)(clojure.lang.Symbol.intern(null, "players")))))}), clojure.lang.Keyword.intern(null, "doc"), "下一步要进贡相关的acts, 包括进贡 :pay-tribute 和抗贡 :refuse-tribute", clojure.lang.Keyword.intern(null, "source-span"), (clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(clojure.lang.Keyword.intern(null, "start-line"), (object)539, clojure.lang.Keyword.intern(null, "start-column"), (object)2, clojure.lang.Keyword.intern(null, "end-line"), (object)550, clojure.lang.Keyword.intern(null, "end-column"), (object)25), clojure.lang.Keyword.intern(null, "column"), (object)2, clojure.lang.Keyword.intern(null, "line"), (object)539, clojure.lang.Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"));
    }

  }

}

/// <summary>
/// Closure used by PossibleMoves: one act in, and out come the moves act-available-moves reports
/// for that act, with the other four arguments taken from fields.
/// </summary>
public class AvailableMovesForAct : clojure.lang.AFunction {
  internal static readonly clojure.lang.Var AvailableMovesVar;
  /// <summary>
  /// These four fields are filled by PossibleMoves right after construction and must be set before
  /// invoke; unset fields reach act-available-moves as null.
  /// </summary>
  internal object state;
  internal object pos;
  internal object IsRobot;
  internal object MatchCards;

  static AvailableMovesForAct() {
    AvailableMovesVar = (clojure.lang.Var)clojure.lang.RT.var(
"nornerio.gd", "act-available-moves");
  }

  public AvailableMovesForAct() {
  }

  public override object invoke(object act) {
    // Arguments go in the order state, pos, act, robot flag, match-cards flag.
    return ((clojure.lang.IFn)(object)AvailableMovesVar.getRawRoot()).invoke(state, pos, act, IsRobot, MatchCards);
  }

  public override bool HasArity(int i) {
    if (i!=1) {
      return false;
    }
    return true;
  }
}

/// <summary>
/// Variadic function: state and pos are required, and up to two optional trailing values give the
/// robot and match-cards flags; any further values are ignored.
/// </summary>
public class PossibleMoves : clojure.lang.RestFn {
  internal static readonly clojure.lang.Keyword StartLineKeyword;
  internal static readonly clojure.lang.Keyword SourceSpanKeyword;
  internal static readonly clojure.lang.Keyword EndColumnKeyword;
  internal static readonly clojure.lang.Keyword ColumnKeyword;
  internal static readonly clojure.lang.Keyword LineKeyword;
  internal static readonly clojure.lang.Keyword EndLineKeyword;
  internal static readonly clojure.lang.Keyword StartColumnKeyword;
  internal static readonly clojure.lang.Var MapcatVar;
  internal static readonly clojure.lang.Var AvailableMovesVar;
  internal static readonly clojure.lang.Var NthVar;
  internal static readonly clojure.lang.Var AllowActsVar;

  static PossibleMoves() {
    StartLineKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "start-line");
    SourceSpanKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "source-span");
    EndColumnKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "end-column");
    ColumnKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "column");
    LineKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "line");
    EndLineKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "end-line");
    StartColumnKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "start-column");
    MapcatVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "mapcat");
    AvailableMovesVar = (clojure.lang.Var)clojure.lang.RT.var(
"nornerio.gd", "act-available-moves");
    NthVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "nth");
    AllowActsVar = (clojure.lang.Var)clojure.lang.RT.var(
"nornerio.gd", "allow-acts");
  }

  public PossibleMoves() {
  }

  /// <summary>
  /// options is the rest-argument seq built by RestFn, or null when only state and pos are passed.
  /// </summary>
  public object invokeTyped(object state, object pos, clojure.lang.ISeq options) {
    object optionsValue = options;
    // nth with a nil default yields nil for a missing slot and also when options is null, so
    // (possible-moves s 1) runs with both flags nil and (possible-moves s 1 true) sets only the
    // robot flag.
    object robot = (((clojure.lang.IFn)(object)NthVar.getRawRoot()).invoke(optionsValue, 0L, null));
    object matchCards = (((clojure.lang.IFn)(object)NthVar.getRawRoot()).invoke(optionsValue, 1L, null));
    // The allowed acts for this position drive the result: their order sets the order of the
    // joined moves, and an empty or nil list gives an empty sequence.
    object allowActs = (((clojure.lang.IFn)(object)AllowActsVar.getRawRoot()).invoke(state, pos));
    clojure.lang.IFn mapcat = ((clojure.lang.IFn)(object)MapcatVar.getRawRoot());
    // A new closure per call captures this call's state, pos and flags, so separate calls never
    // share them.
    AvailableMovesForAct movesForAct = new AvailableMovesForAct();
    movesForAct.state = state;
    movesForAct.pos = pos;
    movesForAct.IsRobot = robot;
    movesForAct.MatchCards = matchCards;
    // withMeta attaches source-position metadata to the closure before it is passed on; mapcat
    // calls it for each allowed act and joins the returned move collections, e.g. acts (:play
    // :pay-tribute) give the :play moves followed by the :pay-tribute moves.
    return mapcat.invoke(((clojure.lang.IObj)(movesForAct )).withMeta((clojure.lang.IPersistentMap)(clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(LineKeyword, 556, ColumnKeyword, 14, SourceSpanKeyword, (clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(StartLineKeyword, 556, StartColumnKeyword, 14, EndLineKeyword, 556, EndColumnKeyword, 79))), allowActs);
  }

  /// <summary>
  /// RestFn routes every call with two or more arguments here; the trailing arguments arrive packed
  /// as one seq (null when there are none) and are cast for invokeTyped.
  /// </summary>
  public override object doInvoke(object state, object pos, object options) {
    return invokeTyped(state, pos, (clojure.lang.ISeq)options);
  }

  /// <summary>
  /// Together with getRequiredArity this declares two arguments as the minimum, with no upper
  /// bound.
  /// </summary>
  public override bool HasArity(int i) {
    if (i>=2) {
      return true;
    }
    return false;
  }

  public override int getRequiredArity() {
    return 2;
  }
}

namespace a {

  public static class gd_expr_44 {

    /// <summary>
    /// Registers possible-moves, not private, with arglists [state pos &amp; [robot?
    /// match-cards?]].
    /// </summary>
    public static void eval() {
      var __var = ((clojure.lang.Var)(clojure.lang.RT.var(
"nornerio.gd", "possible-moves")));
      __var.bindRoot(new PossibleMoves());
      __var.setMeta((clojure.lang.IPersistentMap)(clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(clojure.lang.Keyword.intern(null, "arglists"), clojure.lang.PersistentList.create(new object[]{(clojure.lang.APersistentVector)clojure.lang.RT.vector(
(object)(clojure.lang.Symbol.intern(null, "state")), (object)(clojure.lang.Symbol.intern(null, "pos")), (object)(clojure.lang.Symbol.intern(null, "&")), (object)(clojure.lang.APersistentVector)clojure.lang.RT.vector((object)(clojure.lang.Symbol.intern(null, "robot?")), (object)(clojure.lang.Symbol.intern(null, "match-cards?"))))}), clojure.lang.Keyword.intern(null, "doc"), "指定位置可能的move操作", clojure.lang.Keyword.intern(null, "source-span"), (clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(clojure.lang.Keyword.intern(null, "start-line"), (object)552, clojure.lang.Keyword.intern(null, "start-column"), (object)2, clojure.lang.Keyword.intern(null, "end-line"), (object)557, clojure.lang.Keyword.intern(null, "end-column"), (object)20), clojure.lang.Keyword.intern(null, "column"), (object)2, clojure.lang.Keyword.intern(null, "line"), (object)552, clojure.lang.Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"));
    }

  }

}

/// <summary>
/// Tags a move map as a :play act by assoc; an existing :act is overwritten and all other keys are
/// kept.
/// </summary>
public class MarkAsPlay : clojure.lang.AFunction {
  internal static readonly clojure.lang.Keyword ActKeyword;
  internal static readonly clojure.lang.Keyword PlayKeyword;
  internal static readonly clojure.lang.Var AssocVar;

  static MarkAsPlay() {
    ActKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "act");
    PlayKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "play");
    AssocVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "assoc");
  }

  public MarkAsPlay() {
  }

  /// <summary>
  /// Example: {:cards [c1 c2]} becomes {:cards [c1 c2] :act :play}.
  /// </summary>
  public override object invoke(object move) {
    return ((clojure.lang.IFn)(object)AssocVar.getRawRoot()).invoke(move, (object)(ActKeyword), (object)(PlayKeyword));
  }

  public override bool HasArity(int i) {
    if (i!=1) {
      return false;
    }
    return true;
  }
}

/// <summary>
/// Lists leading moves for a set of cards: find-combi-matches, given the rules and the cards,
/// yields the matches, and each is tagged with :act :play.
/// </summary>
public class MovesFrom : clojure.lang.AFunction {
  internal static readonly clojure.lang.Keyword ActKeyword;
  internal static readonly clojure.lang.Keyword RulesKeyword;
  internal static readonly clojure.lang.Keyword PlayKeyword;
  internal static readonly clojure.lang.Var FindCombiMatchesVar;
  internal static readonly clojure.lang.Var AssocVar;
  internal static readonly clojure.lang.Var SeqVar;
  internal static readonly clojure.lang.Var MapVar;
  internal static readonly clojure.lang.Var IsSeqVar;

  static MovesFrom() {
    ActKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "act");
    RulesKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "rules");
    PlayKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "play");
    FindCombiMatchesVar = (clojure.lang.Var)clojure.lang.RT.var(
"nornerio.gd.combination", "find-combi-matches");
    AssocVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "assoc");
    SeqVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "seq");
    MapVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "map");
    IsSeqVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "seq?");
  }

  public MovesFrom() {
  }

  /// <summary>
  /// Only :rules is read from state, which may be a map or a key/value seq.
  /// </summary>
  public override object invoke(object state, object cards) {
    object stateValue = state;
    object isStateSeq = (((clojure.lang.IFn)(object)IsSeqVar.getRawRoot()).invoke(stateValue));
    object stateMap = (((isStateSeq) is bool ? (bool)isStateSeq : (isStateSeq) != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)(object)SeqVar.getRawRoot()).invoke((clojure.lang.ISeq)stateValue)) : stateValue);
    object rules = (clojure.lang.RT.get(stateMap, (object)RulesKeyword));
    // find-combi-matches runs during this call, while map returns a lazy sequence, so MarkAsPlay
    // is applied as the result is consumed; no matches give an empty sequence.
    return ((clojure.lang.IFn)(object)MapVar.getRawRoot()).invoke((object)(new MarkAsPlay()), (((clojure.lang.IFn)(object)FindCombiMatchesVar.getRawRoot()).invoke(rules, cards)));
  }

  public override bool HasArity(int i) {
    if (i!=2) {
      return false;
    }
    return true;
  }
}

namespace a {

  public static class gd_expr_45 {

    public static void eval() {
      var __var = ((clojure.lang.Var)(clojure.lang.RT.var(
"nornerio.gd", "moves-from")));
      // Registers moves-from, not private, with arglists [{:keys [rules]} cards].
      __var.bindRoot(new MovesFrom());
      __var.setMeta((clojure.lang.IPersistentMap)(clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(clojure.lang.Keyword.intern(null, "arglists"), clojure.lang.PersistentList.create(new object[]{(clojure.lang.APersistentVector)clojure.lang.RT.vector(
(object)(clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(clojure.lang.Keyword.intern(null, "keys"), (clojure.lang.APersistentVector)clojure.lang.RT.vector((object)(clojure.lang.Symbol.intern(null, "rules")))), (object)(clojure.lang.Symbol.intern(null, "cards")))}), clojure.lang.Keyword.intern(null, "doc"), "给定一组牌，不用考虑当前牌桌上打出的是什么牌，计算所有的合法牌型组合相应的move操作，相当于领出牌时可能的move计算\n  当前只支持 :play 动作的move", clojure.lang.Keyword.intern(null, "source-span"), (clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(clojure.lang.Keyword.intern(null, "start-line"), (object)559, clojure.lang.Keyword.intern(null, "start-column"), (object)2, clojure.lang.Keyword.intern(null, "end-line"), (object)564, clojure.lang.Keyword.intern(null, "end-column"), (object)37), clojure.lang.Keyword.intern(null, "column"), (object)2, clojure.lang.Keyword.intern(null, "line"), (object)559, clojure.lang.Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"));
    }

  }

}

/// <summary>
/// Returns a move whose :cards are reordered by sort-cards-with-type, using the move's :combi-type
/// and its :replace mapping; any move that is not a :play move with a :cards key comes back as
/// given.
/// </summary>
public class SortCardsInMove : clojure.lang.AFunction {
  internal static readonly clojure.lang.Keyword ReplaceKeyword;
  internal static readonly clojure.lang.Keyword AsCardsKeyword;
  internal static readonly clojure.lang.Keyword ActKeyword;
  internal static readonly clojure.lang.Keyword CombiTypeKeyword;
  internal static readonly clojure.lang.Keyword CardsKeyword;
  internal static readonly clojure.lang.Keyword PlayKeyword;
  internal static readonly clojure.lang.Var ConcatVar;
  internal static readonly clojure.lang.Var DisjVar;
  internal static readonly clojure.lang.Var ContainsVar;
  internal static readonly clojure.lang.Var AssocVar;
  internal static readonly clojure.lang.Var KeysVar;
  internal static readonly clojure.lang.Var ValsVar;
  internal static readonly clojure.lang.Var SetVar;
  internal static readonly clojure.lang.Var SortCardsWithTypeVar;
  internal static readonly clojure.lang.Var SeqVar;
  internal static readonly clojure.lang.Var EqualsVar;
  internal static readonly clojure.lang.Var IsSeqVar;
  internal static readonly clojure.lang.Var ApplyVar;
  internal static readonly clojure.lang.Var VecVar;

  static SortCardsInMove() {
    ReplaceKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "replace");
    AsCardsKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "as-cards");
    ActKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "act");
    CombiTypeKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "combi-type");
    CardsKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "cards");
    PlayKeyword = (clojure.lang.Keyword)clojure.lang.Keyword.intern(null, "play");
    ConcatVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "concat");
    DisjVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "disj");
    ContainsVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "contains?");
    AssocVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "assoc");
    KeysVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "keys");
    ValsVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "vals");
    SetVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "set");
    SortCardsWithTypeVar = (clojure.lang.Var)clojure.lang.RT.var(
"nornerio.gd.combination", "sort-cards-with-type");
    SeqVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "seq");
    EqualsVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "=");
    IsSeqVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "seq?");
    ApplyVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "apply");
    VecVar = (clojure.lang.Var)clojure.lang.RT.var(
"clojure.core", "vec");
  }

  public SortCardsInMove() {
  }

  public override object invoke(object moveArg) {
    object moveValue = moveArg;
    object isMoveSeq = (((clojure.lang.IFn)(object)IsSeqVar.getRawRoot()).invoke(moveValue));
    // When moveArg is a seq it is first turned into a map, and that map, not the original seq, is
    // what every return path hands back.
    object moveMap = (((isMoveSeq) is bool ? (bool)isMoveSeq : (isMoveSeq) != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)(object)SeqVar.getRawRoot()).invoke((clojure.lang.ISeq)moveValue)) : moveValue);
    object move = (moveMap);
    object act = (clojure.lang.RT.get(moveMap, (object)ActKeyword));
    object combiType = (clojure.lang.RT.get(moveMap, (object)CombiTypeKeyword));
    object cards = (clojure.lang.RT.get(moveMap, (object)CardsKeyword));
    // :replace is used as a map whose keys are taken out of the card set and whose values are
    // added in their place; nil means nothing is replaced.
    object replace = (clojure.lang.RT.get(moveMap, (object)ReplaceKeyword));
    object isPlay = (((clojure.lang.IFn)(object)EqualsVar.getRawRoot()).invoke(act, (object)(PlayKeyword)));
    object isPlayValue = (isPlay);
    // Mirrors (and (= act :play) (contains? move :cards)): a non-play act gives false, a play move
    // without a :cards key gives false from contains?, and only both together lead to sorting; a
    // :cards key whose value is nil still passes.
    object shouldSort = ((isPlay) is bool ? (bool)isPlayValue : (isPlayValue) != null) ? (object)(((clojure.lang.IFn)(object)ContainsVar.getRawRoot()).invoke(move, (object)(CardsKeyword))) : (object)(isPlay);
    object result;
    // A falsy value (nil or false) means nothing to sort, so the move is returned unchanged.
    if (!((shouldSort) is bool ? (bool)shouldSort : (shouldSort) != null)) {
      result = (move);
    } else {
      // as-cards is the card set with every replaced card removed, followed by the replacement
      // values: cards [a b c] with replace {c x} give the set minus c, then x, e.g. (a b x) in set
      // order. Building the set drops repeated cards, and with replace nil only the set's elements
      // remain.
      object asCards = (((clojure.lang.IFn)(object)ConcatVar.getRawRoot()).invoke(((clojure.lang.IFn)(object)ApplyVar.getRawRoot()).invoke(DisjVar.getRawRoot(), (((clojure.lang.IFn)(object)SetVar.getRawRoot()).invoke(cards)), (((clojure.lang.IFn)(object)KeysVar.getRawRoot()).invoke(replace))), (((clojure.lang.IFn)(object)ValsVar.getRawRoot()).invoke(replace))));
      // sort-cards-with-type gets combi-type, cards, as-cards and replace in one map; only the
      // :cards entry of its result is kept and turned into a vector, so a result without :cards
      // becomes [].
      object sortedCards = (((clojure.lang.IFn)(object)VecVar.getRawRoot()).invoke(((((clojure.lang.IFn)(object)CardsKeyword))).invoke(((clojure.lang.IFn)(object)SortCardsWithTypeVar.getRawRoot()).invoke((clojure.lang.APersistentMap)(object)clojure.lang.RT.mapUniqueKeys(CombiTypeKeyword, combiType, CardsKeyword, cards, AsCardsKeyword, asCards, ReplaceKeyword, replace)))));
      // Only :cards is replaced; :act, :combi-type, :replace and any other keys stay as they were.
      result = (((clojure.lang.IFn)(object)AssocVar.getRawRoot()).invoke(move, (object)(CardsKeyword), sortedCards));
    }
    return result;
  }

  public override bool HasArity(int i) {
    if (i!=1) {
      return false;
    }
    return true;
  }
}

namespace a {

  public static class gd_expr_46 {

    public static void eval() {
      var __var = ((clojure.lang.Var)(clojure.lang.RT.var(
"nornerio.gd", "sort-cards-in-move")));
      // Registers sort-cards-in-move, not private, with arglists that destructure act, combi-type,
      // cards and replace and also bind the whole map as move.
      __var.bindRoot(new SortCardsInMove());
      __var.setMeta((clojure.lang.IPersistentMap)(clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(clojure.lang.Keyword.intern(null, "arglists"), clojure.lang.PersistentList.create(new object[]{(clojure.lang.APersistentVector)clojure.lang.RT.vector(
(object)(clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(clojure.lang.Keyword.intern(null, "keys"), (clojure.lang.APersistentVector)clojure.lang.RT.vector(
(object)(clojure.lang.Symbol.intern(null, "act")), (object)(clojure.lang.Symbol.intern(null, "combi-type")), (object)(clojure.lang.Symbol.intern(null, "cards")), (object)(clojure.lang.Symbol.intern(null, "replace"))), clojure.lang.Keyword.intern(null, "as"), (clojure.lang.Symbol.intern(null, "move"))))}), clojure.lang.Keyword.intern(null, "doc"), "对move中的cards进行排序，返回新的move", clojure.lang.Keyword.intern(null, "source-span"), (clojure.lang.APersistentMap)clojure.lang.RT.mapUniqueKeys(clojure.lang.Keyword.intern(null, "start-line"), (object)566, clojure.lang.Keyword.intern(null, "start-column"), (object)2, clojure.lang.Keyword.intern(null, "end-line"), (object)575, clojure.lang.Keyword.intern(null, "end-column"), (object)11), clojure.lang.Keyword.intern(null, "column"), (object)2, clojure.lang.Keyword.intern(null, "line"), (object)566, clojure.lang.Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"));
    }

  }

}
