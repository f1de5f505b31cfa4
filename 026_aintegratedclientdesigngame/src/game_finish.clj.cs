/*
 * Loads the game-finish namespace: it switches into it, refers `clojure.core`, records it in
 * `*loaded-libs*`, then defines its vars. `game-result-timelines` and `on-new-game-finish-done`
 * are multimethods that dispatch on `:design/showing-game-type`, and `:gd` methods are added to
 * each. For that game type, the first builds a result timeline whose trigger activates a 3D text
 * result hyperlink, and the second turns the same hyperlink off. `score->rank` turns a sequence of
 * scores into each position's rank. The helper function classes are built fresh at each call site
 * and passed into `clojure.core` sequence functions; apart from `RankedResultMapper` they hold no
 * state of their own.
 */
using clojure.lang;
using System.Collections;
using System;

public static class GameFinishBootstrap
{
  /// <summary>
  /// Runs the load steps in a fixed order. The multimethod definitions must be evaluated before the
  /// steps that call `addMethod` on them.
  /// </summary>
  public static void Initialize()
  {
    // Enters the namespace, refers `clojure.core` into it and registers it as loaded.
    a.integrated_client.design.game.game_flow_expr_0.eval();

    a.integrated_client.design.game.game_flow.game_finish_expr_0.eval();

    a.integrated_client.design.game.game_flow.game_finish_expr_1.eval();

    // Depends on steps 0 and 1 of the game-finish sequence having bound the multimethod roots,
    // because it casts the var's root straight to `MultiFn`.
    a.integrated_client.design.game.game_flow.game_finish_expr_2.eval();

    a.integrated_client.design.game.game_flow.game_finish_expr_3.eval();

    a.integrated_client.design.game.game_flow.game_finish_expr_4.eval();

    a.integrated_client.design.game.game_flow.game_finish_expr_5.eval();

    a.integrated_client.design.game.game_flow.game_finish_expr_6.eval();

    a.integrated_client.design.game.game_flow.game_finish_expr_7.eval();

    a.integrated_client.design.game.game_flow.game_finish_expr_8.eval();
  }
}

/// <summary>
/// Zero-argument function that refers every public `clojure.core` var into the current namespace,
/// which `in-ns` has just set.
/// </summary>
public class CoreReferFunction
  : AFunction
{
  internal static Var CoreReferVar;

  static CoreReferFunction()
  {
    CoreReferVar = RT.var("clojure.core", "refer");
  }

  public override object invoke()
  {
    // Pushes an empty binding frame so the refer runs in its own frame. The `finally` pops it,
    // which keeps the thread's binding stack balanced even if `refer` throws.
    Var.pushThreadBindings((Associative)PersistentArrayMap.EMPTY);
    try
    {
      ((IFn)CoreReferVar.getRawRoot()).invoke(Symbol.intern(null, "clojure.core"));
      return null;
    }
    finally
    {
      Var.popThreadBindings();
    }
  }

  /// <summary>
  /// Only the zero-argument call is supported; every other arity reports false.
  /// </summary>
  public override bool HasArity(int arity)
  {
    if (arity != 0) {
      return false;
    }
    return true;
  }
}

/// <summary>
/// Zero-argument function that adds the namespace symbol to the `*loaded-libs*` ref with `commute`
/// and `conj`.
/// </summary>
public class GameFinishLoadedLibsRegistrar
  : AFunction
{
  internal static Var ConjVar;
  internal static Var CommuteVar;
  internal static Var DerefVar;

  static GameFinishLoadedLibsRegistrar()
  {
    ConjVar = RT.var("clojure.core", "conj");
    CommuteVar = RT.var("clojure.core", "commute");
    DerefVar = RT.var("clojure.core", "deref");
  }

  public override object invoke()
  {
    // `commute` needs a running transaction, so this function is only meant to run through
    // `LockingTransaction.runInTransaction`. Calling it directly would throw.
    return

      ((IFn)CommuteVar.getRawRoot()).invoke(((IFn)DerefVar.getRawRoot()).invoke(RT.var("clojure.core",

      "*loaded-libs*")), ConjVar.getRawRoot(),

      Symbol.intern(null, "nornerio.integrated-client.design.game.game-flow.game-finish"));
  }

  public override bool HasArity(int arity)
  {
    if (arity != 0) {
      return false;
    }
    return true;
  }
}

