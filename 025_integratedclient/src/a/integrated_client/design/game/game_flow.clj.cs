/*
 * These functions implement a game client's flow handlers as Clojure functions. Each handler takes
 * a state map and an argument map and returns an effect map, or null when the event does not
 * apply. An effect map holds :db-tx vectors of [:db/assoc key value] plus :data-sync, :events or
 * :hyperlink entries. The reconnect handler builds its effect by calling sync-game-full through
 * its var, so the eval that binds sync-game-full must have run first. sync-game-full records a
 * syncing sequence number, which on-sync-game-ops later checks and clears. on-scene-loaded sets
 * the new-game-scene-ready flag and OnNewGameSceneReadyFn resets it.
 */
using System;
using System.Collections;
using RT = clojure.lang.RT;
using Var = clojure.lang.Var;
using AFn = clojure.lang.AFn;
using Symbol = clojure.lang.Symbol;
using Keyword = clojure.lang.Keyword;
using Murmur3 = clojure.lang.Murmur3;
using APersistentMap = clojure.lang.APersistentMap;

using clojure.lang;

/// <summary>
/// Adds the requests for a full sync of one game to an existing effect map, and records which
/// sequence number the sync starts from.
/// </summary>
public class SyncGameFullFn : AFunction
{
   internal static Keyword GameId = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"game-id"));
  internal static Keyword ServerUrl = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"server-url"));

   /// <summary>
   /// Namespaced with the game-flow namespace. This is the db key that on-sync-game-ops clears. The
   /// handlers read the value from state under :design/syncing-game-sn, which is a distinct
   /// keyword.
   /// </summary>
   internal static Keyword SyncingGameSn = 
  clojure.lang.Keyword.intern(((string)(Object)"nornerio.integrated-client.design.game.game-flow"), ((string)(Object)"syncing-game-sn"));

   /// <summary>
   /// The :op-id/... keywords become the :op-id value of each :data-sync request map, telling the
   /// sync layer which operation to run.
   /// </summary>
   internal static Keyword GameOps = 
  clojure.lang.Keyword.intern(((string)(Object)"op-id"), ((string)(Object)"game-ops"));
   internal static Keyword GameMoneyChanges = 
  clojure.lang.Keyword.intern(((string)(Object)"op-id"), ((string)(Object)"game-money-changes"));
   internal static Keyword DbAssoc = 
  clojure.lang.Keyword.intern(((string)(Object)"db"), ((string)(Object)"assoc"));
   internal static Keyword GameLatest = 
  clojure.lang.Keyword.intern(((string)(Object)"op-id"), ((string)(Object)"game-latest"));
   internal static Keyword DataSync = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"data-sync"));

   internal static Keyword Sn = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"sn"));

   internal static Keyword DbTx = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"db-tx"));
   internal static Keyword OpId = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"op-id"));

  /// <summary>
  /// concat is used so that new entries are appended to whatever :db-tx or :data-sync sequence the
  /// effect already carries, instead of replacing it.
  /// </summary>
  internal static Var ConcatVar = 
  ((Var)RT.var("clojure.core", "concat"));

  internal static Var UpdateVar = 
  ((Var)RT.var("clojure.core", "update"));

    public override object invoke(object effect, object gameId, object url, object syncSnFrom)
    {
      // Two nested clojure.core/update calls: the inner one appends to :db-tx and the outer one
      // appends to :data-sync. When a key is absent, concat of nil and the vector yields just the
      // new items. Example: effect {:data-sync [{:op-id :op-id/in-games}]}, game "g", url "u", sn
      // 5 gives :db-tx ([:db/assoc syncing-game-sn 5]) and :data-sync (in-games, game-ops g u sn
      // 5, game-latest g u, game-money-changes g). The results are lazy seqs, not vectors. Only
      // game-ops carries :sn, and game-money-changes carries no url.
      return ((IFn)(Object)UpdateVar.getRawRoot()).invoke((((IFn)(Object)UpdateVar.getRawRoot()).invoke(effect, (object)DbTx, (object)ConcatVar.getRawRoot(), RT.vector(RT.vector(DbAssoc, SyncingGameSn, syncSnFrom))))
        , (object)DataSync, (object)ConcatVar.getRawRoot()
        , RT.vector(RT.mapUniqueKeys(OpId, GameOps, GameId, gameId, ServerUrl, url, Sn, syncSnFrom)
        , RT.mapUniqueKeys(OpId, GameLatest, GameId, gameId, ServerUrl, url)
        , RT.mapUniqueKeys(OpId, GameMoneyChanges, GameId, gameId)));
    }

    /// <summary>
    /// Only the four-argument call (effect, game-id, url, sync-sn-from) is supported.
    /// </summary>
    public override bool HasArity(int arity)
    {
      if (arity != 4)
        return false;
      
      return true;
    }
}

