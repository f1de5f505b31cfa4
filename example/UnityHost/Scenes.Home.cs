// The home's, the entrance's, the user's, the settings' and the table's objects in the scenes. GlobalDefault holds
// the views that stay across scenes (the entrance list and the start / queue button, the user's info bar and its
// buttons, the store, the waiting indicator, the settings, the task list window, the theme avatar's touch layer,
// the popups' prefabs);
// Home its guild and help buttons, entrance bar, entrance group, toolbar button and theme avatar; RoomScene
// the host room's tap target, the bet-level objects, the table's sets and a drag area on the cards'
// layer. Each world object with a collider is in front of its scene's camera.
using System.Collections.Generic;
using System.Linq;
using Common.GameModel;
using Components;
using Components.AddressBookManager;
using Components.Browser;
using Components.Cam;
using Components.common;
using Components.GameEntrance;
using Components.GlobalScene;
using Components.HighlightEffect.Scripts;
using Components.PrivacyPolicy.Script;
using Components.RoomStoredItems;
using Components.Table.Scripts;
using Components.Table.Scripts.BetLevelTool;
using Components.TaskList;
using Components.TopicApp.BetLevelApp;
using Components.UI;
using Components.UI.PlayerInfo;
using Components.UI.Setting;
using Components.User;
using Components.WorldInput;
using Home.ToolBar;
using Home3D;
using UnityEngine;
using UnityEngine.UI;

namespace UnityHost
{
    public static partial class Scenes
    {
        static void HomeGlobalViews(Transform ui)
        {
            var entrances = View<GameEntranceListView>(ui, "GameEntranceList", false);
            Get<FlagView>(entrances, "itemPrefab").gameObject.SetActive(false);
            View<StartOrQueueView>(ui, "StartOrQueue", false);
            View<MyInfoView>(ui, "MyInfo", true).gameObject.AddComponent<MyInfoPlayerView>();
            View<CoinToMoneyView>(ui, "CoinToMoney", true);
            View<RechargeWuxingView>(ui, "RechargeWuxing", true);
            View<RechargeGemView>(ui, "RechargeGem", true);
            Set(View<FeatureTip>(ui, "UserMoneyTip", true), "id", "usermoney");
            View<PropStoreView>(ui, "PropStore", false);
            View<Waiting>(ui, "Waiting", false);
            View<SettingButtonView>(ui, "SettingButton", true);
            View<SettingRedPointView>(ui, "SettingRedPoint", true);
            View<SettingPanelView>(ui, "SettingPanel", false);
            View<PrivacyPolicyView>(ui, "PrivacyPolicy", false);
            View<ShippingAddressBookView>(ui, "ShippingAddressBook", false);
            View<ThemeAvatarTouchUIView>(ui, "ThemeAvatarTouch", false);
            var window = View<TaskListWindow>(ui, "TaskListWindow", false);
            Set(window, "_windowHeights", new[] { 200f, 400f, 600f });
            Set(window, "uiAnim", window.gameObject.AddComponent<Components.UIAnimation.UIAnimationInOutPlaylist>());

            // The popups' prefabs, kept under an inactive object: the in-app browser of the desktops.
            var prefabs = new GameObject("Popups");
            prefabs.SetActive(false);
            var browser = View<InnerBrowser>(prefabs.transform, "InnerBrowser", true);
            Get<GameObject>(browser, "browserGo").AddComponent<ZenFulcrum.EmbeddedBrowser.Browser>();
            Set(new GameObject("PopupConfig").AddComponent<GameBase.PopupConfig>(), "popups", new MonoBehaviour[] { browser });
        }