namespace a.integrated_client.design.game
{
  public static class game_flow_expr_0
  {
    public static void eval()
    {
      ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(
        Symbol.intern(null, "nornerio.integrated-client.design.game.game-flow.game-finish"));

      ((IFn)new CoreReferFunction())
        .invoke();
      // Registration is skipped only when the namespace being loaded is `clojure.core` itself. The
      // two symbols differ here, so registration always happens.
      if (!Symbol.intern(null, "nornerio.integrated-client.design.game.game-flow.game-finish")
        .Equals((object)Symbol.intern(null, "clojure.core")))
      {
        // Wraps the registrar in a transaction because it updates a ref.
        LockingTransaction.runInTransaction((IFn)new GameFinishLoadedLibsRegistrar());
      }
    }
  }

  namespace game_flow
  {
    public static class game_finish_expr_0
    {
      public static void eval()
      {
        Var timelinesVar = RT.var("nornerio.integrated-client.design.game.game-flow.game-finish", "game-result-timelines");
        timelinesVar.setMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys(new object[] {
          Keyword.intern(null, "file"),

          "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow/game_finish.clj" }));
        // Creates a new `MultiFn` only when the var has no root or its root is not already a
        // multimethod. A reload therefore keeps the existing multimethod and every method already
        // added to it.
        Var existing = timelinesVar;
        bool hasRoot = ((Var)existing).hasRoot();
        Var multiVar;
        if (!(hasRoot ? ((IDeref)existing).deref() is MultiFn : hasRoot))
        {
          multiVar = RT.var("nornerio.integrated-client.design.game.game-flow.game-finish", "game-result-timelines");

          // Dispatches on the value of `:design/showing-game-type` in the argument, falls back to
          // the `:default` method, and uses the global hierarchy for `isa?` matching.
          multiVar.bindRoot((object)new MultiFn("game-result-timelines",
            Keyword.intern("design", "showing-game-type"),
            Keyword.intern(null, "default"), (IRef)RT.var("clojure.core", "global-hierarchy")));

          multiVar.setMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys(new object[] {
            Keyword.intern(null, "file"),

            "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow/game_finish.clj" }));
        }
        else
        {
          // Nothing is rebound in this branch; the existing multimethod stays in place.
          multiVar = null;
        }
      }
    }

    public static class game_finish_expr_1
    {
      public static void eval()
      {
        Var finishDoneVar = RT.var("nornerio.integrated-client.design.game.game-flow.game-finish", "on-new-game-finish-done");
        finishDoneVar.setMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys(new object[] {
          Keyword.intern(null, "file"),

          "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow/game_finish.clj" }));
        Var existing = finishDoneVar;
        bool hasRoot = ((Var)existing).hasRoot();
        Var multiVar;
        // Same define-once test as for `game-result-timelines`: a `MultiFn` root that is already
        // bound is left untouched.
        if (!(hasRoot ? ((IDeref)existing).deref() is MultiFn : hasRoot))
        {
          multiVar = RT.var("nornerio.integrated-client.design.game.game-flow.game-finish", "on-new-game-finish-done");

          // Uses the same dispatch keyword, default and hierarchy as `game-result-timelines`, so
          // both multimethods select methods by the same game type.
          multiVar.bindRoot((object)new MultiFn("on-new-game-finish-done",
            Keyword.intern("design", "showing-game-type"),
            Keyword.intern(null, "default"), (IRef)RT.var("clojure.core", "global-hierarchy")));

          multiVar.setMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys(new object[] {
            Keyword.intern(null, "file"),

            "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow/game_finish.clj" }));
        }
        else
        {
          multiVar = null;
        }
      }
    }
  }
}