namespace a.integrated_client.design.game
{
  /// <summary>
  /// Load-time step that publishes SyncGameFullFn as the var sync-game-full. Callers that look the
  /// var up with getRawRoot, such as the reconnect handler, see nothing until this has run.
  /// </summary>
  public static class game_flow_expr_8
  {
    public static void eval()
    {
      Var var = ((Var)RT.var("nornerio.integrated-client.design.game.game-flow", "sync-game-full"));
      // bindRoot replaces the var's root, so running eval again swaps in a fresh instance without
      // changing callers' var references.
      var.bindRoot((Object)new SyncGameFullFn());
      // The metadata records the argument list, using the same parameter names as invoke, plus
      // source-location entries. The metadata has no effect on how the function is called.
      var.setMeta((IPersistentMap)((APersistentMap)RT.mapUniqueKeys((Object)Keyword.intern((string)null, "arglists"), (Object)PersistentList.create((IList)new object[1]
      {
        (Object) RT.vector((Object) Symbol.intern((string) null, "effect"), (Object) Symbol.intern((string) null, "game-id"), (Object) Symbol.intern((string) null, "url"), (Object) Symbol.intern((string) null, "sync-sn-from"))
      }), (Object)Keyword.intern((string)null, "source-span"), (Object)RT.mapUniqueKeys((Object)Keyword.intern((string)null, "start-line"), (object) 258, (Object)Keyword.intern((string)null, "start-column"), (object) 2, (Object)Keyword.intern((string)null, "end-line"), (object) 270, (Object)Keyword.intern((string)null, "end-column"), (object) 56), (Object)Keyword.intern((string)null, "column"), (object) 2, (Object)Keyword.intern((string)null, "line"), (object) 258, (Object)Keyword.intern((string)null, "file"), (object)"/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow.clj")));
    }
  }
}

/// <summary>
/// Handles the result of a game sync. The result is acted on only when it matches the sync
/// currently in flight for the game on screen. The handler then clears the syncing marker and, on
/// failure, schedules a retry or an in-game refresh.
/// </summary>
public class OnSyncGameOpsFn : AFunction
{
   internal static Keyword GameId = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"game-id"));

   internal static Keyword HyperlinkType = 
  clojure.lang.Keyword.intern(((string)(Object)"hyperlink"), ((string)(Object)"type"));

   internal static Keyword EventId = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"event-id"));
   internal static Keyword TimerType = 
  clojure.lang.Keyword.intern(((string)(Object)"hyperlink.type"), ((string)(Object)"timer"));
   internal static Keyword SyncData = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"sync-data"));
   internal static Keyword TimerId = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"timer-id"));
   internal static Keyword InGames = 
  clojure.lang.Keyword.intern(((string)(Object)"op-id"), ((string)(Object)"in-games"));
   internal static Keyword Events = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"events"));
   internal static Keyword Time = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"time"));

   internal static Keyword FromEffect = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"from-effect"));

   /// <summary>
   /// Used as the timer id of the retry hyperlink. A later failure schedules a timer with the same
   /// id again.
   /// </summary>
   internal static Keyword CheckGameAfterOpsFail = 
  clojure.lang.Keyword.intern(((string)(Object)"nornerio.integrated-client.design.game.game-flow"), ((string)(Object)"check-game-after-ops-fail"));
   internal static Keyword SyncingGameSn = 
  clojure.lang.Keyword.intern(((string)(Object)"nornerio.integrated-client.design.game.game-flow"), ((string)(Object)"syncing-game-sn"));

   /// <summary>
   /// The state-side key read for the in-flight sequence number. It differs from the
   /// game-flow-namespaced SyncingGameSn written by the db-tx below.
   /// </summary>
   internal static Keyword SyncingGameSnDesign = 
  clojure.lang.Keyword.intern(((string)(Object)"design"), ((string)(Object)"syncing-game-sn"));

   internal static Keyword SyncResult = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"sync-result"));
   internal static Keyword Reason = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"reason"));

   internal static Keyword CheckGameId = 
  clojure.lang.Keyword.intern(((string)(Object)"nornerio.integrated-client.design.game.game-flow"), ((string)(Object)"check-game-id"));

   internal static Keyword DbAssoc = 
  clojure.lang.Keyword.intern(((string)(Object)"db"), ((string)(Object)"assoc"));
   internal static Keyword ShowingGameId = 
  clojure.lang.Keyword.intern(((string)(Object)"design"), ((string)(Object)"showing-game-id"));
   internal static Keyword DataSync = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"data-sync"));
   internal static Keyword Hyperlink = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"hyperlink"));
   internal static Keyword Sn = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"sn"));
   internal static Keyword GameNotExist = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"game-not-exist"));
   internal static Keyword DbTx = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"db-tx"));
   internal static Keyword FRealTime = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"f-real-time"));
   internal static Keyword OpId = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"op-id"));
   internal static Keyword InGameId = 
  clojure.lang.Keyword.intern(((string)(Object)"design"), ((string)(Object)"in-game-id"));

  internal static Var SeqVar = 
  ((Var)RT.var("clojure.core", "seq"));

  internal static Var EqualsVar = 
  ((Var)RT.var("clojure.core", "="));

  internal static Var SeqPredVar = 
  ((Var)RT.var("clojure.core", "seq?"));

  internal static Var PlusVar = 
  ((Var)RT.var("clojure.core", "+"));

  internal static Var MergeVar = 
  ((Var)RT.var("clojure.core", "merge"));

