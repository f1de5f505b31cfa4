/*
 * Builds the game-finish balance timeline for the game flow as Clojure data. A function object
 * takes an options map, or a seq of alternating keys and values, that holds the player view
 * indexes and the game being shown. It takes the last game-finish money change from that game and
 * returns a one-element vector holding a timeline map. That timeline's single trigger links first
 * to the game-intro bridge view in its balance state, then to the game-balance bridge view, which
 * carries the money change, per-player view changes and the hyperlink lists run on next game, exit
 * and finish. A static class binds an instance to a namespace var along with its argument
 * metadata.
 */
using clojure.lang;

/// <summary>
/// A single-arity Clojure function whose instances carry no per-instance data; every field is
/// static and shared by all calls.
/// </summary>
public class GameBalanceTimelines : AFunction
{
  /// <summary>
  /// Interned once in the static constructor. Unqualified keywords act as map keys, while
  /// namespaced ones such as hyperlink.type/exit-game act as enumerated values placed under those
  /// keys.
  /// </summary>
  internal static Keyword BridgeViewIdKey;
  internal static Keyword HyperlinkBridgeViewType;
  internal static Keyword HyperlinkTypeKey;
  internal static Keyword StartLineKey;
  internal static Keyword PerformIdKey;
  internal static Keyword GameIntroBridgeView;
  internal static Keyword SourceSpanKey;
  internal static Keyword ShowingGameKey;
  internal static Keyword GameMoneyChangeKey;
  internal static Keyword ViewChangesKey;
  internal static Keyword TimelineCloserType;
  internal static Keyword FastNextGameType;
  internal static Keyword EndColumnKey;
  internal static Keyword UsersChangeKey;
  internal static Keyword PerformCloserType;
  internal static Keyword StateKey;
  internal static Keyword TriggersKey;
  internal static Keyword ColumnKey;
  internal static Keyword TimelineIdKey;
  internal static Keyword GameBalanceBridgeView;
  internal static Keyword LineKey;
  internal static Keyword GameFinishKey;
  internal static Keyword ExitGameType;
  internal static Keyword NewGameFinishPerform;
  internal static Keyword EndLineKey;
  internal static Keyword StartColumnKey;
  internal static Keyword GameBalanceTimeline;
  internal static Keyword HyperlinksKey;
  internal static Keyword OnNextGameKey;
  internal static Keyword SortIndexKey;
  internal static Keyword GamePlayerViewIndexesKey;
  internal static Keyword OnExitGameKey;
  internal static Keyword OnFinishKey;
  internal static Keyword GameIntroBalance;
  /// <summary>
  /// The core functions are read through getRawRoot on every call rather than cached as functions,
  /// so a later change to a var's root is seen by the next call.
  /// </summary>
  internal static Var SeqVar;
  internal static Var MapVar;
  internal static Var NthVar;
  internal static Var IsSeqVar;
  internal static Var ListVar;
  internal static Var LastVar;

  static GameBalanceTimelines()
  {
    BridgeViewIdKey = Keyword.intern((string) null, "bridge-view-id");
    HyperlinkBridgeViewType = Keyword.intern("hyperlink.type", "bridge-view");
    HyperlinkTypeKey = Keyword.intern("hyperlink", "type");
    StartLineKey = Keyword.intern((string) null, "start-line");
    PerformIdKey = Keyword.intern((string) null, "perform-id");
    GameIntroBridgeView = Keyword.intern("bridge-view-id", "game-intro");
    SourceSpanKey = Keyword.intern((string) null, "source-span");
    ShowingGameKey = Keyword.intern("design", "showing-game");
    GameMoneyChangeKey = Keyword.intern((string) null, "game-money-change");
    ViewChangesKey = Keyword.intern((string) null, "view-changes");
    TimelineCloserType = Keyword.intern("hyperlink.type", "timeline-closer");
    FastNextGameType = Keyword.intern("hyperlink.type", "fast-next-game");
    EndColumnKey = Keyword.intern((string) null, "end-column");
    UsersChangeKey = Keyword.intern((string) null, "users-change");
    PerformCloserType = Keyword.intern("hyperlink.type", "perform-closer");
    StateKey = Keyword.intern((string) null, "state");
    TriggersKey = Keyword.intern((string) null, "triggers");
    ColumnKey = Keyword.intern((string) null, "column");
    TimelineIdKey = Keyword.intern((string) null, "timeline-id");
    GameBalanceBridgeView = Keyword.intern("bridge-view-id", "game-balance");
    LineKey = Keyword.intern((string) null, "line");
    GameFinishKey = Keyword.intern((string) null, "game-finish");
    ExitGameType = Keyword.intern("hyperlink.type", "exit-game");
    NewGameFinishPerform = Keyword.intern("perform-id", "new-game-finish");
    EndLineKey = Keyword.intern((string) null, "end-line");
    StartColumnKey = Keyword.intern((string) null, "start-column");
    GameBalanceTimeline = Keyword.intern("timeline-id", "game-balance");
    HyperlinksKey = Keyword.intern((string) null, "hyperlinks");
    OnNextGameKey = Keyword.intern((string) null, "on-next-game");
    SortIndexKey = Keyword.intern((string) null, "sort-index");
    GamePlayerViewIndexesKey = Keyword.intern("design", "game-player-view-indexes");
    OnExitGameKey = Keyword.intern((string) null, "on-exit-game");
    OnFinishKey = Keyword.intern((string) null, "on-finish");
    GameIntroBalance = Keyword.intern("game-intro", "balance");
    SeqVar = RT.var("clojure.core", "seq");
    MapVar = RT.var("clojure.core", "map");
    NthVar = RT.var("clojure.core", "nth");
    IsSeqVar = RT.var("clojure.core", "seq?");
    ListVar = RT.var("clojure.core", "list");
    LastVar = RT.var("clojure.core", "last");
  }

