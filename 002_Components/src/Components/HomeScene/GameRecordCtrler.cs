/*
 * Drives the home screen's game-record feature: a login success shows the entry widget, and the
 * entry opens a manage view whose callbacks all route back into this controller. The view asks for
 * lists by tab, and those lists come from local temp storage, from a chained sync with the server
 * for collected records, or from shared records whose like counts are refreshed. Records are
 * collected, liked, deleted and shared through server calls and local storage, and replays load a
 * record file and push a player view. The exit flag is set when leaving a replay scene and read on
 * the next login success, which can reopen the manage view. HandleReplay is a polled coroutine
 * that downloads a record by code, asks the user for confirmation and then plays it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Components.GameRecord;
using Components.ServerEvent;
using DG.Tweening;
using Google.Protobuf;
using Nornerio.CoreData;
using Nornerio.CoreData.User;
using Nornerio.CoreData.Extend;
using Proto.Common;
using UniRx;
using UnityEngine;
using Components.Share;
using Components.UI;
using Components.UI.PlayerList;
using Components.Topic;
using ActionTopic = Components.Topic.ActionTopic;
using Components.UniShare;
using Components.GlobalScene;
using Robertluo;

namespace Components.HomeScene {
    public class GameRecordCtrler : SubCtrler {
        #region Topic Subscribe

        /// <summary>
        /// Friend picker used when sharing a record to in-game friends; it must be assigned before
        /// any share or hide call, since those dereference it.
        /// </summary>
        public FriendsViewCtrler FriendsViewCtrler;
        /// <summary>
        /// Set from ExitFromRecordSceneTopic and read once on the next login success, then reset; a
        /// login or auth failure also clears it, so a failed login never reopens the manage view
        /// later.
        /// </summary>
        bool exitFromRecordScene = false;
        /// <summary>
        /// Replay is allowed only when the user is neither queuing nor in a game; the value is
        /// recomputed on each read and pushed to the view.
        /// </summary>
        private bool CanPlayRecord {
            get {
                return !App.database.IsQueuing &&
                       App.database.CurrentGameStatus != DataCenter.GameStatus.PlayingGame;
            }
        }

        /// <summary>
        /// Each subscription is yielded as a disposable. Queue status changes and app status
        /// changes (wired in Init) both refresh only the can-play flag.
        /// </summary>
        protected override IEnumerable<IDisposable> SubscribeTopic(Nornerio.Bamboo.PubSub.PubSub topics) {
            yield return topics.Subscribe((ExitFromRecordSceneTopic topic) => OnExitFromRecord(topic));
            yield return topics.Subscribe((AuthFailureTopic topic) => OnLoginFailed());
            yield return topics.Subscribe((LoginFailureTopic topic) => OnLoginFailed());
            yield return topics.Subscribe((LoginSuccessTopic topic) => InitGameRecord(topic));
            yield return topics.Subscribe((QueueStatusChangedTopic topic) => {
                UpdateRecordList();
            });
        }

        private void UpdateRecordList() {
            // UnChange leaves the manage view's visibility alone and only pushes the current
            // CanPlayRecord value.
            PushToView(new Home.GameRecordManageView.Model {
                ShowType = Home.GameRecordManageView.ShowType.UnChange,
                CanPlayRecord = CanPlayRecord
            });
        }

        #endregion Topic Subscribe

        #region 对外接口

        /// <summary>
        /// 初始化，创建CtrlerTree之后应该第一个调用的接口
        /// </summary>
        public GameRecordCtrler Init() {
            // The handler is attached on each Init call and is never detached here.
            App.database.OnAppStatusChanged += (status) => {
                UpdateRecordList();
            };
            return this;
        }

        /// <summary>
        /// Runs on every login success. It pushes the entry widget, optionally reopens the manage
        /// view, and trims stored temp records for the current user down to a limit of 500.
        /// </summary>
        private void InitGameRecord(LoginSuccessTopic topic) {
            PushToView(new Home.GameRecordWidget.Model {
                callback = () => {
                    App.Topics.Publish(DataCenter.ExtendGlobalDataCenter.BuildActionClickTopic(App.database,
                        ActionTopic.ClickId.ClickGameRecordEntry));
                    ShowGameRecordManageView(Home.GameRecordManageView.GameRecordType.NotCollected);
                },
            });
            // A reopen after leaving a replay happens only if the same user logged back in. The
            // 0.1 second tween delay defers the push, and the flag is cleared whether or not it
            // reopened.
            if (exitFromRecordScene) {
                if (!topic.IsUserChanged)
                    DOTween.Sequence()
                        .AppendInterval(0.1f)
                        .AppendCallback(() => {
                            // A null tab leaves the tab choice to the view, unlike the entry
                            // click, which asks for NotCollected.
                            ShowGameRecordManageView(null);
                        })
                        .Play();

                exitFromRecordScene = false;
            }

            GameRecordHelper.ClearTempRecordByLimit(AppController.Instance.getUserLoginInfo().userName, 500);
        }

        private void OnExitFromRecord(ExitFromRecordSceneTopic topic) {
            exitFromRecordScene = topic.ReopenManageView;
        }

        private void OnLoginFailed() {
            exitFromRecordScene = false;
        }

        /// <summary>
        /// Wires every manage-view callback to this controller's methods and shows the view on the
        /// requested tab, which is NotCollected by default.
        /// </summary>
        public void ShowGameRecordManageView(Home.GameRecordManageView.GameRecordType? showTab = Home.GameRecordManageView.GameRecordType.NotCollected) {
            var model = new Home.GameRecordManageView.Model {
                replayCallback = PlayReplay,
                collectCallback = CollectGameRecord,
                praiseCallback = PraisePlayerGame,
                deleteAllNotCollected = DeleteAllNotCollected,
                deleteCallback = DeleteGameRecord,
                searchCallback = PlayByRecordCode,
                getDataCallback = GetGameRecordData,
                onClickShare = OnClickShare,
                ShowType = Home.GameRecordManageView.ShowType.Show,
                ShowTab = showTab,
                showCustomerService = App.database.gameConfig.App.AppDeliveryConfig.ShowCustomerService,
                CanPlayRecord = CanPlayRecord,
            };
            PushToView(model);
        }

        public void HideGameRecordManageView() {
            PushToViewNoBlocking(new Home.GameRecordManageView.Model {
                ShowType = Home.GameRecordManageView.ShowType.Hide,
            });
        }

        /// <summary>
        /// Answers the view's list request per tab. The callback may run synchronously (temp list)
        /// or later (server-backed tabs), and with a null callback nothing is fetched.
        /// </summary>
        void GetGameRecordData(Home.GameRecordManageView.GameRecordType type,
            Action<Home.GameRecordManageView.GameRecordType, List<GameRecordHeader>> callback) {
            if (callback == null) return;

            var lastUserLoginInfo = AppController.Instance.getUserLoginInfo();
            var userName = lastUserLoginInfo.userName;

            switch (type) {
                case Home.GameRecordManageView.GameRecordType.Collected:
                    SyncCollects(userName, callback);
                    break;
                case Home.GameRecordManageView.GameRecordType.PlayerShare:
                    // Like counts for all shared records are fetched together. If any request
                    // errors, the view gets an empty list instead of a partial one.
                    GameRecordHelper.GetSharedRecordList(userName).ToList()
                        .Select(SyncHeaderLabels)
                        .WhenAll()
                        .Subscribe(recs => {
                            callback(type, recs.ToList());
                        }, exp => {
                            callback(type, new List<GameRecordHeader>());

                            exp.LogExceptionWithExtraMessage("刷新玩家分享牌局失败");
                        });
                    break;
                default:
                    // Any other tab, such as NotCollected, reads the local temp records
                    // synchronously with no server call.
                    List<GameRecordHeader> records = GameRecordHelper.GetTempRecordList(userName).ToList();
                    callback(type, records);
                    break;
            }
        }

        /// <summary>
        /// Syncs collected records in three chained stages, each started when the previous one
        /// completes or errors, and calls back once at the end. First it downloads server records
        /// missing locally, then uploads local records that have no ID, then fetches the server
        /// list again to prune and relabel local headers.
        /// </summary>
        void SyncCollects(string userName,
            Action<Home.GameRecordManageView.GameRecordType, List<GameRecordHeader>> callback) {
            var localRecords = GameRecordHelper.GetStoredRecordList(userName);
            // Lazy projection, so the ID check runs against the stored list as it was read here.
            var local_ids = localRecords.Select(r => r.ID);
            var fetch_list = Home.GameRecordComm.GetUploadedRecord(userName);
            // Publish makes this final fetch wait until Connect is called from the upload stage,
            // so it sees the uploads already done.
            var fetch_list_task = Observable.Create<IEnumerable<Home.RecordData>>(s =>
                Home.GameRecordComm.GetUploadedRecord(userName).Subscribe(s)).Publish();

            // Server records whose id is not already stored locally are downloaded one by one and
            // written into the user's store directory.
            var items = fetch_list.SelectMany(e => e)
                .Where(rec => !local_ids.Contains(rec.id))
                .Select(rec => Home.GameRecordComm.DownloadRecord(rec.id))
                .SelectMany(d => d);

            // A local record with an empty ID has never been uploaded; these are the ones the
            // second stage sends.
            var missing_headers = localRecords.Where(r => string.IsNullOrEmpty(r.ID));
            // Also published, so the upload starts only when the download stage connects it. Each
            // returned header carries its server ID and is stored again.
            var upload_task = missing_headers.Select(header => Home.GameRecordComm.UploadRecord(header)).WhenAll()
                .Publish();

            items.Subscribe(d => {
                if (d.IsValid()) {
                    SaveDownloadRecord(userName, d.id, d.data, true);
                }
            }, err => {
                err.LogExceptionWithExtraMessage("下载牌局记录列表失败");

                upload_task.Connect();
            }, () => { upload_task.Connect(); });

            upload_task.Subscribe(recs => {
                recs.ForEach(r => { GameRecordHelper.StoreRecord(ref r); });
            }, err => {
                err.LogExceptionWithExtraMessage("上传牌局记录列表失败");

                fetch_list_task.Connect();
            }, () => { fetch_list_task.Connect(); });

            // Stays null if the fetch emits nothing, in which case both the error path and the
            // completion path hand the view an empty list.
            List<GameRecordHeader> newLocalRecords = null;
            fetch_list_task.Subscribe(rec => {
                newLocalRecords = GameRecordHelper.GetStoredRecordList(userName).ToList();
                SyncRecordsWithDatas(newLocalRecords, rec);
            }, err => {
                err.LogExceptionWithExtraMessage("拉取已保存牌局列表失败");

                if (newLocalRecords == null) {
                    newLocalRecords = new List<GameRecordHeader>();
                }

                callback(Home.GameRecordManageView.GameRecordType.Collected, newLocalRecords);
            }, () => {
                if (newLocalRecords == null) {
                    newLocalRecords = new List<GameRecordHeader>();
                }

                callback(Home.GameRecordManageView.GameRecordType.Collected, newLocalRecords);
            });
        }

        /// <summary>
        /// Walks backward so RemoveAt does not shift unvisited items. For example, local [A(id1),
        /// B(no ID), C(id2)] checked against server [id1] deletes C from disk and the list, updates
        /// A's like fields and leaves B untouched.
        /// </summary>
        void SyncRecordsWithDatas(List<GameRecordHeader> gameRecords, IEnumerable<Home.RecordData> datas) {
            for (int i = gameRecords.Count - 1; i >= 0; i--) {
                var header = gameRecords[i];
                if (!string.IsNullOrEmpty(header.ID)) {
                    var data = datas.FirstOrDefault(d => d.id == header.ID);
                    if (data == null) {
                        GameRecordHelper.DeleteRecord(header);
                        gameRecords.RemoveAt(i);
                    } else {
                        header.LikeCount = data.like_count;
                        header.ILoveIt = data.i_like_it;

                        // The updated header is written back into the list slot so the list holds
                        // the new like values.
                        gameRecords[i] = header;
                    }
                }
            }
        }

        /// <summary>
        /// Headers without an ID are returned unchanged. Otherwise the like count and liked-by-me
        /// flag are copied from the server info only when it is valid, and the header is still
        /// emitted when it is not.
        /// </summary>
        IObservable<GameRecordHeader> SyncHeaderLabels(GameRecordHeader header) {
            if (string.IsNullOrEmpty(header.ID)) {
                return Observable.Return(header);
            } else {
                return Home.GameRecordComm.GetRecordInfo(header.ID).Select(r => {
                    if (r.IsValid()) {
                        header.LikeCount = r.like_count;
                        header.ILoveIt = r.i_like_it;
                    }
                    return header;
                });
            }
        }

        /// <summary>
        /// Writes downloaded bytes to the store directory for the user's own records or to the
        /// share directory for others'. It creates the directory and overwrites any existing file,
        /// and returns null when the id does not give a path inside that directory.
        /// </summary>
        string SaveDownloadRecord(string userName, string id, byte[] data, bool isSelf) {
            var storeDir = isSelf
                ? GameRecordHelper.GetStorePath(userName)
                : GameRecordHelper.GetSharePath(userName);

            string path;
            if (!TryGetRecordPath(storeDir, id, out path)) {
                DebugWrapper.LogErrorFormat("#invalid record id:{0}", id);
                return null;
            }

            System.IO.Directory.CreateDirectory(storeDir);
            System.IO.File.WriteAllBytes(path, data);

            return path;
        }

        /// <summary>
        /// Builds dir/id.srec and accepts it only if its full path stays under dir. For example,
        /// dir /d/share with id abc gives /d/share/abc.srec and passes, while id ../x resolves to
        /// /d/x.srec and fails. A trailing separator is added to the base so that /d/share2 does
        /// not match /d/share.
        /// </summary>
        private static bool TryGetRecordPath(string dir, string id, out string path) {
            path = System.IO.Path.Combine(dir ?? string.Empty, string.Format("{0}.{1}", id, "srec"));
            // A null or empty dir is measured against the current directory.
            var baseDir = System.IO.Path.GetFullPath(string.IsNullOrEmpty(dir) ? "." : dir)
                .TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)
                + System.IO.Path.DirectorySeparatorChar;
            var fullPath = System.IO.Path.GetFullPath(path);
            return fullPath.StartsWith(baseDir, StringComparison.Ordinal);
        }

        /// <summary>
        /// Logs the share click, closes any open friend list and shows the share selector. Picking
        /// a platform goes to ShareRecordPlatform, and picking in-game friend opens the friend
        /// picker and closes the selector immediately.
        /// </summary>
        void OnClickShare(GameRecordHeader record) {
            App.Topics.Publish(DataCenter.ExtendGlobalDataCenter.BuildActionClickTopic(App.database,
                ActionTopic.ClickId.ClickGameRecordShare, BuildRecordData(record)));

            HideFriendList();
            var model = new ShareSelectViewModel {
                onSelect = delegate(SocialPlatform platform) { ShareRecordPlatform(platform, record); },
                onClose = HideFriendList,
                isShowGameinFriendBtn = true,
                onShareToGameinFriend = () => {
                    ShareRecordFriend(record);
                    PushToView(new ShareSelectViewModel {
                        close = true,
                    });
                },
                isShowMask = true
            };
            PushToView(model);
        }
        
        /// <summary>
        /// Only success closes the selector; a failure leaves it open so the user can pick again.
        /// </summary>
        private void ShareResultCallBack(bool isSuccess) {
            if (isSuccess) {
                PushToView(new ShareSelectViewModel {
                    close = true,
                });
            }
        }

        /// <summary>
        /// A record with no ID has not been uploaded, so no share link exists and the call ends
        /// with a failure result.
        /// </summary>
        void ShareRecordPlatform(SocialPlatform platform, GameRecordHeader record) {
            if (string.IsNullOrEmpty(record.ID)) {
                ShareResultCallBack(false);
                return;
            }

            HideFriendList();
            
            var link = ShareSDKWrapper.buildShareRecordUrl(record.ID, record.UserName, record.GameSign);
            // In the editor or on PC, no platform share runs: the link is pushed to the selector
            // as toEncodingCode and nothing is reported.
            if (FeatureConfig.IsInEditor || FeatureConfig.IsPC) {
                PushToView(new ShareSelectViewModel {
                    toEncodingCode = link
                });
                return;
            }
            
            GA.Report(GADesigns.GameRecord_Share);

            var content = ShareSDKWrapper.buildShareRecord(record.ID, record.UserName, record.GameSign, record.Score);
            // The ShareJob is only constructed here and is given ShareResultCallBack to report its
            // outcome.
            new ShareJob(new ShareJob.ShareEvent {
                eventType = ShareJob.ShareEventType.Record,
                sharePlatform = platform
            }, content, ShareResultCallBack);
        }

        /// <summary>
        /// Opens the friend picker for a record that has an ID, then asks for confirmation. Yes
        /// sends a record event to each selected friend and closes the picker, no clears the
        /// selection, and the selector closes only on yes.
        /// </summary>
        void ShareRecordFriend(GameRecordHeader record) {
            if (string.IsNullOrEmpty(record.ID)) {
                ShareResultCallBack(false);
                return;
            }

            GA.Report(GADesigns.GameRecord_ShareGameinFriend);

            FriendsViewCtrler.ShowFriendList(selections => {
                ConfirmationBox.ShowMessage("是否将牌局分享给这位好友", (isYes, _) => {
                    if (isYes) {
                        selections.ForEach(userPropInfo => {
                            // Each send is subscribed with no handlers, so its result and errors
                            // are not observed here.
                            ClientSendEventComm.SendRecordEvent(userPropInfo.userName, record).Subscribe();
                        });
                        HideFriendList();
                    }
                    else {
                        FriendsViewCtrler.ClearSelection();
                    }
                    ShareResultCallBack(isYes);
                }, null, ButtonLayoutType.OKButtonOnRight);
            }, layoutType: PlayerListLayoutType.friendElimination);
        }

        private void HideFriendList() {
            FriendsViewCtrler.HideFriendList(PlayerListLayoutType.normal);
        }

        /// <summary>
        /// Collecting uploads the record and stores the returned header, which carries the server
        /// ID. The catch covers exceptions thrown while setting up the upload, and both failure
        /// paths return the original record to the callback.
        /// </summary>
        void CollectGameRecord(GameRecordHeader record, Action<bool, GameRecordHeader> callback) {
            try {
                var uploader = Home.GameRecordComm.UploadRecord(record)
                    .Subscribe(ret => {
                        GameRecordHelper.StoreRecord(ref ret);
                        callback?.Invoke(true, ret);
                    }, err => {
                        new Exception("牌局录像上传失败！", err).LogException();
                        callback?.Invoke(false, record);
                    });
            }
            catch (Exception exp) {
                new Exception("牌局录像上传失败！", exp).LogException();
                callback?.Invoke(false, record);
            }
        }

        /// <summary>
        /// isCancel false sends a like and true sends an unlike. The click topic records the
        /// resulting like state as !isCancel.
        /// </summary>
        void PraisePlayerGame(bool isCancel, GameRecordHeader record, Action<bool, bool> callback) {
            if (!isCancel) {
                SendLikeRequest(Home.GameRecordComm.LikeRecord, true, record.ID, callback);
            } else {
                SendLikeRequest(Home.GameRecordComm.UnlikeRecord, false, record.ID, callback);
            }

            App.Topics.Publish(DataCenter.ExtendGlobalDataCenter.BuildActionClickTopic(App.database, ActionTopic.ClickId.ClickGameRecordLike, 
                BuildRecordData(record, new Tuple<Edn, Edn>(Edn.Kw(null, "like?"), Edn.NewEBool(!isCancel)))));
        }

        /// <summary>
        /// The callback's first argument is success and the second echoes isLike. The boolean the
        /// request emits is ignored, so only an error counts as failure.
        /// </summary>
        internal static void SendLikeRequest(Func<string, IObservable<bool>> request, bool isLike, string id, Action<bool, bool> callback) {
            request(id).Subscribe(ret => {
                callback?.Invoke(true, isLike);
            }, err => {
                err.LogExceptionWithExtraMessage("牌局点赞失败：" + id);
                callback?.Invoke(false, isLike);
            });
        }

        /// <summary>
        /// Clears all temp (not collected) records of the current user and reports success. On an
        /// exception the callback runs before the error is logged.
        /// </summary>
        void DeleteAllNotCollected(Action<bool> callback) {
            try {
                GameRecordHelper.ClearTempRecord(AppController.Instance.getUserLoginInfo().userName);

                DoCallback(callback, true);
            } catch (Exception exp) {
                DoCallback(callback, false);
                exp.LogExceptionWithExtraMessage("清空临时牌局失败！");
            }
        }

        /// <summary>
        /// Collected records are removed on the server first, and the local file goes only after
        /// that succeeds. Shared records are deleted locally only, and any other type gets no
        /// callback.
        /// </summary>
        void DeleteGameRecord(Home.GameRecordManageView.GameRecordType recordType, GameRecordHeader record, System.Action<bool> callback) {
            switch (recordType) {
                case Home.GameRecordManageView.GameRecordType.Collected: {
                        var deleter = Home.GameRecordComm.RemoveRecord(record.ID).Subscribe(ret => {
                            GameRecordHelper.DeleteRecord(record);
                            DoCallback(callback, true);
                        }, err => {
                            DebugWrapper.LogErrorFormat("#delete record error:{0}", err.Message);
                            DoCallback(callback, false);
                        });
                    }
                    break;
                case Home.GameRecordManageView.GameRecordType.PlayerShare: {
                        GameRecordHelper.DeleteRecord(record);
                        DoCallback(callback, true);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A header without a file path counts as "not found". On success the replay opens and the
        /// callback is not called.
        /// </summary>
        void PlayByRecordCode(string recordCode, Action<bool> callback) {
            // The subscription is not kept, and the search ends through the callback only on
            // failure.
            var downloader = DownloadRecord(recordCode).Subscribe(header => {
                if (string.IsNullOrEmpty(header.FilePath)) {
                    callback(false);
                } else {
                    GA.Report(GADesigns.GameRecord_SearchThenPlay);
                    
                    PlayReplay(Home.GameRecordManageView.GameRecordType.PlayerShare, header);
                }
            }, exp => {
                exp.LogExceptionWithExtraMessage("下载牌局失败：" + recordCode);
                callback(false);
            });
        }

        /// <summary>
        /// Resolves a record code to a header. It uses the cached file in the share directory when
        /// present and otherwise downloads and saves it. Then it loads the header, sets its ID to
        /// the code and refreshes its like labels. An invalid code errors with ArgumentException
        /// before any I/O.
        /// </summary>
        public IObservable<GameRecordHeader> DownloadRecord(string recordCode) {
            var rep_id = recordCode;
            var lastUserLoginInfo = AppController.Instance.getUserLoginInfo();
            var user = lastUserLoginInfo.userName;

            //获取文件名
            string path;
            if (!TryGetRecordPath(GameRecordHelper.GetSharePath(user), rep_id, out path)) {
                return Observable.Throw<GameRecordHeader>(new ArgumentException("Invalid record code: " + recordCode));
            }

            return (System.IO.File.Exists(path)
                    ? Observable.Return(path)
                    : Home.GameRecordComm.DownloadRecord(rep_id).Select(ret => {
                        // An invalid download passes a null path on to header loading instead of
                        // erroring.
                        if (!ret.IsValid()) return null;
                        return SaveDownloadRecord(user, ret.id, ret.data, false);
                    }))
                .Select(GameRecordHelper.LoadRecordHeaderFromFile)
                .SelectMany(h => {
                    // ID is set from the code so SyncHeaderLabels can query the server for this
                    // record.
                    h.ID = rep_id;

                    return SyncHeaderLabels(h);
                });
        }

        void DoCallback(Action<bool> callback, bool isSuccess) {
            if (callback != null) {
                callback(isSuccess);
            }
        }

        #endregion 对外接口

        #region 播放牌局

        /// <summary>
        /// Logs the play click, hides the manage view and plays with reopen on exit requested.
        /// </summary>
        void PlayReplay(Home.GameRecordManageView.GameRecordType type, GameRecordHeader recordInfo) {
            App.Topics.Publish(DataCenter.ExtendGlobalDataCenter.BuildActionClickTopic(App.database, ActionTopic.ClickId.ClickGameRecordPlay, 
                BuildRecordData(recordInfo)));

            HideGameRecordManageView();
            TryPlayRecord(recordInfo, true);
        }

        /// <summary>
        /// Returns false after showing a message when loading fails. Corrupt files and unsupported
        /// formats get their own messages, and every other exception gets a generic one. On success
        /// the player view is pushed without blocking.
        /// </summary>
        public bool TryPlayRecord(GameRecordHeader header, bool reopenManageViewWhenExit = false) {
            GameRecord.GameRecord record = null;
            try {
                record = GameRecordHelper.LoadRecord(header);
            }
            catch (GameRecord.BadFormatException) {
                DebugWrapper.LogErrorFormat("录像文件已损坏！");
                MessageBox.ShowMessage("录像文件已损坏！");
                return false;
            }
            catch (GameRecord.FormatNotSupportException) {
                DebugWrapper.LogErrorFormat("不支持的录像文件格式！");
                MessageBox.ShowMessage("不支持的录像文件格式！");
                return false;
            }
            catch (Exception exp) {
                new Exception("加载录像失败！", exp).LogException();
                MessageBox.ShowMessage("加载录像失败！");
                return false;
            }

            PushToViewNoBlocking(new GameRecordPlayerView.Model {
                IsShow = true,
                Record = record,
                ReopenManageViewWhenExit = reopenManageViewWhenExit,
            });

            return true;
        }

        /// <summary>
        /// A coroutine polled by a task pool; while waiting on async work it yields Running. Only
        /// the play command is handled, and any other command yields Running once and ends.
        /// </summary>
        public System.Collections.Generic.IEnumerator<Common.TaskPool.Status> HandleReplay(string cmd, string parms) {
            GameRecordHeader header = default(GameRecordHeader);

            // Callbacks change this captured local, and the wait loops below poll it, so each
            // stage advances only after its callback has fired.
            var status = Common.TaskPool.Status.Running;
            if (cmd == "play") {
                string rep_id = parms;
                var lastUserLoginInfo = AppController.Instance.getUserLoginInfo();
                var user = lastUserLoginInfo.userName;

                //获取文件名
                string path;
                // An id that fails the path check ends the task as Terminal before any download.
                if (!TryGetRecordPath(GameRecordHelper.GetSharePath(user), rep_id, out path)) {
                    DebugWrapper.LogErrorFormat("#invalid record id:{0}", rep_id);
                    yield return Common.TaskPool.Status.Terminal;
                    yield break;
                }
                if (!System.IO.File.Exists(path)) {
                    //下载文件
                    var downloader = Home.GameRecordComm.DownloadRecord(rep_id).Subscribe(ret => {
                        // An invalid download result or a null path from the save fails here.
                        if (!ret.IsValid()) {
                            // The download failure paths set Terminal, which ends the first wait
                            // loop; the header stays at its default.
                            status = Common.TaskPool.Status.Terminal;
                            return;
                        }
                        path = SaveDownloadRecord(user, ret.id, ret.data, false);
                        if (path == null) {
                            status = Common.TaskPool.Status.Terminal;
                            return;
                        }
                        header = GameRecordHelper.LoadRecordHeaderFromFile(path);
                        status = Common.TaskPool.Status.Done;
                    }, exp => {
                        exp.LogExceptionWithExtraMessage("下载牌局失败：" + rep_id);
                        status = Common.TaskPool.Status.Terminal;
                    });
                } else {
                    header = GameRecordHelper.LoadRecordHeaderFromFile(path);
                    status = Common.TaskPool.Status.Done;
                }

                while (status == Common.TaskPool.Status.Running) {
                    yield return status;
                }

                // The task ends without a final status when no file path was loaded, for example
                // after a failed download.
                if (string.IsNullOrEmpty(header.FilePath)) yield break;

                status = Common.TaskPool.Status.Running;
                header.ID = rep_id;
                var subscriber = SyncHeaderLabels(header).Subscribe(ret => {
                    header = ret;
                    status = Common.TaskPool.Status.Done;
                }, err => {
                    // A failed label refresh still moves on to the confirmation step, with the
                    // header as it was.
                    status = Common.TaskPool.Status.Done;
                    err.LogExceptionWithExtraMessage("刷新牌局失败");
                });

                while (status == Common.TaskPool.Status.Running) {
                    yield return status;
                }

                status = Common.TaskPool.Status.Running;

                // Asks whether to play the found record, naming the uploader and the game name
                // looked up from the game sign.
                ConfirmationBox.ShowMessage(
                    string.Format("搜索到<color=yellow>“{0}”</color>在<color=yellow>{1}</color>里的精彩牌局？是否播放",
                        header.UserName, Configs.GetGameConfig(header.GameSign).GameName), (bool ret, object _) => {
                            // Declining leaves Done. Confirming starts the replay and sets
                            // Terminal, which is what the final yield reports.
                            status = Common.TaskPool.Status.Done;
                            if (ret) {
                                PlayReplay(Home.GameRecordManageView.GameRecordType.PlayerShare, header);
                                status = Common.TaskPool.Status.Terminal;
                            }
                        },
                    null, ButtonLayoutType.OKButtonOnRight);

                while (status == Common.TaskPool.Status.Running) {
                    yield return status;
                }
            }

            yield return status;
        }

        /// <summary>
        /// Builds the analytics payload for click topics. It returns null when the record has no
        /// ID, and otherwise puts the record/id pair ahead of any extra key-value pairs, such as
        /// the like flag.
        /// </summary>
        private IEdnData BuildRecordData(GameRecordHeader record, params Tuple<Edn, Edn>[] extra)
        {
            if (record.ID == null) return null;
            return new RawEdnKeyValues(extra.Prepend(new Tuple<Edn, Edn>(Edn.Kw("record", "id"), Edn.NewEString(record.ID))));
        }
        
        #endregion 播放牌局
    }
}
