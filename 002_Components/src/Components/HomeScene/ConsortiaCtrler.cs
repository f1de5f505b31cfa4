/*
 * Drives the guild screens of the home scene: each user action calls a TeamComm request, shows the
 * waiting indicator while it runs, and turns the reply into a view model handed to PushToView.
 * Every model carries callbacks that point back into this controller, so each screen's buttons
 * start the next request. The entry path is OpenConsortiaView, then GetConsortiaDataAndShow. That
 * step shows either the main guild screen (for a member or leader) or the ranking and no-guild
 * screen, and most sub-screens return to it by fetching again. Guild chat state is held by the
 * TeamChatController singleton: ConnectTeamHall and DisconnectTeamHall attach and detach this
 * controller's handler on its model queue, and login changes, quitting and connection errors all
 * pass through DisconnectTeamHall.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Linq;
using System;
using System.Collections.Generic;
using Nornerio.Bamboo.PubSub;
using UniRx;
using Components.Team;
using Common;
using GameBase;
using clojure.lang;
using Nornerio.ClojureTool;
using Components.GameEntrance;
using Nornerio.CoreData.Games;
using GameBase.EventQueue;
using Consortia.View;
using Components.User;
using Common.GameModel;
using Components.Topic;
using Components.Chat;

namespace Components.HomeScene
{
    public class ConsortiaCtrler : SubCtrler
    {
        /// <summary>
        /// Returns the subscription, which must be disposed to stop handling logins. When the user
        /// changes, the guild chat is disconnected with its cache cleared and the chat list is told
        /// to reset before anything else. The team config is requested on every login success,
        /// whether or not the user changed.
        /// </summary>
        public IDisposable Subscribe(PubSub topics)
        {
            return topics.Subscribe((LoginSuccessTopic topic) => 
            {
                if (topic.IsUserChanged)
                {
                    DisconnectTeamHall(true);
                    PushToView(new ChatListModel { Reset = true });
                }
                TeamComm.GetTeamConfig();
            });
        }

        /// <summary>
        /// 主界面公会按钮，打开公会界面
        /// </summary>
        public void OpenConsortiaView()
        {
            GetConsortiaDataAndShow(false);
        }

        /// <summary>
        /// 获取公会信息，并显示公会界面
        /// </summary>
        private void GetConsortiaDataAndShow(bool isCreateSucc)
        {
            Waiting.CreateInstance("正在获取数据,请稍候...");

            // Membership is decided only by a non-empty TeamLeader. A null reply, a null TeamInfo
            // or an empty leader name all lead to the ranking screen instead of the main screen.
            TeamComm.GetTeamInfo(string.Empty).Subscribe(ret =>
            {
                Waiting.ClearInstance();
                if (ret != null && ret.TeamInfo != null && !string.IsNullOrEmpty(ret.TeamInfo.TeamLeader)) //玩家有公会
                    ShowConsortiaView(ret, isCreateSucc);
                else //玩家没公会
                    GetConsortiaRankAndShow();
            },
            (Exception err) =>
            {
                Waiting.ClearInstance();
                MessageBox.BadNetworkTips(err);
                LogInterfaceInvokeException(err, nameof(TeamComm.GetTeamInfo));
            });
        }

        /// <summary>
        /// 获取玩家所在服务器的公会排行，并显示公会未创建/未加入界面
        /// </summary>
        private void GetConsortiaRankAndShow()
        {
            // A live chat connection is dropped, with its cache cleared, before the no-guild
            // screen is shown, because that screen has no guild chat.
            if(TeamChatController.Instance.IsConnected)
                DisconnectTeamHall(true);

            Waiting.CreateInstance("正在获取数据,请稍候...");

            // Asks for a leaderboard of 30 teams; the returned TeamList is handed unchanged to
            // ShowConsortiaNoneView, which needs it non-null.
            TeamComm.GetTeamLeaderboard(30).Subscribe(ret =>
            {
                Waiting.ClearInstance();
                TeamInfo[] rankData = ret.TeamList;
                ShowConsortiaNoneView(rankData);
            },
            (Exception err) =>
            {
                Waiting.ClearInstance();
                MessageBox.ShowMessage("获取公会列表失败！");
                LogInterfaceInvokeException(err, nameof(TeamComm.GetTeamLeaderboard));
            });
        }

        /// <summary>
        /// 显示公会界面
        /// </summary>
        private void ShowConsortiaView(Components.Team.Team ret, bool isFirstShow)
        {
            // The leader name is compared without regard to case. Only a leader pays for the extra
            // request that counts pending join requests for the main screen; a member goes
            // straight to the overload with a count of 0.
            bool isSelfLeader  = SysImport.strIsEqualIgnoreCase(TeamComm.SelfUserName, ret.TeamInfo.TeamLeader);
            if (isSelfLeader) //是会长身份
            {
                Waiting.CreateInstance("正在获取数据,请稍候...");
                
                TeamComm.GetJoinTeamRequests(TeamComm.SelfTeamName, 100).Subscribe(dataList =>
                {
                    Waiting.ClearInstance();
                    // The count is the length of the returned array. The request asks for at most
                    // 100 entries, so the count is whatever the server sends back under that
                    // limit.
                    int applyAmount = dataList.AskJoinList.Length;
                    ShowConsortiaView(ret, isFirstShow, isSelfLeader, applyAmount);
                },
                (Exception err) =>
                {
                    Waiting.ClearInstance();
                    MessageBox.ShowMessage("拉取申请列表信息失败！");
                    LogInterfaceInvokeException(err, nameof(TeamComm.GetJoinTeamRequests));
                });
            }
            else //是会员身份
            {
                ShowConsortiaView(ret, isFirstShow, isSelfLeader, 0);
            }
        }
        /// <summary>
        /// isFirstShow is true only when this is reached from a successful guild creation; the
        /// normal open path passes false. The callbacks set here are the only way the main screen
        /// reaches the review, log, member and notice screens.
        /// </summary>
        private void ShowConsortiaView(Components.Team.Team ret, bool isFirstShow, bool isSelfLeader, int applyAmount)
        {
            ConsortiaView.Model model = new ConsortiaView.Model();
            model.isShow = true;
            model.isFirstShow = isFirstShow;
            model.showModule = Module.Main;
            model.teamInfo = ret;
            model.isLeader = isSelfLeader;
            model.applyAmount = applyAmount;
            model.onOpenReviewApply = ShowReviewApply;
            model.onOpenLog = ShowConsortiaLog;
            model.onOpenMemberList = ShowConsortiaMemberList;
            model.onOpenModifyNotice = ShowModifyNoticeView;
            // On success, the chat is disconnected with its cache cleared, the main screen is
            // hidden, and the ranking screen is loaded, in that order. If Succ is false, the
            // server's ErrMsg is shown and the main screen stays open.
            model.quitCall = () =>
            {
                Waiting.CreateInstance("正在处理,请稍候...");

                TeamComm.ExitTeam(TeamComm.SelfTeamName).Subscribe(ret1 =>
                {
                    Waiting.ClearInstance();
                    if (ret1.Succ)
                    {
                        DisconnectTeamHall(true);
                        PushToView(new ConsortiaView.Model { isShow = false });
                        GetConsortiaRankAndShow();
                    }
                    else
                    {
                        ConfirmationBox.ShowMessage(ret1.ErrMsg);
                    }
                }, (Exception err) =>
                {
                    Waiting.ClearInstance();
                    ConfirmationBox.ShowMessage("退出公会失败");
                    LogInterfaceInvokeException(err, nameof(TeamComm.ExitTeam));
                });
            };
            // The view decides when to start chat and passes the sendHistory flag through to
            // ConnectTeamHall.
            model.initChatView = ConnectTeamHall;
            PushToView(model);
        }

        /// <summary>
        /// 显示审核申请界面
        /// </summary>
        private void ShowReviewApply()
        {
            Waiting.CreateInstance("正在获取数据,请稍候...");

            // The request list is fetched again each time instead of reusing the count shown on
            // the main screen, so the review screen shows the current requests.
            TeamComm.GetJoinTeamRequests(TeamComm.SelfTeamName, 100).Subscribe(dataList =>
            {
                Waiting.ClearInstance();
                ConsortiaView.Model model = new ConsortiaView.Model();
                model.reviewApplyModel = new ReviewApplyWindow.Model();
                model.isShow = true;
                model.showModule = Module.ReviewApply;

                model.reviewApplyModel.dataList = dataList;
                model.reviewApplyModel.reviewCall = DoReviewApply;
                // Closing reloads the whole guild screen, which also recounts the pending requests
                // after some were handled.
                model.reviewApplyModel.closeCall = () => 
                {
                    GetConsortiaDataAndShow(false);
                };
                PushToView(model);
            },
            (Exception err) =>
            {
                Waiting.ClearInstance();
                MessageBox.ShowMessage("拉取申请列表信息失败！");
                LogInterfaceInvokeException(err, nameof(TeamComm.GetJoinTeamRequests));
            });
        }
        /// <summary>
        /// Sends one response per selected request and reports which ids succeeded. A thrown error
        /// is caught for each request and turned into null, and null or a reply without Succ maps
        /// to -1, so one failure does not abort the others in WhenAll. Example: ids 5, 7 and 9
        /// where 7 fails give rets [5, -1, 9], and the callback gets ([5, 9], false). The id &gt;=
        /// 0 filter means a negative id would be dropped even on success.
        /// </summary>
        private void DoReviewApply(List<ReviewApplyWindow.SelectInfo> selectList, bool isAgree, Action<List<int>, bool> call)
        {
            Waiting.CreateInstance("正在处理,请稍候...");

            var reviewTasks = from selectInfo in selectList
                              select TeamComm.RespJoinTeamRequest(TeamComm.SelfTeamName, selectInfo.id, selectInfo.userName, isAgree)
                                              .Catch((Exception exp) => Observable.Return((TeamBaseResp)null))
                                              .Select(r => { return r != null && r.Succ ? selectInfo.id : -1; });

            Observable.WhenAll(reviewTasks).Subscribe(rets =>
            {
                Waiting.ClearInstance();
                var ret = rets.Where(id => id >= 0).ToList();
                call(ret, ret.Count == selectList.Count);
            },
            (Exception err) =>
            {
                Waiting.ClearInstance();
                MessageBox.BadNetworkTips(err);
                LogInterfaceInvokeException(err, nameof(TeamComm.RespJoinTeamRequest));
            });
        }

        /// <summary>
        /// 显示公会日志界面
        /// </summary>
        private void ShowConsortiaLog()
        {
            // With no team name the log screen is skipped silently, before any waiting indicator
            // is shown.
            if (string.IsNullOrEmpty(TeamComm.SelfTeamName))
                return;

            Waiting.CreateInstance("正在获取数据,请稍候...");

            TeamComm.GetTeamLogList(TeamComm.SelfTeamName, 100).Subscribe(ret =>
            {
                Waiting.ClearInstance();
                ConsortiaView.Model model = new ConsortiaView.Model();
                model.isShow = true;
                model.showModule = Module.Log;
                model.logModel = new ConsortiaLogView.Model()
                {
                    logs = ret.TeamLogList
                };
                PushToView(model);
            },
            (Exception err) =>
            {
                Waiting.ClearInstance();
                ConfirmationBox.ShowMessage("拉取公会日志失败！");
                LogInterfaceInvokeException(err, nameof(TeamComm.GetTeamLogList));
            });
        }

        /// <summary>
        /// 显示公会成员界面
        /// </summary>
        private void ShowConsortiaMemberList(string leaderName)
        {
            Waiting.CreateInstance("正在获取数据,请稍候...");

            TeamComm.GetTeamMemberList(TeamComm.SelfTeamName, 100).Subscribe(ret =>
            {
                Waiting.ClearInstance();
                ConsortiaView.Model model = new ConsortiaView.Model();
                model.isShow = true;
                model.showModule = Module.Members;
                model.membersModel = new ConsortiaMembersView.Model();
                model.membersModel.isSelfLeader = SysImport.strIsEqualIgnoreCase(TeamComm.SelfUserName, leaderName);
                model.membersModel.leaderName = leaderName;
                model.membersModel.memberList = ret.TeamMemberList;
                model.membersModel.kickMembersCall = DoKickMembers;
                // Returning reloads the guild data instead of reopening a cached main screen.
                model.membersModel.returnCall = () => 
                {
                    GetConsortiaDataAndShow(false);
                };
                PushToView(model);
            },
            (Exception err) =>
            {
                Waiting.ClearInstance();
                MessageBox.ShowMessage("拉取成员列表信息失败！");
                LogInterfaceInvokeException(err, nameof(TeamComm.GetTeamMemberList));
            });
        }
        /// <summary>
        /// Works like DoReviewApply but is keyed by user name: success yields the name, while a
        /// caught error or a failed reply yields null. Example: kicking "a" and "b" where "b" fails
        /// gives ["a", null], filtered to ["a"], then the callback gets (["a"], false). An empty
        /// name would be filtered out even if its kick succeeded.
        /// </summary>
        private void DoKickMembers(List<string> kickNames, Action<List<string>, bool> call)
        {
            Waiting.CreateInstance("正在处理,请稍候...");

            var tasks = from username in kickNames
                        select TeamComm.KickoutTeamMember(TeamComm.SelfTeamName, username)
                                       .Catch((Exception exp) => Observable.Return((TeamBaseResp)null))
                                       .Select(r => { return r == null || !r.Succ ? null : username; });

            Observable.WhenAll(tasks).Subscribe(rets =>
            {
                Waiting.ClearInstance();
                var ret = rets.Where(r => !string.IsNullOrEmpty(r)).ToList();
                call(ret, ret.Count == kickNames.Count);
            },
            (Exception err) =>
            {
                Waiting.ClearInstance();
                MessageBox.BadNetworkTips(err);
                LogInterfaceInvokeException(err, nameof(TeamComm.KickoutTeamMember));
            });
        }

        /// <summary>
        /// 显示修改宣言/公告界面
        /// </summary>
        private void ShowModifyNoticeView(bool isInNotice)
        {
            // isInNotice only chooses which text the edit screen opens on. The save callback picks
            // the endpoint from its own isIn argument: true sets the team board, and false sets
            // the description.
            ConsortiaView.Model model = new ConsortiaView.Model();
            model.isShow = true;
            model.showModule = Module.ModifyNotice;
            model.modifyNoticeModel = new ModifyNoticeView.Model();
            model.modifyNoticeModel.isShow = true;
            model.modifyNoticeModel.isIn = isInNotice;
            model.modifyNoticeModel.modifyCall = (bool isIn, string content) => 
            {
                Waiting.CreateInstance("正在处理,请稍候...");

                IObservable<TeamBaseResp> code;
                if (isIn)
                    code = TeamComm.SetTeamBoard(TeamComm.SelfTeamName, content);
                else
                    code = TeamComm.SetTeamDescription(TeamComm.SelfTeamName, content);

                code.Subscribe(ret =>
                {
                    Waiting.ClearInstance();
                    if (ret.Succ)
                    {
                        // After a save succeeds, only the edit sub-screen is hidden, by pushing a
                        // ModifyNotice model with isShow false. The guild data is then fetched
                        // again so the main screen shows the new text.
                        ConsortiaView.Model model2 = new ConsortiaView.Model();
                        model2.isShow = true;
                        model2.showModule = Module.ModifyNotice;
                        model2.modifyNoticeModel = new ModifyNoticeView.Model
                        {
                            isShow = false
                        };
                        PushToView(model2);

                        GetConsortiaDataAndShow(false);
                    }
                    else
                    {
                        ConfirmationBox.ShowMessage(ret.ErrMsg);
                    }
                }, (Exception err) =>
                {
                    Waiting.ClearInstance();
                    MessageBox.BadNetworkTips(err);
                    // The log entry names whichever of the two endpoints was actually called.
                    LogInterfaceInvokeException(err, isIn ? nameof(TeamComm.SetTeamBoard) : nameof(TeamComm.SetTeamDescription));
                });
            };

            PushToView(model);
        }

        /// <summary>
        /// 显示公会未创建/未加入界面
        /// </summary>
        private void ShowConsortiaNoneView(TeamInfo[] teamList)
        {
            // One list item is built for each ranking entry, in leaderboard order. Each item's
            // apply button opens the apply screen for that team.
            ConsortiaNoneView.Model model = new ConsortiaNoneView.Model();
            model.isShow = true;
            model.dataList = new List<ConsortiaWorldItemView.Model>();

            for (int i = 0; i < teamList.Length; i++)
            {
                ConsortiaWorldItemView.Model item = new ConsortiaWorldItemView.Model();
                item.consortiaInfo = teamList[i];
                item.applyCall = ShowConsortiaApplyView;
                model.dataList.Add(item);
            }

            // Search opens the apply screen for any reply with a non-null TeamInfo; unlike the
            // initial load, it does not check TeamLeader. A null reply or a null TeamInfo is
            // reported as a missing guild.
            model.searchCall = (string teamName) =>
            {
                Waiting.CreateInstance("正在获取数据,请稍候...");

                TeamComm.GetTeamInfo(teamName).Subscribe(ret =>
                {
                    Waiting.ClearInstance();
                    if (ret != null && ret.TeamInfo != null)
                        ShowConsortiaApplyView(ret.TeamInfo);
                    else
                        ConfirmationBox.ShowMessage("该公会不存在！");
                }, (Exception err) =>
                {
                    Waiting.ClearInstance();
                    ConfirmationBox.ShowMessage("拉取公会信息失败！");
                    LogInterfaceInvokeException(err, nameof(TeamComm.GetTeamInfo));
                });
            };

            model.createCall = ShowConsortiaCreateView;
            PushToView(model);
        }

        /// <summary>
        /// 显示公会申请界面
        /// </summary>
        private void ShowConsortiaApplyView(TeamInfo teamInfo)
        {
            ConsortiaApplyView.Model model = new ConsortiaApplyView.Model();
            model.isShow = true;
            model.info = teamInfo;
            // The team name and text come from the view at click time. After a successful request,
            // the apply screen is closed and a confirmation is shown. If the request fails, the
            // screen stays open and shows the server message.
            model.clickApplyCall = (string teamName, string content) =>
            {
                TeamComm.AskJoinTeam(teamName, content).Subscribe(ret =>
                {
                    Waiting.ClearInstance();
                    if (ret.Succ)
                    {
                        ConfirmationBox.ShowMessage("申请成功！");
                        PushToView(new ConsortiaApplyView.Model { isShow = false });
                    }
                    else
                    {
                        ConfirmationBox.ShowMessage(ret.ErrMsg);
                    }
                },
                (Exception err) =>
                {
                    Waiting.ClearInstance();
                    ConfirmationBox.ShowMessage("申请失败！");
                    LogInterfaceInvokeException(err, nameof(TeamComm.AskJoinTeam));
                });
            };

            PushToView(model);
        }

        /// <summary>
        /// 显示公会创建界面
        /// </summary>
        private void ShowConsortiaCreateView()
        {
            ConsortiaCreateView.Model model = new ConsortiaCreateView.Model();
            model.isNormalShow = true;
            // The required amount is shown on the create screen and is also what gets subtracted
            // locally after a successful creation.
            model.needWuXing = TeamComm.CreateTeamNeedWuxing;
            model.createCall = (string teamName, string notice) =>
            {
                TeamComm.CreateTeam(teamName, notice).Subscribe(ret =>
                {
                    Waiting.ClearInstance();
                    if (ret.Succ)
                    {
                        // The create and no-guild screens are hidden before the balance update and
                        // the reload, so the main screen that GetConsortiaDataAndShow(true) opens
                        // is not left under them.
                        PushToView(new ConsortiaCreateView.Model { isNormalShow = false });
                        PushToView(new ConsortiaNoneView.Model { isShow = false });

                        UserData userData = App.database.UserData;
                        // The balance is updated locally by the creation cost instead of being
                        // fetched again. Example: a balance of 500 with a cost of 200 becomes 300,
                        // which PlayerModel then pushes to the view.
                        long newWuxing = userData.UserInfo.wuxing - TeamComm.CreateTeamNeedWuxing;
                        userData.SetWuxingLocally(newWuxing);
                        PushToView(new PlayerModel(userData));

                        GetConsortiaDataAndShow(true);
                    }
                    else
                    {
                        ConfirmationBox.ShowMessage(ret.ErrMsg);
                    }
                },
                (Exception err) =>
                {
                    Waiting.ClearInstance();
                    ConfirmationBox.ShowMessage("创建公会失败！");
                    LogInterfaceInvokeException(err, nameof(TeamComm.CreateTeam));
                });
            };

            PushToView(model);
        }

        #region 公会大厅

        /// <summary>
        /// If the chat is already connected, its event queue is reset and the chat view is set up
        /// at once, without reconnecting. Otherwise, the first entry of the MultiChat server map
        /// supplies the host and port; if there is no entry, the method returns silently. A failed
        /// connect goes through recvChatError, and the chat view is set up only after a successful
        /// one.
        /// </summary>
        private void ConnectTeamHall(bool sendHistory)
        {
            var connectCallback = new Action<bool>(TeamChatController.Instance.InitChatView);
            if (TeamChatController.Instance.IsConnected)
            {
                TeamChatController.Instance.ResetChatEventQueue();
                connectCallback(sendHistory);
                return;
            }

            var loginInfo = AppController.Instance.getUserLoginInfo();
            IPersistentMap map1 = ClojureObjectConverter.CastMap(ClojureObjectConverter.Get(GameEntranceCtrler.GameServers, ExtendServerGameType.ToKeyword(ServerGameType.MultiChat)));
            var _content = map1?.FirstOrDefault()?.val();
            if (_content == null) return;

            if (TeamChatController.Instance.IsConnected) return;
            TeamChatController.Instance.ConnectChatServer(loginInfo, DataConverter.GetFieldHost(_content), DataConverter.GetFieldPort(_content), ret =>
            {
                if (!ret)
                {
                    DebugWrapper.LogErrorFormat("#HomeSceneController#Connect chat server failed!");
                    recvChatError(new ChatConnectError { ErrorMsg = "无法连接到公会聊天服务" }, 0);
                }
                if (ret) connectCallback(sendHistory);
            });

            // The handler is attached and this controller registered right after the connect
            // starts, without waiting for its result. DisconnectTeamHall undoes both.
            TeamChatController.Instance.ModelQueue.AttachHandler(TeamModelMsgHandler);
            TeamChatController.Instance.ModelQueue.Register(this);
        }

        /// <summary>
        /// Each model message from the chat queue is forwarded to the view as it is, with no
        /// filtering.
        /// </summary>
        private void TeamModelMsgHandler(Event @event)
        {
            PushToView(@event.Msg);
        }

        /// <summary>
        /// clearCahe is passed on to the chat controller. The login-change and quit paths pass
        /// true, while recvChatError passes false so a reconnect keeps cached state.
        /// </summary>
        public void DisconnectTeamHall(bool clearCahe)
        {
            TeamChatController.Instance.DisconnectChatServer(clearCahe);
            TeamChatController.Instance.ModelQueue.DetachHandler(TeamModelMsgHandler);
            TeamChatController.Instance.ModelQueue.Unregister(this);
        }

        /// <summary>
        /// Drops the broken connection before asking the user. Yes reconnects with sendHistory
        /// false, and No hides the whole guild screen.
        /// </summary>
        public void recvChatError(ChatConnectError error, long ticks)
        {
            DebugWrapper.LogErrorFormat("#Chat#Connection Error:{0}", error.ErrorMsg);
            DisconnectTeamHall(false);
            ConfirmationBox.ShowMessage(error.ErrorMsg, (ret, _) =>
            {
                if (ret)
                {
                    ConnectTeamHall(false);
                }
                else
                {
                    PushToView(new ConsortiaView.Model() { isShow = false });
                }
            }, ConfirmationBoxButtons.YesNo, "重连", "退出");
        }
        #endregion

        /// <summary>
        /// Logs the exception with a fixed guild-interface prefix followed by the endpoint name,
        /// which every error branch passes with nameof.
        /// </summary>
        private void LogInterfaceInvokeException(Exception e, string @interface)
        {
            DebugWrapper.LogExceptionWithExtraMessage(e, "公会接口调用失败:" + @interface);
        }
    }
}