  public APersistentVector invokeTyped(object argument)
  {
    object input = argument;
    object inputIsSeq = ((IFn) IsSeqVar.getRawRoot()).invoke(input);
    // Handles keyword-style arguments: a seq such as (k1 v1 k2 v2) is paired into a two-entry hash
    // map, while any other value, such as a map or nil, is used as is. The boolean test follows
    // Clojure truthiness, where only false and nil count as false.
    object options = !(inputIsSeq is bool ? (bool) inputIsSeq : inputIsSeq != null) ? input : (object) PersistentHashMap.create((ISeq) ((IFn) SeqVar.getRawRoot()).invoke((object) (ISeq) input));
    // RT.get and keyword lookups return nil for a missing key or a nil collection, so an absent
    // option flows through as nil instead of throwing.
    object playerViewIndexes = RT.get(options, (object) GamePlayerViewIndexesKey);
    object showingGame = RT.get(options, (object) ShowingGameKey);
    object moneyChanges = GameMoneyChangeKey.invoke(showingGame);
    object finishMoneyChanges = GameFinishKey.invoke(moneyChanges);
    // last of an empty or nil collection is nil, so the money-change map below and usersChange are
    // then nil too.
    object lastMoneyChange = ((IFn) LastVar.getRawRoot()).invoke(finishMoneyChanges);
    object moneyChangeIsSeq = ((IFn) IsSeqVar.getRawRoot()).invoke(lastMoneyChange);
    // Applies the same seq-to-map handling to the single money change, so a change stored as a
    // flat key/value seq is read like a map.
    object moneyChangeMap = !(moneyChangeIsSeq is bool ? (bool) moneyChangeIsSeq : moneyChangeIsSeq != null) ? lastMoneyChange : (object) PersistentHashMap.create((ISeq) ((IFn) SeqVar.getRawRoot()).invoke((object) (ISeq) lastMoneyChange));
    object gameMoneyChange = moneyChangeMap;
    object usersChange = RT.get(moneyChangeMap, (object) UsersChangeKey);
    // clojure.core/map is lazy, so the mapper runs over each element of playerViewIndexes only
    // when view-changes is consumed. A nil playerViewIndexes gives an empty seq. The metadata
    // attached to the mapper only records a source position.
    IFn map = (IFn) MapVar.getRawRoot();
    KeyValuePairMapper mapper = new KeyValuePairMapper();
    mapper.Transform = usersChange;
    object viewChanges = map.invoke((object) (mapper as IObj).withMeta((IPersistentMap) RT.mapUniqueKeys(new object[6]
    {
      (object) LineKey,
      (object) 99,
      (object) ColumnKey,
      (object) 28,
      (object) SourceSpanKey,
      (object) RT.mapUniqueKeys(new object[8]
      {
        (object) StartLineKey,
        (object) 99,
        (object) StartColumnKey,
        (object) 28,
        (object) EndLineKey,
        (object) 100,
        (object) EndColumnKey,
        (object) 65
      })
    })), playerViewIndexes);
    // The two closers are built once and shared as immutable values by the on-next-game,
    // on-exit-game and on-finish entries below.
    APersistentMap timelineCloser = (APersistentMap) RT.mapUniqueKeys(new object[4]
    {
      (object) HyperlinkTypeKey,
      (object) TimelineCloserType,
      (object) TimelineIdKey,
      (object) GameBalanceTimeline
    });
    APersistentMap performCloser = (APersistentMap) RT.mapUniqueKeys(new object[4]
    {
      (object) HyperlinkTypeKey,
      (object) PerformCloserType,
      (object) PerformIdKey,
      (object) NewGameFinishPerform
    });
    APersistentMap fastNextGame = (APersistentMap) RT.mapUniqueKeys(new object[2]
    {
      (object) HyperlinkTypeKey,
      (object) FastNextGameType
    });
    APersistentMap exitGame = (APersistentMap) RT.mapUniqueKeys(new object[2]
    {
      (object) HyperlinkTypeKey,
      (object) ExitGameType
    });
    // Returns one timeline with sort-index 2000 as a long. Its trigger's hyperlinks sit in vector
    // order, with the intro bridge view before the balance view. Next game runs fast-next-game,
    // then the perform closer, then the timeline closer. Exit runs exit-game and then the same two
    // closers. Finish only closes the timeline.
    return (APersistentVector) RT.vector((object) RT.mapUniqueKeys(new object[8]
    {
      (object) TimelineIdKey,
      (object) GameBalanceTimeline,
      (object) PerformIdKey,
      (object) NewGameFinishPerform,
      (object) SortIndexKey,
      (object) 2000L,
      (object) TriggersKey,
      (object) RT.vector((object) RT.mapUniqueKeys(new object[2]
      {
        (object) HyperlinksKey,
        (object) RT.vector((object) RT.mapUniqueKeys(new object[6]
        {
          (object) HyperlinkTypeKey,
          (object) HyperlinkBridgeViewType,
          (object) BridgeViewIdKey,
          (object) GameIntroBridgeView,
          (object) StateKey,
          (object) GameIntroBalance
        }), (object) RT.mapUniqueKeys(new object[14]
        {
          (object) HyperlinkTypeKey,
          (object) HyperlinkBridgeViewType,
          (object) BridgeViewIdKey,
          (object) GameBalanceBridgeView,
          (object) GameMoneyChangeKey,
          (object) gameMoneyChange,
          (object) ViewChangesKey,
          (object) viewChanges,
          (object) OnNextGameKey,
          ((IFn) ListVar.getRawRoot()).invoke((object) fastNextGame, (object) performCloser, (object) timelineCloser),
          (object) OnExitGameKey,
          ((IFn) ListVar.getRawRoot()).invoke((object) exitGame, (object) performCloser, (object) timelineCloser),
          (object) OnFinishKey,
          (object) timelineCloser
        }))
      }))
    }));
  }

