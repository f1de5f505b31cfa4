/*
 * Sub-controller that refreshes the current user's info views and wires up the currency and store
 * buttons. Login, or an info update for the current user, leads to RefreshUserInfo. That method
 * pushes the player model, the user's own host room while idle, and the avatar, highlights and
 * info view on Home. The recharge buttons open the prop store behind a loading view, and the
 * exchange button converts coins and then refreshes. SaveUserInfoBeforeUpdate and
 * MakeAddUserReward work together: the first takes pending rewards off the balances, and the
 * second adds them back one at a time through forced values.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using static App;
using Common;
using Components.DataCenter;
using Components.Entitlement;
using Components.Ext;
using Components.Extend;
using Components.GameData.Scripts.Stored;
using Common.GameModel;
using Components.GlobalScene;
using Components.GlobalSceneTransition.Controller;
using Components.GlobalSceneTransition.Model;
using Home;
using Components.Login;
using Components.LoginInterface;
using Components.Operation;
using Components.Prop;
using Components.Record;
using Components.RoomStoredItems;
using Components.RoomUtils;
using Components.Store;
using Components.UI;
using Components.UI.PlayerInfo;
using Components.UserStoreInfo;
using GameBase;
using Nornerio.Bamboo.PubSub;
using Nornerio.Bamboo.Rx;
using Nornerio.Bamboo.UI;
using Nornerio.CoreData.Hyperlink.Extends.Types;
using Nornerio.CoreData.Prop;
using Nornerio.CoreData.StoredItem;
using Nornerio.CoreData.StoredItem.Hub;
using Nornerio.CoreData.User;
using LitJson;
using UiStoredItem;
using UniRx;
using UnityEngine;
using GameModel = Common.GameModel;
using MessageBox = Components.MessageBox;
using Components.Topic;
using ActionTopic = Components.Topic.ActionTopic;
using Nornerio.Bamboo.License;
using Components.GamePropsStore.Scripts.View;

namespace Components.User
{
    public partial class UserCtrler : SubCtrler
    {
        /// <summary>
        /// Looked up on every access; the `as` cast yields null if the registered controller is not
        /// a GlobalSceneController.
        /// </summary>
        private GlobalSceneController globalScene =>
            App.controllerHub.GetSceneController(SceneType.GlobalDefault) as GlobalSceneController;

        protected override IEnumerable<IDisposable> SubscribeTopic(PubSub topics)
        {
            yield return topics.Subscribe<Topic.LoginSuccessTopic>(OnLoginEntrance);
            // Updates for other users are ignored.
            yield return topics.Subscribe<DataCenter.UserPropInfoUpdatedTopic>(topic =>
            {
                if (topic.NewUserInfo.userName == App.database.CurrentUsername)
                {
                    RefreshUserInfo();
                }
            });
        }


        private void OnLoginEntrance(Topic.LoginSuccessTopic topic)
        {
            RefreshViews();
        }

        
        /// <summary>
        /// Does nothing until a current username exists.
        /// </summary>
        private void RefreshViews()
        {
            if (App.database.CurrentUsername != null)
            {
                RefreshUserInfo();
                InitRechargeView();
                InitExchangeCoinsView();
            }
        }

        /// <summary>
        /// Nothing happens unless the app is showing the current user. Non-null force values
        /// replace the shown balances.
        /// </summary>
        public void RefreshUserInfo(
            long? forceWuxing = null, 
            long? forceGem = null)
        {
            if (!App.database.IsShowingSelf)
                return;
            
            var playerModel = new PlayerModel(App.database.UserData)
            {
                status = GameModel.PlayerModel.Status.Joined, 
                forceGem = forceGem,
                forceWuxing = forceWuxing,   
                gameType = AppController.GameType,
                nameMode = UserAndAliasNameView.Mode.SwitchAliasFirst,
                showPlayerName = RoomDataAdapter.IsFriendGame
                                 && App.database.UserData != null
                                 && App.database.CurrentGameStatus == DataCenter.GameStatus.Idle
            };
            
            PushToView(playerModel);
            if (App.database.CurrentGameStatus == DataCenter.GameStatus.Idle)
            {
                // The own host room shows only while idle and only if IsShowingSelf is set.
                HostRoomViewController.SetMyRoomView(obj =>
                {
                    PushToView(obj);
                });

                //判断是否在首页或者房间中，选择渲染StoryBoard 的 Model
                if (App.database.NowUserScene.IsInGame && !App.appController.IsReplay)
                {
                    PushToView(new MyInfoView.Model
                    {
                        playerModel = playerModel
                    });
                }
            }

            // On the Home scene the table highlight uses the newest item of each type.
            if (SceneLoader.Instance.NowSceneName == SceneType.Home)
            {
                PushToView(new Home2.HomePlayerAvatarView.Model()
                {
                    UserInfo = App.database.UserInfo
                });
                
                var validUserItems = App.database.UserInfo.GetSafeItems().FindNewestItemForEachType();
                
                GamePropsStore.Scripts.View.HighlightEffectView.RefreshTableHighlight(validUserItems);

                PushToView(new MyInfoView.Model
                {
                    playerModel = playerModel
                });
            }
        }

        public void InitExchangeCoinsView()
        {
            PushToView(new CoinToMoneyModel
            {
                onClick = () =>
                {
                    // Captured before the request, so diff is the gain from this exchange; for
                    // example, 100 before and 250 after gives 150.
                    var oldMoney = App.database.Wuxing;

                    Waiting.CreateInstance("转换中");
                    
                    // The first argument is passed as -1, as written.
                    App.dataUpdater.ExchangeCoins(-1, resp =>
                    {
                        // On failure the waiting indicator is cleared, and no refresh or
                        // report happens.
                        if (!resp.IsSuccess)
                        {
                            Waiting.ClearInstance();
                            MessageBox.BadServerRespTips(resp.errorMsg);
                            return;
                        }
                        
                        Waiting.ClearInstance();

                        var diff = resp.balance.money - oldMoney;

                        if (diff != 0)
                        {
                            // Pushed only when the balance changed, with a single change slot that
                            // is left unset.
                            var moneyAnimModel = new MoneyChangeAnimModel();
                            moneyAnimModel.changes = new MoneyChangeModel.Change[1];
                            PushToView(moneyAnimModel);
                        }

                        RefreshUserInfo();
                        
                        GA.Report(GameAnalyticsSDK.GAResourceFlowType.Source, "gold", "AllCoinToMoney", diff, GA.Resource.ResourceCurrency.wx);
                    });
                    // Reported right after the request is sent, without waiting for the response.
                    GA.Report(GADesigns.voucher_Change, "all");
                }
            });
        }

        /// <summary>
        /// Adds the reward to the caller's running totals and refreshes with them as forced values.
        /// For example, wuxing 850 plus a 100 reward shows 950. Other reward types return without a
        /// refresh.
        /// </summary>
        public void MakeAddUserReward(PropertyReward reward, ref long wuxing, ref long gem)
        {
            switch (reward.type)
            {
                case PropertyRewardType.Wuxing:
                    wuxing += reward.wuxingAmount;
                    break;
                case PropertyRewardType.Gem:
                    gem += reward.gemAmount;
                    break;
                default:
                    return;
            }

            RefreshUserInfo(wuxing, gem);
        }
        
        /// <summary>
        /// Takes every reward's wuxing and gem amounts off the current balances to get the values
        /// before the rewards. For example, wuxing 1000 with rewards of 100 and 50 gives 850.
        /// </summary>
        public (long wuxing,long gem) SaveUserInfoBeforeUpdate(List<PropertyReward> rewards)
        {
            var wuxing = App.database.Wuxing;
            var gem = App.database.Gem;
            
            foreach (var reward in rewards)
            {
                wuxing -= reward.wuxingAmount;
            }
            
            foreach (var reward in rewards)
            {
                gem -= reward.gemAmount;
            }
            
            return (wuxing, gem);
        }

        /// <summary>
        /// Returns the subscription so the caller can dispose it. The action runs only when the
        /// nickname is non-empty, with the text "nickname-username".
        /// </summary>
        public static IDisposable UpdateAsAliasAndUsername(string username, Action<string> action)
        {
            return App.dataUpdater.GetOrSyncUserInfo(username)
            .Subscribe(info =>
            {
                if (!string.IsNullOrEmpty(info.nickName))
                {
                    action(info.nickName + "-" + username);
                }
            });
        }

        /// <summary>
        /// Fetches the user asynchronously and pushes an avatar model; errors show a silent network
        /// tip and are logged.
        /// </summary>
        public static void SetPlayerView(string userName, Action<object> pushToView)
        {
            if (string.IsNullOrEmpty(userName))
                return;
            var item = App.dataUpdater.GetOrSyncUserInfo(userName);
            item.Subscribe(user => {
                pushToView(new Home2.HomePlayerAvatarView.Model()
                {
                    UserInfo = user
                });
            }, (err) => {
                MessageBox.SilentBadNetwork(err);
                DebugWrapper.LogExceptionWithExtraMessage(err,"获取用户信息失败");
            });
        }
        

        /// <summary>
        /// Lobby version: publishes a click topic before opening the store. The wuxing button also
        /// hides the "usermoney" feature tip.
        /// </summary>
        public void InitRechargeView()
        {
            // 吾幸
            PushToView(new RechargeWuxingModel()
            {
                onClick = () =>
                {
                    App.Topics.Publish(App.database.BuildActionClickTopic(ActionTopic.ClickId.ClickWuxingPropStore));
                    ClickOpenStoreAndLoadingView(LoadingViewType.StoreEntryToAddWuxing, PropertyRewardType.Wuxing);
                    
                    PushToView(new HighlightEffect.Scripts.FeatureTip.Model { ID = "usermoney", IsShow = false });
                }
            });
            // 宝石
            PushToView(new RechargeGemModel()
            {
                onClick = () =>
                {
                    App.Topics.Publish(App.database.BuildActionClickTopic(ActionTopic.ClickId.ClickGemPropStore));
                    ClickOpenStoreAndLoadingView(LoadingViewType.StoreEntryToAddGem, PropertyRewardType.Gem);
                }
            });
        }

        /// <summary>
        /// In-game version: no click topic is published, and in-game loading types are used.
        /// </summary>
        public void InitRechargeViewInGame()
        {
            // 吾幸
            PushToView(new RechargeWuxingModel()
            {
                onClick = () =>
                { 
                    ClickOpenStoreAndLoadingView(LoadingViewType.StoreEntryInGameWuxing, PropertyRewardType.Wuxing);
                    PushToView(new HighlightEffect.Scripts.FeatureTip.Model { ID = "usermoney", IsShow = false });
                }
            });
            // 宝石
            PushToView(new RechargeGemModel()
            {
                onClick = () =>
                {
                    ClickOpenStoreAndLoadingView(LoadingViewType.StoreEntryInGameGem, PropertyRewardType.Gem);
                }
            });
        }

        /// <summary>
        /// 执行函数之后，再显示界面
        /// 1、先展示加载动画
        /// 2、刷新数据
        /// 3、展示道具店
        /// </summary>
        public void ClickOpenStoreAndLoadingView(LoadingViewType loadingViewType, PropertyRewardType propertyRewardType,StoredItemType storedItemType = StoredItemType.None)
        {
            // The request is reported before the loading view appears and the store opens.
            Prop.GAImportProp.PropStore.RequireShow(Enum.GetName(typeof(LoadingViewType), loadingViewType));
            // 需显示 加载动画
            PushToViewNoBlocking(new LoadingViewModel(loadingViewType,true));

            // Each value emitted by Show closes the loading view. On error it is closed with the
            // error flag instead.
            globalScene.PropStoreCtrler.Show(propertyRewardType,storedItemType: storedItemType)
                .Subscribe(_ =>
                {
                    // 关闭 加载动画
                    PushToViewNoBlocking(new LoadingViewModel(loadingViewType));
                },exp=>
                {
                    // 关闭 加载动画
                    PushToViewNoBlocking(new LoadingViewModel(loadingViewType, false, true));
                    DebugWrapper.LogExceptionWithExtraMessage(exp,"刷新道具店数据失败");
                });
        }

        /// <summary>
        /// Same flow as the overload above, but the store is opened with a ready-made option.
        /// </summary>
        public void ClickOpenStoreAndLoadingView(LoadingViewType loadingViewType, PropStoreCtrler.Option option)
        {
            Prop.GAImportProp.PropStore.RequireShow(Enum.GetName(typeof(LoadingViewType), loadingViewType));
            // 需显示 加载动画
            PushToViewNoBlocking(new LoadingViewModel(loadingViewType, true));

            globalScene.PropStoreCtrler.Show(option)
                .Subscribe(_ =>
                {
                    // 关闭 加载动画
                    PushToViewNoBlocking(new LoadingViewModel(loadingViewType));
                }, exp =>
                {
                    // 关闭 加载动画
                    PushToViewNoBlocking(new LoadingViewModel(loadingViewType, false, true));
                    DebugWrapper.LogExceptionWithExtraMessage(exp, "刷新道具店数据失败");
                });
        }
    }
}