/// <summary>
/// Reads :design/showing-game-id, :design/in-game-id, :design/syncing-game-sn and :f-real-time from
/// state. It reads :sync-result, :sync-data and :from-effect from args, where :from-effect is the
/// request map that produced this result.
/// </summary>
public override object invoke(object state, object args)
{
  // Keyword-argument destructuring: if state arrives as a seq of alternating keys and values it is
  // turned into a hash map. Any other value is read directly with RT.get, where nil simply yields
  // nil for every key.
  object stateIsSeq = ((IFn)(Object)SeqPredVar.getRawRoot()).invoke(state);
  object stateMap = (stateIsSeq is bool ? (bool)stateIsSeq : stateIsSeq != null) ? 
   ((object)PersistentHashMap.create(((ISeq)((IFn)(Object)SeqVar.getRawRoot()).invoke((object)((ISeq)state)))))
       : state;
  object showingGameId = 
    ((object)RT.get(stateMap, (object)ShowingGameId));

  object inGameId = 
    ((object)RT.get(stateMap, (object)InGameId));

  object syncingGameSn = 
    ((object)RT.get(stateMap, (object)SyncingGameSnDesign));

  object fRealTime = 
    ((object)RT.get(stateMap, (object)FRealTime));

  object argsIsSeq = ((IFn)(Object)SeqPredVar.getRawRoot()).invoke(args);
  object argsMap = 
    ((argsIsSeq is bool ? (bool)argsIsSeq : argsIsSeq != null) ? 
   ((object)PersistentHashMap.create(((ISeq)((IFn)(Object)SeqVar.getRawRoot()).invoke((object)((ISeq)args))))) : args);

  object syncResult = 
    ((object)RT.get(argsMap, (object)SyncResult));

  object syncData = 
    ((object)RT.get(argsMap, (object)SyncData));

  object fromEffect = 
    ((object)RT.get(argsMap, (object)FromEffect));

  // Truthiness is tested by the Clojure rule: null and false are false, everything else is true.
  // The three conditions are chained like an `and`: a sync must be in flight, its sn must equal
  // the request's :sn, and the showing game must equal the request's :game-id.
  object isCurrentSync = syncingGameSn;
  if (isCurrentSync is bool ? (bool)isCurrentSync : isCurrentSync != null)
  {
    // Keywords act as lookup functions, so (:sn from-effect) reads the sn the request was sent
    // with. Example: syncing sn 5, request {:sn 5 :game-id "g"}, showing "g" passes. If showing is
    // now "h", the result is dropped.
    isCurrentSync = ((IFn)(Object)EqualsVar.getRawRoot()).invoke(syncingGameSn, (object)((IFn)(Object)Sn).invoke(fromEffect));
    if (isCurrentSync is bool ? (bool)isCurrentSync : isCurrentSync != null)
      isCurrentSync = ((IFn)(Object)EqualsVar.getRawRoot()).invoke(showingGameId, (object)((IFn)(Object)GameId).invoke(fromEffect));
  }

  // Stale or unrelated results return null, producing no effects. The in-flight marker is left
  // untouched, so a newer sync keeps its claim.
  if (!(isCurrentSync is bool ? (bool)isCurrentSync : isCurrentSync != null))
    return null;

  IFn merge = (IFn)(Object)MergeVar.getRawRoot();
  // Every accepted result clears the syncing marker by setting it to nil, whether the sync
  // succeeded or failed.
  object clearSyncing = (object)RT.mapUniqueKeys(DbTx, 
    (object)RT.vector(RT.vector(DbAssoc, SyncingGameSn, null)));

  object followUp = null;
  // Any falsy :sync-result (nil or false) counts as failure. On success, followUp stays null and
  // only the marker is cleared.
  if (!(syncResult is bool ? (bool)syncResult : syncResult != null))
  {
    // A failure whose :reason in :sync-data is :game-not-exist takes the in-game branch. Every
    // other failure, including a missing reason, takes the retry branch.
    object gameNotExist = ((IFn)(Object)EqualsVar.getRawRoot()).invoke((object)((IFn)(Object)Reason).invoke(syncData), (object)GameNotExist);
    if (!(gameNotExist is bool ? (bool)gameNotExist : gameNotExist != null))
    {
      // Schedules a timer hyperlink at f-real-time plus 2000. f-real-time must be a zero-argument
      // function. Example: a clock value of 10000 gives :time 12000. When the timer fires it
      // raises the check-game-id event.
      followUp = (object)RT.mapUniqueKeys(Hyperlink, (object)RT.mapUniqueKeys((object)HyperlinkType, (object)TimerType, (object)TimerId, (Object)CheckGameAfterOpsFail, (object)Time, (object)((IFn)(Object)PlusVar.getRawRoot()).invoke((object)((IFn)fRealTime).invoke(), (object)2000L), (object)Events, (object)RT.vector((object)RT.mapUniqueKeys((object)EventId, (Object)CheckGameId))));
    }
    else
    {
      // When the game no longer exists, an in-games data sync is requested only if in-game-id is
      // set and equals the showing game id. Otherwise no follow-up is added.
      object stillInGame = inGameId;
      if (stillInGame is bool ? (bool)stillInGame : stillInGame != null)
        stillInGame = ((IFn)(Object)EqualsVar.getRawRoot()).invoke(showingGameId, inGameId);
      if (stillInGame is bool ? (bool)stillInGame : stillInGame != null)
        followUp = (object)RT.mapUniqueKeys(DataSync, (object)RT.vector((Object)RT.mapUniqueKeys((object)OpId, (object)InGames)));
    }
  }

  // merge with a null second map returns clearSyncing unchanged. The map keys never overlap
  // (:db-tx versus :hyperlink or :data-sync), so nothing is overwritten.
  return merge.invoke(clearSyncing, followUp);
}
public override bool HasArity(int arity)
{
  if (arity != 2)
    return false;
  return true;
}
}
namespace a.integrated_client.design.game
{
  /// <summary>
  /// Load-time step that publishes OnSyncGameOpsFn as the var on-sync-game-ops.
  /// </summary>
  public static class game_flow_expr_9
  {
    public static void eval()
    {
      Var var = ((Var)RT.var("nornerio.integrated-client.design.game.game-flow", "on-sync-game-ops"));
      var.bindRoot((Object)new OnSyncGameOpsFn());
      // The arglists entry documents the destructured keys: design keys and f-real-time from
      // state, and sync-result, sync-data and from-effect from args. The attached doc string
      // describes the same clear-then-retry behaviour.
      var.setMeta((IPersistentMap)((APersistentMap)RT.mapUniqueKeys((Object)Keyword.intern((string)null, "arglists"), (Object)PersistentList.create((IList)new object[1]
      {
        (Object) RT.vector((Object) RT.mapUniqueKeys((Object)Keyword.intern("design", "keys"), (Object) RT.vector((Object) Symbol.intern((string) null, "showing-game-id"), (Object) Symbol.intern((string) null, "in-game-id"), (Object) Symbol.intern((string) null, "syncing-game-sn")), (Object)Keyword.intern((string) null, "keys"), (Object) RT.vector((Object) Symbol.intern((string) null, "f-real-time"))), (Object) RT.mapUniqueKeys((Object)Keyword.intern((string) null, "keys"), (Object) RT.vector((Object) Symbol.intern((string) null, "sync-result"), (Object) Symbol.intern((string) null, "sync-data"), (Object) Symbol.intern((string) null, "from-effect"))))
      }), (Object)Keyword.intern((string)null, "doc"), (object) "同步完成后，清空状态。若同步失败：\n  - 若游戏已过期，则检查一下in-game-id（若也是过期数据，则发起in-game同步）\n  - 否则，2秒后再检查一次游戏状态（再次同步）。", (Object)Keyword.intern((string)null, "source-span"), (Object)RT.mapUniqueKeys((Object)Keyword.intern((string)null, "start-line"), (object) 272, (Object)Keyword.intern((string)null, "start-column"), (object) 2, (Object)Keyword.intern((string)null, "end-line"), (object) 290, (Object)Keyword.intern((string)null, "end-column"), (object) 81), (Object)Keyword.intern((string)null, "column"), (object) 2, (Object)Keyword.intern((string)null, "line"), (object) 272, (Object)Keyword.intern((string)null, "file"), (object)"/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow.clj")));
    }
  }
}