/// <summary>
/// `:gd` method of `game-result-timelines`. It maps the design state to a vector holding one
/// timeline.
/// </summary>
public class GameResultTimelineMethod
  : AFunction
{
  /// <summary>
  /// Keywords and `clojure.core` vars are interned once in the static constructor so each call
  /// reuses them.
  /// </summary>
  internal static Keyword BridgeViewIdKey;
  internal static Keyword BridgeViewTypeKey;
  internal static Keyword HyperlinkTypeKey;
  internal static Keyword PerformIdKey;
  internal static Keyword ShowedGameStateKey;
  internal static Keyword DoubleDownKey;
  internal static Keyword SubGameSummaryKey;
  internal static Keyword DurationKey;
  internal static Keyword TriggersKey;
  internal static Keyword GameResultTimelineKey;
  internal static Keyword TimelineIdKey;
  internal static Keyword WinCampKey;
  internal static Keyword ActiveKey;
  internal static Keyword ResultTypeKey;
  internal static Keyword NewGameFinishPerformKey;
  internal static Keyword ShowingGameSelfPosKey;
  internal static Keyword DoubleDownFlagKey;
  internal static Keyword HyperlinksKey;
  internal static Keyword SortIndexKey;
  internal static Keyword SelfWinFlagKey;
  internal static Keyword Game3dTextResultKey;
  internal static Var ContainsVar;
  internal static Var SeqVar;
  internal static Var IsSeqVar;

  static GameResultTimelineMethod()
  {
    BridgeViewIdKey = Keyword.intern(null, "bridge-view-id");
    BridgeViewTypeKey = Keyword.intern("hyperlink.type", "bridge-view");
    HyperlinkTypeKey = Keyword.intern("hyperlink", "type");
    PerformIdKey = Keyword.intern(null, "perform-id");
    ShowedGameStateKey = Keyword.intern("design", "showed-game-state");
    DoubleDownKey = Keyword.intern(null, "double-down");
    SubGameSummaryKey = Keyword.intern("design", "f-sub-game-summary");
    DurationKey = Keyword.intern(null, "duration");
    TriggersKey = Keyword.intern(null, "triggers");
    GameResultTimelineKey = Keyword.intern("timeline-id", "game-result");
    TimelineIdKey = Keyword.intern(null, "timeline-id");
    WinCampKey = Keyword.intern(null, "win-camp");
    ActiveKey = Keyword.intern(null, "active");
    ResultTypeKey = Keyword.intern(null, "result-type");
    NewGameFinishPerformKey = Keyword.intern("perform-id", "new-game-finish");
    ShowingGameSelfPosKey = Keyword.intern("design", "showing-game-self-pos");
    DoubleDownFlagKey = Keyword.intern(null, "double-down?");
    HyperlinksKey = Keyword.intern(null, "hyperlinks");
    SortIndexKey = Keyword.intern(null, "sort-index");
    SelfWinFlagKey = Keyword.intern(null, "self-win?");
    Game3dTextResultKey = Keyword.intern("bridge-view-id", "game-3d-text-result");

    ContainsVar = RT.var("clojure.core", "contains?");
    SeqVar = RT.var("clojure.core", "seq");
    IsSeqVar = RT.var("clojure.core", "seq?");
  }

  public APersistentVector invokeTyped(object input)
  {
    object design = input;

    // A seq argument (keyword-style arguments) is turned into a hash map from its alternating keys
    // and values; a map is used as is. An odd number of elements would make
    // `PersistentHashMap.create` fail.
    object designIsSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(design);

    object designMap = (designIsSeq is bool ? (bool)designIsSeq : designIsSeq != null) ?
      PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)design)) :
      design;

    object state = RT.get(designMap, ShowedGameStateKey);
    object selfPos = RT.get(designMap, ShowingGameSelfPosKey);
    // The summary function is read from the design itself and called with the showed game state.
    // If `:design/f-sub-game-summary` is absent, the cast null is invoked and throws.
    object summaryFn = RT.get(designMap, SubGameSummaryKey);
    object summary = ((IFn)summaryFn).invoke(state);
    // The summary result gets the same seq-to-map treatment as the input.
    object summaryIsSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(summary);
    object summaryMap =
      (summaryIsSeq is bool ? (bool)summaryIsSeq : summaryIsSeq != null) ?
      PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)summary)) :
      summary;

    // Both values go through Clojure truthiness below: only nil and false count as false.
    object doubleDown = RT.get(summaryMap, DoubleDownFlagKey);
    object winCamp = RT.get(summaryMap, WinCampKey);
    // Builds one timeline with id `:timeline-id/game-result`, perform id
    // `:perform-id/new-game-finish` and sort index 1000. Its duration is 4000 when the double-down
    // flag is truthy and 2500 otherwise. It has a single trigger, and that trigger carries a
    // single active bridge-view hyperlink. `result-type` is `:double-down` or nil, following the
    // same flag. `self-win?` is `contains?` of the win camp and the self position; that is a key
    // check, so for a vector it tests an index, not membership. Example: win-camp #{1 3} with
    // self-pos 3 gives true, and with self-pos 2 gives false.
    return (APersistentVector)RT.vector(new object[] {
      (APersistentMap)RT.mapUniqueKeys(new object[] {
      TimelineIdKey, GameResultTimelineKey,
      PerformIdKey, NewGameFinishPerformKey,
      SortIndexKey, 1000L,
      DurationKey,
      (doubleDown is bool ? (bool)doubleDown : doubleDown != null) ? 4000L : 2500L,
      TriggersKey, (APersistentVector)RT.vector(new object[] {
      (APersistentMap)RT.mapUniqueKeys(new object[] {
      HyperlinksKey, (APersistentVector)RT.vector(new object[] {
      (APersistentMap)RT.mapUniqueKeys(new object[] {
      HyperlinkTypeKey, BridgeViewTypeKey,
      BridgeViewIdKey, Game3dTextResultKey,
      ActiveKey, Magic.Constants.True,
      ResultTypeKey, (doubleDown is bool ? (bool)doubleDown : doubleDown != null) ? DoubleDownKey : null,
      SelfWinFlagKey, ((IFn)ContainsVar.getRawRoot()).invoke(winCamp, selfPos) }) }) }) }) }) });
  }

  /// <summary>
  /// The untyped entry point delegates so that callers through `IFn` get the same result.
  /// </summary>
  public override object invoke(object input)
  {
    return invokeTyped(input);
  }

  public override bool HasArity(int arity)
  {
    if (arity != 1) {
      return false;
    }
    return true;
  }
}

