/*
 * Drives the game-entrance UI from state held in the app's Clojure context map. Subscribe polls
 * that map on every LateUpdate and builds two streams, each deduplicated with
 * DistinctUntilChanged. The first turns queue and scene state into a StartOrQueueView model
 * through QueueEntityStatus and RefreshQueueEntity. The second turns the entrance model and a
 * visibility flag into the shared list view model through RefreshGameEntranceListView. User-info
 * and scene-load events force that second refresh directly. Queue requests and view hiding go out
 * as hyperlink maps, and BuildContext supplies the effect handler that turns queue actions into
 * room-server requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppIntegrated;
using clojure.lang;
using Common;
using Components.Bubble;
using Components.Cam;
using Components.Extend;
using Components.Game;
using Components.GlobalQueue;
using Components.GlobalQueue.Extend;
using Components.Topic;
using ActionTopic = Components.Topic.ActionTopic;
using Components.View;
using CSMJ.Room.PiaoView;
using Nornerio.Bamboo.PubSub;
using Nornerio.ClojureTool;
using Nornerio.CoreData.Games;
using Nornerio.UI;
using Home;
using JetBrains.Annotations;
using Lib.Event;
using TheGoldenMatches.Core;
using UniRx;
using Components.DataCenter;

namespace Components.GameEntrance {
public partial class GameEntranceCtrler {
    private const  string TAG              = nameof(GameEntranceCtrler);
    /// <summary>
    /// Shared view model that RefreshGameEntranceListView mutates in place and HideForUI reads, so
    /// it must be non-null before the first LateUpdate after Subscribe. Each refresh pushes and
    /// publishes this same instance, so receivers hold a reference rather than a snapshot.
    /// </summary>
    private        GameEntranceListViewModel _model;
    // 定义位置
    private static readonly Keyword KeyServer = Clj.Keyword("design", "safe-game-server");
    /// <summary>
    /// Maps a field id to its field data; QueueEntityStatus looks up the first on-going id here.
    /// </summary>
    private static readonly Keyword KeyField = Clj.Keyword("design", "game-field-map");
    private static readonly Keyword KeyModel = Clj.Keyword("design", "entrance-model");

    // 定义位置
    private static Keyword KeyQReady = Clj.Keyword("design", "queue-ready-to-fire");
    /// <summary>
    /// Sequence of on-going ids; IsGlobalQueueMode counts its elements and HideForUI takes the
    /// first one.
    /// </summary>
    private static Keyword KeyQOnGoing = Clj.Keyword("design", "queue-on-going");
    private static Keyword KeyInQueue = Clj.Keyword("design", "in-global-queue?");
    private static Keyword KeyQueueLen = Clj.Keyword("design", "global-queue-length");

    // 定义位置
    private static Keyword KeyInGame = Clj.Keyword("design", "in-game-type");
    private static Keyword KeyInField = Clj.Keyword("design", "in-game-field");
    /// <summary>
    /// This key and KeyName hold functions, not values; the properties below invoke them with the
    /// in-game-type value.
    /// </summary>
    private static Keyword KeyCount = Clj.Keyword("design", "f-player-count");
    private static Keyword KeyName = Clj.Keyword("design", "f-game-name-in-circle");


    // api
    private static readonly Keyword FieldsEventId = Clj.Keyword("op-id", "fields-by-types");
    private static readonly Keyword ServersEventId = Clj.Keyword("op-id", "game-server-list");
    
    /// <summary>
    /// Every property below reads the context afresh on each access, so nothing here is cached
    /// between frames.
    /// </summary>
    private static object Ctx => App.CljSystem.Context;

    /// <summary>
    /// A missing key reads as false, so "not queuing" is the default.
    /// </summary>
    public static bool IsInGlobalQueue => Ctx.Get(KeyInQueue).CastBool(false);
    private static int QueueLen => Ctx.Get(KeyQueueLen)!.CastInt(0);
    /// <summary>
    /// Any non-null in-game-type value counts as being in a game, whatever its content.
    /// </summary>
    public static bool IsInGame => Ctx.Get(KeyInGame) != null;
    public static string InField => Ctx.Get(KeyInField).CastString();
    public static object GameServers => Ctx.Get(KeyServer);

    private static object EntranceModel => Ctx.Get(KeyModel);
    private static object Ready => Ctx.Get(KeyQReady);
    public static object OnGoing => Ctx.Get(KeyQOnGoing);

    /// <summary>
    /// Two or more on-going ids mean global-queue mode, e.g. two ids give true while one id or none
    /// gives false.
    /// </summary>
    public bool IsGlobalQueueMode => OnGoing.CastEnumerable().Count() > 1;
    /// <summary>
    /// Fetches the function stored under KeyCount, calls it with the current in-game type, and
    /// defaults to 0 when the result is absent.
    /// </summary>
    private static int PlayerCountOfInGame => Ctx.Get(KeyCount).CastFn().invoke(Ctx.Get(KeyInGame)).CastInt(0);
    private static string GameNameOfInGame => Ctx.Get(KeyName).CastFn().invoke(Ctx.Get(KeyInGame)).CastString();
    
    /// <summary>
    /// Builds the context fragment that registers a handler under :effect-fns for the
    /// :effect/game-server-action effect. The handler switches on the name of the :action keyword:
    /// "start-queue" requests queueing on the current server, and "stop-queue" cancels it. Any
    /// other action is ignored, and the handler always returns null.
    /// </summary>
    public static object BuildContext() {
        return Clj.Map(
                       Clj.Keyword("effect-fns"),
                       Clj.Map(Clj.Keyword("effect", "game-server-action"), Clj.Fn((ctx, gsa) => {
                           switch (gsa.Get(Clj.Keyword("action")
                           ).CastKeyword()?.Name) {
                               case "start-queue":
                                   RoomAdapter.ReqQueueToCurrentServer(true);
                                   break;

                               case "stop-queue":
                                   RoomAdapter?.ReqQueueToCurrentServer(false);
                                   break;
                           }

                           return null;
                       }))
                       );
    }

    private static bool IsServerGameStarted => RoomDataAdapter.IsGameStarted;
    private static bool IsInServerQueue => App.database.IsQueuing;
    private static string CurrentUsername => App.database.CurrentUsername;
    private static SceneType NowSceneName => App.SceneLoader.NowSceneName;
    private static Nornerio.CoreData.User.UserPropInfo UserInfo => App.database.UserInfo;
    /// <summary>
    /// While a scene is loading this reports the previous scene, so the queue button keeps the
    /// state of the scene still on screen until the load ends.
    /// </summary>
    private static SceneType NowLoadedSceneName => App.SceneLoader.IsLoading ? App.SceneLoader.LastSceneName : App.SceneLoader.NowSceneName;
    private static CameraPresetType NowCameraPresetType => CameraManager.CurrentInstance.CurrentCameraPreset.type;
    /// <summary>
    /// Resolves to null when the room-scene controller is not a RoomControllerAdapterBase.
    /// </summary>
    private static RoomControllerAdapterBase RoomAdapter => App.controllerHub.GetSceneController(SceneType.RoomScene) as RoomControllerAdapterBase;

    /// <summary>
    /// Disposing the returned CompositeDisposable stops the polling streams and both event
    /// listeners together.
    /// </summary>
    public IDisposable Subscribe(PubSub topics) {

        // Per-frame polling; DistinctUntilChanged on the tuples below lets a view update through
        // only on frames where the tuple's values differ from the previous frame.
        var everyUpdate = Observable.EveryLateUpdate();

        // 队列状态
        var queueEntityStatus = everyUpdate.Select(_ => QueueEntityStatus()).DistinctUntilChanged();

        // 队列状态
        var queueEntityListener = queueEntityStatus.Subscribe(RefreshQueueEntity);
        
        // 数据更新
        var clojureModel = everyUpdate.Select(_ => (EntranceModel, NeedShowEntranceList))
                .DistinctUntilChanged()
                .Subscribe(data => { RefreshGameEntranceListView(data.Item1, data.Item2); });

        /*
         * 用户变化
         */
        var userInfoUpdatedTopic = topics.Subscribe<UserPropInfoUpdatedTopic>(topic => {
            // Only updates about the signed-in user trigger a refresh. The forced refresh bypasses
            // the per-frame dedupe, so it repaints even when the polled tuple is unchanged.
            if (topic.NewUserInfo.userName == CurrentUsername) {
                // 数据有变化刷新
                RefreshCurrentGameEntranceListView();
            }
        });

        /*
         * 场景变化
         */
        var onSceneLoadFinish = App.SceneLoader.OnSceneLoadFinish.Subscribe(_ => {
            // 数据有变化刷新
            RefreshCurrentGameEntranceListView();
        });
        
        return new CompositeDisposable
                (
                 clojureModel,
                 queueEntityListener,
                 userInfoUpdatedTopic,
                 onSceneLoadFinish
                );
    }
    
    // 队列状态
    private (StartOrQueueView.Mode mode, bool isInHome, bool isFriendGame, bool isGlobalQueue, int scanPlayerCount, string text) QueueEntityStatus() {
        // Based on the loaded scene, so it stays true while Home is still showing during a load.
        var isInHome          = NowLoadedSceneName == SceneType.Home;
        var canShowInThisView = IsGlobalQueueMode;
        var mode = StartOrQueueView.Mode.Hide;

        // Hides the Start button when the server panel is expanded or nothing is on-going. In Home
        // it also hides it when the first on-going field cannot join the global queue. The only
        // call passes isHome false, so the field lookup does not run there.
        bool HideForUI(bool isHome) {
            if (_model.IsExpandServer) return true;
            var firstOngoing = OnGoing.CastEnumerable().FirstOrDefault();
            if (firstOngoing == null) return true;
            return isHome && !DataConverter.CanFieldGlobalQueue(Ctx.Get(KeyField).Get(firstOngoing));
        }

        // 什么状态显示什么？
        switch (NowLoadedSceneName) {
            case SceneType.Home:
                mode = IsInGlobalQueue ? StartOrQueueView.Mode.Queue : (IsInGame ? StartOrQueueView.Mode.QueueSuccess : StartOrQueueView.Mode.Hide);
                break;
            case SceneType.RoomScene:
                if (IsServerGameStarted) {
                    mode = StartOrQueueView.Mode.Hide;
                } else {
                    mode = IsInGlobalQueue || IsInServerQueue ? StartOrQueueView.Mode.Queue : (IsInGame ? StartOrQueueView.Mode.QueueSuccess : (HideForUI(isHome: false) ? StartOrQueueView.Mode.Hide : StartOrQueueView.Mode.Start));
                }

                break;
        }

        var  scanPlayerCount = 0;
        string text = null;

        // The count and text are filled only in global-queue mode. For example, mode Queue with
        // one on-going id yields count 0 and text null, even while queuing.
        if (canShowInThisView) {
            switch (mode) {
                case StartOrQueueView.Mode.Queue:
                    scanPlayerCount = QueueLen;
                    break;
                case StartOrQueueView.Mode.QueueSuccess:
                    scanPlayerCount = PlayerCountOfInGame;
                    break;
            }
            
            if (mode == StartOrQueueView.Mode.QueueSuccess) {
                text = GameNameOfInGame;
            }
        }

        // The tuple's isGlobalQueue slot carries canShowInThisView, the on-going count test, not
        // IsInGlobalQueue.
        return (mode, isInHome, RoomDataAdapter.IsFriendGame, isGlobalQueue: canShowInThisView, scanPlayerCount: scanPlayerCount, text: text);
    }

    // 更新视图界面
    private void RefreshQueueEntity((StartOrQueueView.Mode mode, bool isInHome, bool isFriendGame, bool isGlobalQueue, int scanPlayerCount, string text) d) {
        // Only Queue and Start get a click handler: Queue cancels, Start continues the queue and
        // records the start-button event. Hide and QueueSuccess get null.
        PushToViewNoBlocking(new StartOrQueueView.Model {
                                                                 mode            = d.mode
                                                                ,isGlobalQueue   = d.isGlobalQueue
                                                                ,scanPlayerCount = d.scanPlayerCount
                                                                ,text            = d.text
                                                                ,onClick = d.mode switch {
                                                                     StartOrQueueView.Mode.Queue => () => CancelQueue("Click3DCancel")
                                                                    ,StartOrQueueView.Mode.Start => () => {
                                                                                                              ContinueQueue("Click3DStart");
                                                                                                              GAImportRoom.StartButton();
                                                                                                          }
                                                                    , _ => null
                                                                }
                                                                , isInHome = d.isInHome
                                                                , isFriendGame = d.isFriendGame
                                                        }
                            );
    }
    
    /*
     * 正式API
     */
    public static void CancelQueue(string source = null) {
        // Parses a hyperlink map from EDN text and hands it to the hyperlink context, which does
        // the actual cancelling; the source argument is not forwarded.
        AppIntegrated.HyperlinkContext.OpenHyperlinks(Clj.Read("{:hyperlink/type :hyperlink.type/game-queue-closer}"));
    }

    public static void ContinueQueue(string source = null) {
        AppIntegrated.HyperlinkContext.OpenHyperlinks(Clj.Read("{:hyperlink/type :hyperlink.type/game-queue}"));
    }

    // 这个API不对外公布，用来处理进入羁绊拍照模式的时候隐藏界面用
    public static void HideFieldViews() {
        // Sends a bridge-view hyperlink for the game entrance with both show-field and
        // show-selection set to false.
        AppIntegrated.HyperlinkContext.OpenHyperlinks(Clj.Read(@"{
:hyperlink/type :hyperlink.type/bridge-view
:bridge-view-id :bridge-view-id/game-entrance
:show-field     false
:show-selection false}"));
    }
    // ⬆️⬆️ 正式API 以上⬆️⬆️
    public static bool ShowRecharge(object server) {
        // Returns true and opens the recharge guide only when the user's wuxing hits the field's
        // minimum per IsHitMin; otherwise it returns false and shows nothing.
        var wuxing = DataConverter.GetFieldMinWuxing(server);

        if (DataConverter.IsHitMin(wuxing, UserInfo.wuxing)) {
            var serverGametype = DataConverter.GetFieldGameType(server).Let(ExtendServerGameType.ToServerGameType);
            // Uses an empty prefix when the game type does not convert or converts to NoneType, so
            // the message then starts with the entrance name.
            var type = serverGametype is { } t && t != ServerGameType.NoneType ? t.ToFriendlyName() : "";
            var name       = DataConverter.GetFieldEntranceName(server);
            var needToShow = type + name + "需要" + wuxing.ToFriendlyString("0.#") + "悟性";
            App.GameLoader.ShowRechargeGuide(server, null, needToShow);
            return true;
        }

        return false;
    }

    // 需要显示
    private static bool NeedShowEntranceList {
        get {
            // Uses NowSceneName, unlike QueueEntityStatus, which uses the loaded scene. Home shows
            // the list unless globally queuing. Room requires no started game, no in-game type and
            // no queue of either kind. Other scenes never show it.
            var justShow = NowSceneName switch {
                    SceneType.Home => !IsInGlobalQueue,
                    SceneType.RoomScene => !IsServerGameStarted
                                           && !IsInGame
                                           && !IsInServerQueue
                                           && !IsInGlobalQueue,
                    _ => false
            };

            // Even when the scene allows it, the list also needs user info, the self view, a
            // camera preset outside HideEntranceCameras, and no temporary hide request.
            return justShow
                   && UserInfo != null
                   && App.database.IsShowingSelf
                   && !HideEntranceCameras.Contains(NowCameraPresetType)
                   && !App.database.NeedTempHideEntranceUI;
        }
    }

    /// <summary>
    /// Camera presets during which the entrance list is suppressed; checked on every poll through
    /// NeedShowEntranceList.
    /// </summary>
    private static readonly HashSet<CameraPresetType> HideEntranceCameras = new HashSet<CameraPresetType> {
                                                                                                     CameraPresetType.MatchBoardCloseup
                                                                                                   , CameraPresetType.EaselCloseup
                                                                                                   , CameraPresetType.Task3DFlowerCloseup
                                                                                                   , CameraPresetType.MusicBoxFlowerCloseup
                                                                                                   , CameraPresetType.FriendDoorCloseup
                                                                                                   , CameraPresetType.FriendDoorForHomeCloseup
                                                                                                   , CameraPresetType.FriendHome
                                                                                                   , CameraPresetType.FriendHomeClose
                                                                                                   , CameraPresetType.TreasureBox
                                                                                                   , CameraPresetType.FinalScore
                                                                                                  };
    /// <summary>
    /// A boolean :show in the Clojure model overrides autoShow. For example, :show false hides the
    /// list even when autoShow is true, and an absent or non-boolean :show falls back to autoShow.
    /// </summary>
    private void RefreshGameEntranceListView(object model, bool autoShow) {
        var showFromClojure = model.Get(Clj.Keyword("show"));
        
        var show = showFromClojure is bool b ? b : autoShow;
        
        _model.CljModel         = model;
        _model.IsShow           = show;
        _model.HideByQueueing   = IsInGlobalQueue;
        // Absent show-field and show-selection read as false, i.e. collapsed panels.
        _model.IsExpandServer   = model.Get(Clj.Keyword("show-field")).   CastBool(false);
        _model.IsExpandMultiPanel = model.Get(Clj.Keyword("show-selection")).CastBool(false);

        _model.TopGameType = model.Get(Clj.Keyword("top-game-type")).CastKeyword().ToServerGameType();
        _model.ResortMultiGame = model.Get(Clj.Keyword("only-global-game?")).CastBool();
        _model.SelectingMultiServers = model.Get(Clj.Keyword("selection")).CastEnumerable().Cast<string>().ToList();
        _model.OnGoing               = model.Get(Clj.Keyword("on-going")).CastEnumerable().Cast<string>().ToList();
        // Each entrance group becomes a GameTypeData. Content items whose :type is not field,
        // entrance or help-entrance are dropped. Groups of type NoneType or Type23ch are removed
        // after mapping.
        _model.Entrances             = model.Get(Clj.Keyword("entrances")).CastEnumerable()
                                       .Select(item => {
                                                   var gameType = item.Get(Clj.Keyword("game-type")).CastKeyword().ToServerGameType();

                                                   var servers = item.Get(Clj.Keyword("content")).CastEnumerable()
                                                           .Select(c => {
                                                                       var typeKeyWord = c.Get(Clj.Keyword("type")).CastKeyword()?.Name;
                                                                       if (typeKeyWord != "field" && typeKeyWord != "entrance" && typeKeyWord != "help-entrance") return null;

                                                                       var serverData = c.Get(Clj.Keyword("field"));
                                                                       var d          = new GameServerData() {EntranceType = typeKeyWord, ServerData = serverData, GameType = gameType, ModelData = c,};

                                                                       // Only "field" items get an id, a multi-select flag
                                                                       // and a wuxing check; for the other kinds these stay
                                                                       // at their defaults, including a null
                                                                       // IsWuxingNotEnough.
                                                                       if (typeKeyWord == "field") {
                                                                           d.FieldId           = serverData.GetFieldId();
                                                                           d.CanMultiSelect    = serverData.CanFieldGlobalQueue();
                                                                           // The closure reads UserInfo when invoked, not when
                                                                           // built, so it reflects a user change made after
                                                                           // this refresh.
                                                                           d.IsWuxingNotEnough = () => serverData.GetFieldMinWuxing().IsHitMin(UserInfo.wuxing);
                                                                       }

                                                                       return d;
                                                                   })
                                                           .Where(d => d != null)
                                                           .ToList()
                                                          ;
                                                   return new GameTypeData() {
                                                                                      GameType   = gameType
                                                                                     ,Servers    = servers
                                                                                     ,ModelData  = item
                                                                             };
                                               }).Where(d => d.GameType is not (ServerGameType.NoneType or ServerGameType.Type23ch))
                                       .ToArray();
        
        // 显示更多游戏
        _model.ShowMoreGameEntry = false;
        // The isClick argument is ignored; each call logs the click with the home flag and
        // publishes a click topic tagged with the game sign.
        _model.OnSelectMoreGame = isClick => {
                                      GAImportHome.ClickEntranceMoreGame(App.database.isInHome);
                                      App.Topics.Publish(ExtendGlobalDataCenter.BuildActionClickTopic(App.database, ActionTopic.ClickId.ClickMoreGame, "from:" + AppController.GameSign));
                                  };
        
        // 刷新界面model
        PushToViewNoBlocking(_model);
        
        // 通知其他界面
        App.Topics.Publish(new EntranceViewUpdatedTopic(){Model = _model});
        
        // 临时隐藏其他User.
        PushToViewNoBlocking(new TempHideModel(_model is {IsShow: true, IsExpandMultiPanel: true}));
    }

    /// <summary>
    /// Forced refresh from live context values, bypassing the dedupe of the polled stream.
    /// </summary>
    private void RefreshCurrentGameEntranceListView() {
        RefreshGameEntranceListView(EntranceModel, NeedShowEntranceList);
    }
}

/// <summary>
/// Carries the shared _model instance, so it reflects later in-place changes too.
/// </summary>
public class EntranceViewUpdatedTopic {
    public GameEntranceListViewModel Model;
}

public class GameTypeData {
    public ServerGameType GameType;
    public List<GameServerData> Servers;
    /// <summary>
    /// True if any server allows multi-select; a null server list reads as false.
    /// </summary>
    public bool CanMultiSelect => Servers?.Any(s => s.CanMultiSelect) ?? false;
    public object ModelData;
}

public class GameServerData {
    public string EntranceType;
    public ServerGameType GameType;
    public object ServerData;
    public object ModelData;
    public bool CanMultiSelect;
    public string FieldId;
    /// <summary>
    /// Null for non-field entries, so callers must check before invoking.
    /// </summary>
    public Func<bool> IsWuxingNotEnough;
}
}