/// <summary>
/// Starts a full sync of the showing game when the server-sent-events connection recovers. This
/// covers game updates that arrived while the connection was down.
/// </summary>
public class OnSseConnectionStateChangeFn : AFunction
{
   internal static Keyword Reconnecting = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"reconnecting"));

   internal static Keyword InGames = 
  clojure.lang.Keyword.intern(((string)(Object)"op-id"), ((string)(Object)"in-games"));

   internal static Keyword New = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"new"));
   internal static Keyword Connected = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"connected"));
   internal static Keyword ShowingGameId = 
  clojure.lang.Keyword.intern(((string)(Object)"design"), ((string)(Object)"showing-game-id"));
   internal static Keyword DataSync = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"data-sync"));
   internal static Keyword ShowingGameUrl = 
  clojure.lang.Keyword.intern(((string)(Object)"design"), ((string)(Object)"showing-game-url"));

   internal static Keyword ShowedGameSn = 
  clojure.lang.Keyword.intern(((string)(Object)"design"), ((string)(Object)"showed-game-sn"));

   internal static Keyword OpId = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"op-id"));

   internal static Keyword Old = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"old"));

  /// <summary>
  /// Resolved once when the class is initialised. The function itself is fetched from the var's
  /// root at each call, so it follows rebinding.
  /// </summary>
  internal static Var SyncGameFullVar = 
  ((Var)RT.var("nornerio.integrated-client.design.game.game-flow", "sync-game-full"));

  internal static Var IncVar = 
  ((Var)RT.var("clojure.core", "inc"));

  internal static Var SeqVar = 
  ((Var)RT.var("clojure.core", "seq"));

  internal static Var EqualsVar = 
  ((Var)RT.var("clojure.core", "="));

  internal static Var SeqPredVar = 
  ((Var)RT.var("clojure.core", "seq?"));