  /// <summary>
  /// The generic entry point from the runtime delegates to invokeTyped, so both paths build
  /// identical data.
  /// </summary>
  public override object invoke(object argument) => (object) this.invokeTyped(argument);

  /// <summary>
  /// Reports that only the one-argument arity exists, matching the single invoke override.
  /// </summary>
  public override bool HasArity(int n) => n == 1;
}

namespace a.integrated_client.design.game.game_flow
{
  /// <summary>
  /// Sets up the game-balance-timelines var in the game-finish namespace; eval must run before the
  /// var is looked up, or the var has no root value.
  /// </summary>
  public static class game_finish_expr_8
  {
    public static void eval()
    {
      // RT.var interns the var if absent and returns the existing one otherwise, so repeated evals
      // reuse the same var.
      Var local = RT.var("nornerio.integrated-client.design.game.game-flow.game-finish", "game-balance-timelines");
      // Binding the root replaces any earlier function for every caller that reads the root,
      // including ones holding the var itself.
      local.bindRoot((object) new GameBalanceTimelines());
      // The metadata declares one argument destructured with :keys over the two design-namespaced
      // options, matching the lookups in invokeTyped, and adds the definition's source position
      // and file for tooling.
      local.setMeta((IPersistentMap) RT.mapUniqueKeys(new object[10]
      {
        (object) Keyword.intern((string) null, "arglists"),
        (object) PersistentList.create(new object[1]
        {
          (object) RT.vector((object) RT.mapUniqueKeys(new object[2]
          {
            (object) Keyword.intern((string) null, "keys"),
            (object) RT.vector((object) Symbol.intern("design", "game-player-view-indexes"), (object) Symbol.intern("design", "showing-game"))
          }))
        }),
        (object) Keyword.intern((string) null, "source-span"),
        (object) RT.mapUniqueKeys(new object[8]
        {
          (object) Keyword.intern((string) null, "start-line"),
          (object) 95,
          (object) Keyword.intern((string) null, "start-column"),
          (object) 2,
          (object) Keyword.intern((string) null, "end-line"),
          (object) 120,
          (object) Keyword.intern((string) null, "end-column"),
          (object) 76
        }),
        (object) Keyword.intern((string) null, "column"),
        (object) 2,
        (object) Keyword.intern((string) null, "line"),
        (object) 95,
        (object) Keyword.intern((string) null, "file"),
        (object) "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow/game_finish.clj"
      }));
    }
  }
}