namespace a.integrated_client.design.game.game_flow
{
  /// <summary>
  /// Registers the timeline builder for dispatch value `:gd`; adding it again replaces the earlier
  /// method for that value.
  /// </summary>
  public static class game_finish_expr_2
  {
    public static void eval()
    {
      ((MultiFn)RT.var("nornerio.integrated-client.design.game.game-flow.game-finish", "game-result-timelines")
        .getRawRoot())
        .addMethod(Keyword.intern(null, "gd"), (IFn)new GameResultTimelineMethod());
    }
  }
}

/// <summary>
/// `:gd` method of `on-new-game-finish-done`. It ignores its argument and returns a map under
/// `:hyperlink` that names the same 3D text result bridge view with `:active` false. It is the
/// counterpart of the active hyperlink set in the result timeline.
/// </summary>
public class OnNewGameFinishDoneMethod
  : AFunction
{
  internal static Keyword BridgeViewIdKey;
  internal static Keyword BridgeViewTypeKey;
  internal static Keyword HyperlinkTypeKey;
  internal static Keyword ActiveKey;
  internal static Keyword HyperlinkKey;
  internal static Keyword Game3dTextResultKey;

  static OnNewGameFinishDoneMethod()
  {
    BridgeViewIdKey = Keyword.intern(null, "bridge-view-id");
    BridgeViewTypeKey = Keyword.intern("hyperlink.type", "bridge-view");
    HyperlinkTypeKey = Keyword.intern("hyperlink", "type");
    ActiveKey = Keyword.intern(null, "active");
    HyperlinkKey = Keyword.intern(null, "hyperlink");
    Game3dTextResultKey = Keyword.intern("bridge-view-id", "game-3d-text-result");
  }

  public APersistentMap invokeTyped(object design)
  {
    return
      (APersistentMap)RT.mapUniqueKeys(new object[] {
      HyperlinkKey, (APersistentMap)RT.mapUniqueKeys(new object[] {
      HyperlinkTypeKey, BridgeViewTypeKey,
      BridgeViewIdKey, Game3dTextResultKey,
      ActiveKey, Magic.Constants.False }) });
  }

  public override object invoke(object design)
  {
    return invokeTyped(design);
  }

  public override bool HasArity(int arity)
  {
    if (arity != 1) {
      return false;
    }
    return true;
  }
}