/// <summary>
/// Reads :design/showing-game-id, :design/showing-game-url and :design/showed-game-sn from state,
/// and :old and :new from the change map.
/// </summary>
public override object invoke(object state, object change)
{
  object stateIsSeq = ((IFn)(Object)SeqPredVar.getRawRoot()).invoke(state);
  object stateMap = (stateIsSeq is bool ? (bool)stateIsSeq : stateIsSeq != null) ? 
   ((object)PersistentHashMap.create(((ISeq)((IFn)(Object)SeqVar.getRawRoot()).invoke((object)((ISeq)state)))))
       : state;
  object showingGameId = 
    ((object)RT.get(stateMap, (object)ShowingGameId));

  object showingGameUrl = 
    ((object)RT.get(stateMap, (object)ShowingGameUrl));

  object showedGameSn = 
    ((object)RT.get(stateMap, (object)ShowedGameSn));

  object changeIsSeq = ((IFn)(Object)SeqPredVar.getRawRoot()).invoke(change);
  object changeMap = 
    ((changeIsSeq is bool ? (bool)changeIsSeq : changeIsSeq != null) ? 
   ((object)PersistentHashMap.create(((ISeq)((IFn)(Object)SeqVar.getRawRoot()).invoke((object)((ISeq)change))))) : change);

  object oldState = 
    ((object)RT.get(changeMap, (object)Old));

  object newState = 
    ((object)RT.get(changeMap, (object)New));

  // Acts only when a game is showing and the transition is exactly :reconnecting to :connected.
  // Any other pair, such as :connected to :connected, returns null.
  object reconnected = showingGameId;
  if (reconnected is bool ? (bool)reconnected : reconnected != null)
  {
    reconnected = ((IFn)(Object)EqualsVar.getRawRoot()).invoke((object)Reconnecting, oldState);
    if (reconnected is bool ? (bool)reconnected : reconnected != null)
      reconnected = ((IFn)(Object)EqualsVar.getRawRoot()).invoke((object)(Object)Connected, newState);
  }

  if (!(reconnected is bool ? (bool)reconnected : reconnected != null))
    return null;

  IFn syncGameFull = (IFn)(Object)SyncGameFullVar.getRawRoot();
  // The base effect already asks for an in-games data sync. sync-game-full appends the per-game
  // requests after it.
  object effect = (object)RT.mapUniqueKeys(DataSync, (Object)RT.vector(RT.mapUniqueKeys((Object)OpId, (Object)InGames)));
  // The sync resumes right after the last shown sequence number. Example: showed-game-sn 7 gives
  // 8. A nil or false showed sn starts from 0, so the whole op history is requested.
  object syncSnFrom = (showedGameSn is bool ? (bool)showedGameSn : showedGameSn != null) ? 
   ((IFn)(Object)IncVar.getRawRoot()).invoke(showedGameSn)
       : (object)0L;
  // The returned effect's :db-tx also records the starting sn as the syncing marker.
  // on-sync-game-ops compares against that marker when the result arrives.
  return syncGameFull.invoke(effect, showingGameId, showingGameUrl, syncSnFrom);
}
public override bool HasArity(int arity)
{
  if (arity != 2)
    return false;
  return true;
}
}
namespace a.integrated_client.design.game
{
  /// <summary>
  /// Load-time step that publishes OnSseConnectionStateChangeFn as the var
  /// on-sse-connection-state-change, together with its doc string.
  /// </summary>
  public static class game_flow_expr_10
  {
    public static void eval()
    {
      Var var = ((Var)RT.var("nornerio.integrated-client.design.game.game-flow", "on-sse-connection-state-change"));
      var.bindRoot((Object)new OnSseConnectionStateChangeFn());
      var.setMeta((IPersistentMap)((APersistentMap)RT.mapUniqueKeys((Object)Keyword.intern((string)null, "arglists"), (Object)PersistentList.create((IList)new object[1]
      {
        (Object) RT.vector((Object) RT.mapUniqueKeys((Object)Keyword.intern("design", "keys"), (Object) RT.vector((Object) Symbol.intern((string) null, "showing-game-id"), (Object) Symbol.intern((string) null, "showing-game-url"), (Object) Symbol.intern((string) null, "showed-game-sn"))), (Object) RT.mapUniqueKeys((Object)Keyword.intern((string) null, "keys"), (Object) RT.vector((Object) Symbol.intern((string) null, "old"), (Object) Symbol.intern((string) null, "new"))))
      }), (Object)Keyword.intern((string)null, "doc"), (object) "重连成功后，发起同步。\n  极端情况下，此时游戏有可能已结束，SSE不会再有数据，只能http查询。", (object)Keyword.intern((string)null, "source-span"), (Object)RT.mapUniqueKeys((Object)Keyword.intern((string)null, "start-line"), (object)292, (Object)Keyword.intern((string)null, "start-column"), (object) 2, (Object)Keyword.intern((string)null, "end-line"), (object) 304, (Object)Keyword.intern((string)null, "end-column"), (object) 33), (Object)Keyword.intern((string)null, "column"), (object) 2, (Object)Keyword.intern((string)null, "line"), (object) 292, (Object)Keyword.intern((string)null, "file"), (object)"/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow.clj")));
    }
  }
}