        static void HomeViews(Transform ui)
        {
            var bar = View<EntranceBarView>(ui, "EntranceBar", false);
            var prefab = Placeholder<EntranceBarItemView>(bar.transform, "entrance");
            prefab.gameObject.SetActive(false);
            bar.prefabs = new[] { prefab };

            var home3D = new GameObject("Home3D").transform;
            var group = home3D.gameObject.AddComponent<GameObjectGroup>();
            var delegateView = View<EntraneVisibilityDelegateView>(home3D, "EntranceVisibility", true);
            var decoration = new GameObject("Decoration");
            decoration.transform.SetParent(home3D, false);
            Set(group, "items", new[] { delegateView.gameObject, decoration });
            View<Home3DAvatarShowView>(home3D, "ThemeAvatar", true);
            var rotate = View<ThemeCamRotateView>(home3D, "ThemeCamRotate", true);
            Set(rotate, "context", ThemeCamRotateContext.Home);
            View<Home2.HomePlayerAvatarView>(ui, "HomePlayerAvatar", true);
            var toolBar = View<ToolBarButtonEvent>(ui, "ToolBarRecord", true);
            Get<GameObject>(toolBar, "m_Background").SetActive(false);
        }

        static void HomeRoomObjects(Transform table)
        {
            var rotate = View<ThemeCamRotateView>(table, "ThemeCamRotate", true);
            Set(rotate, "context", ThemeCamRotateContext.Room);

            // The host room's decoration, which the player taps (the Room layer, at the middle of the screen: tap 960 540).
            var host = new GameObject("HostRoom");
            host.transform.SetParent(table, false);
            host.SetActive(false);
            var tapView = host.AddComponent<HostRoomTapEventView>();
            var decoration = new GameObject("HostDecoration") { layer = LayerMask.NameToLayer("Room") };
            decoration.transform.SetParent(host.transform, false);
            decoration.transform.position = new Vector3(0, 10, 0);
            decoration.transform.localScale = new Vector3(2, 2, 2);
            decoration.AddComponent<Collider>();
            var progress = new GameObject("TapProgress").AddComponent<Animator>();
            progress.transform.SetParent(host.transform, false);
            Set(tapView, "_settings", new List<HostRoomTapEventView.HostTapSetting>
            {
                new HostRoomTapEventView.HostTapSetting
                {
                    tapAnimator = decoration.AddComponent<Animator>(),
                    tapParamName = "tap",
                    progressAnimator = progress,
                    timesParamName = "times",
                    tapTimesCondition = new List<HostRoomTapEventView.HostTapSetting.TapConditionInfo> { new HostRoomTapEventView.HostTapSetting.TapConditionInfo { nameHash = 0, value = 3 } },
                    clips = new List<AnimationClip>(),
                    tapEffects = new List<GameObject>(),
                },
            });
            host.SetActive(true);

            // The cards' area, dragged over on the Cards layer (below the host room on screen: drag 960 353 1200 353).
            var cards = new GameObject("CardsArea") { layer = LayerMask.NameToLayer("Cards") };
            cards.transform.SetParent(table, false);
            cards.transform.position = new Vector3(0, 8, 0);
            cards.transform.localScale = new Vector3(8, 1, 2);
            cards.AddComponent<Collider>();
            var drag = cards.AddComponent<DragLineHitListener>();
            drag.startDragLayer = "Cards";
            drag.draggingLayers = new[] { "Cards" };

            // The objects of the bet levels: the higher tables' decoration, and the table's cloth.
            var vip = View<ActiveByBetLevel>(table, "HighBetDecoration", true);
            Set(vip, "showLevel", BetLevel.高手入门);
            Set(vip, "activeAtUndefined", false);
            var cloth = new GameObject("TableCloth");
            cloth.transform.SetParent(table, false);
            cloth.SetActive(false);
            cloth.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material((Shader)null) { name = "default" } };
            var byLevel = cloth.AddComponent<MaterialByBetLevel>();
            Set(byLevel, "configs", new[]
            {
                new MaterialByBetLevel.MaterialConfig { BetLevel = BetLevel.Undefined, Materials = new[] { new Material((Shader)null) { name = "cloth-green" } } },
                new MaterialByBetLevel.MaterialConfig { BetLevel = BetLevel.高手入门, Materials = new[] { new Material((Shader)null) { name = "cloth-red" } } },
            });
            cloth.SetActive(true);
            var tableSwitch = View<TableSwitchView>(table, "TableSwitch", true);
            Set(tableSwitch, "tables", new[] { "SquareTable", "RoundTable" }.Select(n => Placeholder<Transform>(tableSwitch.transform, n).gameObject).ToArray());
        }
    }
}