namespace a.integrated_client.design.game.game_flow
{
  /// <summary>
  /// Registers the finish-done method for `:gd`. It needs `on-new-game-finish-done` to already hold
  /// a `MultiFn` root.
  /// </summary>
  public static class game_finish_expr_3
  {
    public static void eval()
    {
      ((MultiFn)RT.var("nornerio.integrated-client.design.game.game-flow.game-finish", "on-new-game-finish-done")
        .getRawRoot())
        .addMethod(Keyword.intern(null, "gd"), (IFn)new OnNewGameFinishDoneMethod());
    }
  }
}

/// <summary>
/// Returns the element at index 1 of a pair, or nil when there is none, because `nth` is given a
/// nil default. The first element is read but not used.
/// </summary>
public class SecondItem
  : AFunction
{
  internal static Var NthVar;

  static SecondItem()
  {
    NthVar = RT.var("clojure.core", "nth");
  }

  public override object invoke(object pair)
  {
    object entry = pair;

    object first = ((IFn)NthVar.getRawRoot()).invoke(entry, 0L, null);

    object second = ((IFn)NthVar.getRawRoot()).invoke(entry, 1L, null);

    return second;
  }

  public override bool HasArity(int arity)
  {
    if (arity != 1) {
      return false;
    }
    return true;
  }
}

/// <summary>
/// Returns the element at index 0 of a pair, or nil when the pair is empty.
/// </summary>
public class FirstItem
  : AFunction
{
  internal static Var NthVar;

  static FirstItem()
  {
    NthVar = RT.var("clojure.core", "nth");
  }

  public override object invoke(object pair)
  {
    object entry = pair;

    object first = ((IFn)NthVar.getRawRoot()).invoke(entry, 0L, null);

    return first;
  }

  public override bool HasArity(int arity)
  {
    if (arity != 1) {
      return false;
    }
    return true;
  }
}

/// <summary>
/// Used with `map-indexed`, so `rank` is the index in the sorted order. It turns `[pos score]` into
/// `[pos rank]` and drops the score.
/// </summary>
public class PairWithRank
  : AFunction
{
  internal static Var NthVar;

  static PairWithRank()
  {
    NthVar = RT.var("clojure.core", "nth");
  }

  public APersistentVector invokeTyped(object rank, object pair)
  {
    object entry = pair;

    object first = ((IFn)NthVar.getRawRoot()).invoke(entry, 0L, null);

    return (APersistentVector)RT.vector(new object[] { first, rank });
  }

  public override object invoke(object rank, object pair)
  {
    return invokeTyped(rank, pair);
  }

  public override bool HasArity(int arity)
  {
    if (arity != 2) {
      return false;
    }
    return true;
  }
}

/// <summary>
/// Sort key that negates the score in index 1. Sorting ascending by this key orders scores from
/// highest to lowest. A non-numeric or nil score makes `-` throw.
/// </summary>
public class NegateSecond
  : AFunction
{
  internal static Var NthVar;
  internal static Var SubtractVar;

  static NegateSecond()
  {
    NthVar = RT.var("clojure.core", "nth");
    SubtractVar = RT.var("clojure.core", "-");
  }

  public override object invoke(object pair)
  {
    object entry = pair;

    object first = ((IFn)NthVar.getRawRoot()).invoke(entry, 0L, null);

    object second = ((IFn)NthVar.getRawRoot()).invoke(entry, 1L, null);

    return ((IFn)SubtractVar.getRawRoot()).invoke(second);
  }

  public override bool HasArity(int arity)
  {
    if (arity != 1) {
      return false;
    }
    return true;
  }
}