/// <summary>
/// Marks a newly joined game's scene as ready once the room scene has loaded for a game type listed
/// in :design/new-games.
/// </summary>
public class OnSceneLoadedFn : AFunction
{
   internal static Keyword EventId = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"event-id"));

   internal static Keyword NewGames = 
  clojure.lang.Keyword.intern(((string)(Object)"design"), ((string)(Object)"new-games"));

   internal static Keyword Events = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"events"));
   internal static Keyword GameType = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"game-type"));
   internal static Keyword RoomSceneName = 
  clojure.lang.Keyword.intern(((string)(Object)"scene-name"), ((string)(Object)"RoomScene"));

   internal static Keyword DbAssoc = 
  clojure.lang.Keyword.intern(((string)(Object)"db"), ((string)(Object)"assoc"));
   internal static Keyword GameJoinedAndSceneReady = 
  clojure.lang.Keyword.intern(((string)(Object)"game-flow"), ((string)(Object)"game-joined-and-scene-ready"));

   internal static Keyword DbTx = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"db-tx"));
   internal static Keyword SceneName = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"scene-name"));

   internal static Keyword NewGameSceneReady = 
  clojure.lang.Keyword.intern(((string)(Object)"nornerio.integrated-client.design.game.game-flow"), ((string)(Object)"new-game-scene-ready"));

  internal static Var ContainsVar = 
  ((Var)RT.var("clojure.core", "contains?"));

  internal static Var SeqVar = 
  ((Var)RT.var("clojure.core", "seq"));

  internal static Var EqualsVar = 
  ((Var)RT.var("clojure.core", "="));

  internal static Var SeqPredVar = 
  ((Var)RT.var("clojure.core", "seq?"));