/// <summary>
/// Used with `map-indexed` on the raw scores, so `pos` is each score's original position.
/// </summary>
public class PositionScorePair
  : AFunction
{
  public APersistentVector invokeTyped(object pos, object score)
  {
    return (APersistentVector)RT.vector(new object[] { pos, score });
  }

  public override object invoke(object pos, object score)
  {
    return invokeTyped(pos, score);
  }

  public override bool HasArity(int arity)
  {
    if (arity != 2) {
      return false;
    }
    return true;
  }
}

/// <summary>
/// Bound to `score-&gt;rank`. It maps a sequence of scores to the 0-based rank of each position,
/// where the highest score gets rank 0.
/// </summary>
public class ScoreToRank
  : AFunction
{
  /// <summary>
  /// These keywords only build source-location metadata attached to the helper functions; the
  /// metadata does not change any result.
  /// </summary>
  internal static Keyword StartLineKey;
  internal static Keyword SourceSpanKey;
  internal static Keyword EndColumnKey;
  internal static Keyword ColumnKey;
  internal static Keyword LineKey;
  internal static Keyword EndLineKey;
  internal static Keyword StartColumnKey;
  internal static Var SortByVar;
  internal static Var MapVar;
  internal static Var NthVar;
  internal static Var MapIndexedVar;
  internal static Var SubtractVar;

  static ScoreToRank()
  {
    StartLineKey = Keyword.intern(null, "start-line");
    SourceSpanKey = Keyword.intern(null, "source-span");
    EndColumnKey = Keyword.intern(null, "end-column");
    ColumnKey = Keyword.intern(null, "column");
    LineKey = Keyword.intern(null, "line");
    EndLineKey = Keyword.intern(null, "end-line");
    StartColumnKey = Keyword.intern(null, "start-column");

    SortByVar = RT.var("clojure.core", "sort-by");
    MapVar = RT.var("clojure.core", "map");
    NthVar = RT.var("clojure.core", "nth");
    MapIndexedVar = RT.var("clojure.core", "map-indexed");
    SubtractVar = RT.var("clojure.core", "-");
  }

  /// <summary>
  /// Reads from the innermost call outward. First it pairs each score with its position, then sorts
  /// the pairs by descending score. Next it pairs each position with its index in that order, sorts
  /// back by position, and keeps only the rank. Example: scores [10 30 20] become [0 10] [1 30] [2
  /// 20], which sort to [1 30] [2 20] [0 10]. That order ranks them [1 0] [2 1] [0 2], which sort
  /// back to [0 2] [1 0] [2 1], giving (2 0 1). The result is a lazy seq, and an empty input gives
  /// an empty seq.
  /// </summary>
  public override object invoke(object scores)
  {
    return
      ((IFn)MapVar.getRawRoot()).invoke(
        ((IObj)new SecondItem()).withMeta(
          (IPersistentMap)(APersistentMap)RT.mapUniqueKeys(new object[] {
          LineKey, 37,
          ColumnKey, 14,
          SourceSpanKey,
          (APersistentMap)RT.mapUniqueKeys(new object[] {
          StartLineKey, 37,
          StartColumnKey, 14,
          EndLineKey, 37,
          EndColumnKey, 33 }) })),

        ((IFn)SortByVar.getRawRoot()).invoke(
          ((IObj)new FirstItem()).withMeta(
            (IPersistentMap)(APersistentMap)RT.mapUniqueKeys(new object[] {
            LineKey, 36,
            ColumnKey, 18,
            SourceSpanKey,
            (APersistentMap)RT.mapUniqueKeys(new object[] {
            StartLineKey, 36,
            StartColumnKey, 18,
            EndLineKey, 36,
            EndColumnKey, 33 }) })),

          ((IFn)MapIndexedVar.getRawRoot()).invoke(
            ((IObj)new PairWithRank()).withMeta(
              (IPersistentMap)(APersistentMap)RT.mapUniqueKeys(new object[] {
              LineKey, 35,
              ColumnKey, 22,
              SourceSpanKey,
              (APersistentMap)RT.mapUniqueKeys(new object[] {
              StartLineKey, 35,
              StartColumnKey, 22,
              EndLineKey, 35,
              EndColumnKey, 49 }) })),

            ((IFn)SortByVar.getRawRoot()).invoke(
              ((IObj)new NegateSecond()).withMeta(
                (IPersistentMap)(APersistentMap)RT.mapUniqueKeys(new object[] {
                LineKey, 34,
                ColumnKey, 18,
                SourceSpanKey,
                (APersistentMap)RT.mapUniqueKeys(new object[] {
                StartLineKey, 34,
                StartColumnKey, 18,
                EndLineKey, 34,
                EndColumnKey, 43 }) })),

              ((IFn)MapIndexedVar.getRawRoot()).invoke(
                ((IObj)new PositionScorePair()).withMeta(
                  (IPersistentMap)(APersistentMap)RT.mapUniqueKeys(new object[] {
                  LineKey, 33,
                  ColumnKey, 22,
                  SourceSpanKey,
                  (APersistentMap)RT.mapUniqueKeys(new object[] {
                  StartLineKey, 33,
                  StartColumnKey, 22,
                  EndLineKey, 33,
                  EndColumnKey, 49 }) })), scores)))));
  }

  /// <summary>
  /// Only single-argument calls are supported.
  /// </summary>
  public override bool HasArity(int arity)
  {
    if (arity != 1) {
      return false;
    }
    return true;
  }
}