/// <summary>
/// The state is used only for :design/new-games. The args supply :scene-name and :game-type.
/// </summary>
public override object invoke(object state, object args)
{
  object stateIsSeq = ((IFn)(Object)SeqPredVar.getRawRoot()).invoke(state);
  object stateMap = (stateIsSeq is bool ? (bool)stateIsSeq : stateIsSeq != null) ? 
   ((object)PersistentHashMap.create(((ISeq)((IFn)(Object)SeqVar.getRawRoot()).invoke((object)((ISeq)state))))) : state;
  object newGames = 
    ((object)RT.get(stateMap, (object)NewGames));

  object argsIsSeq = ((IFn)(Object)SeqPredVar.getRawRoot()).invoke(args);
  object argsMap = 
    ((argsIsSeq is bool ? (bool)argsIsSeq : argsIsSeq != null) ? 
   ((object)PersistentHashMap.create(((ISeq)((IFn)(Object)SeqVar.getRawRoot()).invoke((object)((ISeq)args)))))
       : args);

  object sceneName = 
    ((object)RT.get(argsMap, (object)SceneName));

  object gameType = 
    ((object)RT.get(argsMap, (object)GameType));

  // The scene name must equal the keyword :scene-name/RoomScene. A string name of the same text
  // does not match.
  object isRoomScene = ((IFn)(Object)EqualsVar.getRawRoot()).invoke((object)RoomSceneName, sceneName);

  // contains? checks keys: set members, map keys, or indices for vectors. With a nil new-games it
  // returns false, so nothing happens.
  object isNewGame = 
    (isRoomScene is bool ? (bool)isRoomScene : isRoomScene != null) ? 
   ((IFn)(Object)ContainsVar.getRawRoot()).invoke(newGames, gameType) : isRoomScene;

  // On a match, sets the new-game-scene-ready flag to true and raises
  // :game-flow/game-joined-and-scene-ready. That keyword uses the short "game-flow" namespace, not
  // the full namespace of the flag. Otherwise the result is null.
  return (isNewGame is bool ? (bool)isNewGame : isNewGame != null) ? 
   ((object)RT.mapUniqueKeys(DbTx, (Object)RT.vector((object)RT.vector(DbAssoc, NewGameSceneReady, Magic.Constants.True)), Events, (object)RT.vector((object)RT.mapUniqueKeys((object)EventId, (Object)GameJoinedAndSceneReady))))
       : 
   null;
}
public override bool HasArity(int arity)
{
  if (arity != 2)
    return false;
  return true;
}
}
namespace a.integrated_client.design.game
{
  /// <summary>
  /// Load-time step that publishes OnSceneLoadedFn as the var on-scene-loaded.
  /// </summary>
  public static class game_flow_expr_11
  {
    public static void eval()
    {
      Var var = ((Var)RT.var("nornerio.integrated-client.design.game.game-flow", "on-scene-loaded"));
      var.bindRoot((Object)new OnSceneLoadedFn());
      var.setMeta((IPersistentMap)((APersistentMap)RT.mapUniqueKeys((Object)Keyword.intern((string)null, "arglists"), (Object)PersistentList.create((IList)new object[1]
      {
        (Object) RT.vector((Object) RT.mapUniqueKeys((Object)Keyword.intern("design", "keys"), (Object) RT.vector((Object) Symbol.intern((string) null, "new-games"))), (Object) RT.mapUniqueKeys((Object)Keyword.intern((string) null, "keys"), (Object) RT.vector((Object) Symbol.intern((string) null, "scene-name"), (Object) Symbol.intern((string) null, "game-type"))))
      }), (Object)Keyword.intern((string)null, "doc"), (object) "unity视图注册完后，才能认为视图就绪", (Object)Keyword.intern((string)null, "source-span"), (Object)RT.mapUniqueKeys((Object)Keyword.intern((string)null, "start-line"), (object) 308, (Object)Keyword.intern((string)null, "start-column"), (object) 2, (Object)Keyword.intern((string)null, "end-line"), (object) 314, (Object)Keyword.intern((string)null, "end-column"), (object) 69), (Object)Keyword.intern((string)null, "column"), (object) 2, (Object)Keyword.intern((string)null, "line"), (object) 308, (Object)Keyword.intern((string)null, "file"), (object)"/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow.clj")));
    }
  }
}

/// <summary>
/// Resets the new-game-scene-ready flag to false when the room scene is reported. It is the
/// counterpart of OnSceneLoadedFn setting the flag to true.
/// </summary>
public class OnNewGameSceneReadyFn : AFunction
{
   internal static Keyword RoomSceneName = 
  clojure.lang.Keyword.intern(((string)(Object)"scene-name"), ((string)(Object)"RoomScene"));
   internal static Keyword DbAssoc = 
  clojure.lang.Keyword.intern(((string)(Object)"db"), ((string)(Object)"assoc"));
   internal static Keyword DbTx = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"db-tx"));
   internal static Keyword SceneName = 
  clojure.lang.Keyword.intern(((string)null), ((string)(Object)"scene-name"));
   internal static Keyword NewGameSceneReady = 
  clojure.lang.Keyword.intern(((string)(Object)"nornerio.integrated-client.design.game.game-flow"), ((string)(Object)"new-game-scene-ready"));

  internal static Var SeqVar = 
  ((Var)RT.var("clojure.core", "seq"));

  internal static Var EqualsVar = 
  ((Var)RT.var("clojure.core", "="));

  internal static Var SeqPredVar = 
  ((Var)RT.var("clojure.core", "seq?"));

/// <summary>
/// The state argument is ignored. Only :scene-name in args decides the result.
/// </summary>
public override object invoke(object state, object args)
{
  object argsValue = args;
  object argsIsSeq = ((IFn)(Object)SeqPredVar.getRawRoot()).invoke(argsValue);
  object argsMap = 
    (argsIsSeq is bool ? (bool)argsIsSeq : argsIsSeq != null) ? 
   ((object)PersistentHashMap.create(((ISeq)((IFn)(Object)SeqVar.getRawRoot()).invoke((object)((ISeq)argsValue))))) : argsValue;
  object sceneName = 
    ((object)RT.get(argsMap, (object)SceneName));

  // Only the keyword :scene-name/RoomScene matches. Any other scene, or a missing name, returns
  // null and leaves the flag as it is.
  object isRoomScene = ((IFn)(Object)EqualsVar.getRawRoot()).invoke((object)RoomSceneName, sceneName);
  return (isRoomScene is bool ? (bool)isRoomScene : isRoomScene != null) ? 
   ((object)RT.mapUniqueKeys(DbTx, (Object)RT.vector((object)RT.vector(DbAssoc, NewGameSceneReady, Magic.Constants.False)))) : 
   null;
}
/// <summary>
/// Like the other handlers, only the two-argument form (state, args) is supported.
/// </summary>
public override bool HasArity(int arity)
{
  if (arity != 2)
    return false;
  return true;
}
}