namespace a.integrated_client.design.game.game_flow
{
  public static class game_finish_expr_4
  {
    public static void eval()
    {
      // Unlike the multimethods, this var's root is rebound unconditionally, so each load replaces
      // the previous function.
      Var scoreToRankVar = RT.var("nornerio.integrated-client.design.game.game-flow.game-finish", "score->rank");
      scoreToRankVar.bindRoot((object)new ScoreToRank());
      // The metadata records the `[scores]` argument list and the source span for tooling. It
      // replaces whatever metadata the var had.
      scoreToRankVar.setMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys(new object[] {
        Keyword.intern(null, "arglists"),
        PersistentList.create((IList)new object[] {
        (APersistentVector)RT.vector(new object[] {
        Symbol.intern(null, "scores") }) }),

        Keyword.intern(null, "source-span"),
        (APersistentMap)RT.mapUniqueKeys(new object[] {
        Keyword.intern(null, "start-line"),
        30,
        Keyword.intern(null, "start-column"),
        2,
        Keyword.intern(null, "end-line"),
        37,
        Keyword.intern(null, "end-column"),
        36 }),

        Keyword.intern(null, "column"),
        2,
        Keyword.intern(null, "line"), 30,
        Keyword.intern(null, "file"),

        "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow/game_finish.clj" }));
    }
  }
}

/// <summary>
/// Maps a `[pos score]` pair to `[pos (nth final score) (nth ranks score)]`, using the score as an
/// index into two sequences held on the instance.
/// </summary>
public class RankedResultMapper
  : AFunction
{
  internal static Var NthVar;
  /// <summary>
  /// Both fields must be indexed collections long enough for every score used. `nth` is called here
  /// without a default, so an out-of-range score throws instead of returning nil.
  /// </summary>
  internal object final;
  internal object ranks;

  static RankedResultMapper()
  {
    NthVar = RT.var("clojure.core", "nth");
  }

  /// <summary>
  /// Example: with `final` [:a :b :c] and `ranks` [2 0 1], the pair [5 1] gives [5 :b 0].
  /// </summary>
  public APersistentVector invokeTyped(object pair)
  {
    object entry = pair;

    object pos = ((IFn)NthVar.getRawRoot()).invoke(entry, 0L, null);

    object score = ((IFn)NthVar.getRawRoot()).invoke(entry, 1L, null);

    return

      (APersistentVector)RT.vector(new object[] {

      pos,

      ((IFn)NthVar.getRawRoot()).invoke(final, score),

      ((IFn)NthVar.getRawRoot()).invoke(ranks, score) });
  }

  /// <summary>
  /// Delegates to the typed method so calls through `IFn` and direct calls return the same vector.
  /// </summary>
  public override object invoke(object pair)
  {
    return invokeTyped(pair);
  }

  /// <summary>
  /// Accepts exactly one argument, the pair.
  /// </summary>
  public override bool HasArity(int arity)
  {
    if (arity != 1) {
      return false;
    }
    return true;
  }
}
