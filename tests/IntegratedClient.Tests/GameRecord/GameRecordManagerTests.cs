/*
 * Drives the Home record manager through its UI and checks what it shows against the local record
 * store and the records service reached through GameRecordComm. A test opens the manager from the
 * toolbar widget, waits for the expected number of rows, then invokes row buttons or tab clicks
 * and polls until the rows or messages change. The other part of this partial class
 * (GameRecordTests.cs) supplies the signed-in user, the records host setting, SaveRecord, Await
 * and the frame-running RunUntil with its 10 second limit. One test repoints the records host at a
 * free port to make an upload fail. That class's Dispose removes the host entries, so the change
 * does not carry over to other tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BestHTTP;
using Common;
using Components;
using Components.GameRecord;
using Components.Topic;
using Home;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static IntegratedClient.Tests.Accounts.AccountsClient;
using static IntegratedClient.Tests.DataSync.DataSyncTests;

namespace IntegratedClient.Tests.GameRecords
{
    // The record manager in Home (GameRecordWidget -> GameRecordCtrler -> GameRecordManageView and its rows):
    // replay from a row, collect, the cloud list with its likes, the share code search, the record and record manager
    // hyperlinks, the send-to-support dialog and the customer service chat.
    public sealed partial class GameRecordTests
    {
        /// <summary>
        /// Root of the manager view in the Home UI; every path in these tests hangs below it.
        /// </summary>
        const string Manager = "Home UI/GameRecordManage";

        /// <summary>
        /// Gives an empty array while the manager or its grid is absent, so a row count can be
        /// polled even before the manager opens.
        /// </summary>
        static GameRecordItemView[] Rows() =>
            Find(Manager + "/SrollRect/Grid")?.GetComponentsInChildren<GameRecordItemView>().ToArray() ?? new GameRecordItemView[0];

        /// <summary>
        /// Throws if the path is absent, so it also checks that the child exists.
        /// </summary>
        static string TextOf(Component row, string path) => row.transform.Find(path).GetComponent<Text>().text;

        /// <summary>Opens the manager from the toolbar's record button, at the tab it shows first.</summary>
        static void OpenManager(int rows)
        {
            // The widget is created after Home loads, so it must exist before it can be clicked.
            RunUntil(() => Find("Home UI/GameRecordWidget") != null);
            Click("Home UI/GameRecordWidget");
            // Waits for the manager and an exact row count on its first tab; a miscount times out,
            // not passes early.
            RunUntil(() => Find(Manager) != null && Rows().Length == rows);
        }

        static void RunReplay()
        {
            // Playback is checked only once the room scene has fully loaded and the player is
            // running.
            RunUntil(() => App.SceneLoader.NowSceneName == SceneType.RoomScene && !App.SceneLoader.IsLoading && GameRecordPlayer.Instance.Running);
            // At four times the speed, SaveRecord's four-second record ends in about one second of
            // frames.
            Field<Toggle>(PlayerView, "toggleSpeedFour").isOn = true;
        }

        [Fact]
        public void A_record_played_from_the_manager_plays_to_its_end_and_a_damaged_one_is_refused()
        {
            // The row shows the game name, the score 6000 with a plus sign, and the header's save
            // time as year/month/day hour:minute.
            var header = SaveRecord();
            OpenManager(1);
            var row = Rows().Single();
            Assert.Equal(("掼蛋", "+6000", "2024/05/01 20:00"), (TextOf(row, "GameNameText"), TextOf(row, "WinValueText"), TextOf(row, "TimeText")));

            var ended = 0;
            var exits = new List<ExitFromRecordSceneTopic>();
            // These subscriptions must exist before play is clicked, or the end and exit topics
            // would be missed.
            App.Topics.Subscribe<EndRecordTopic>(() => ended++);
            App.Topics.Subscribe<ExitFromRecordSceneTopic>(exits.Add);
            row.transform.Find("PlayBtn").GetComponent<Button>().onClick.Invoke();
            RunReplay();
            RunUntil(() => ended == 1);
            // A progress of at least 1 means the replay reached its end, not just a stop.
            Assert.True(GameRecordPlayer.Instance.Progress >= 1);
            Field<Button>(PlayerView, "btnExit").onClick.Invoke();
            RunUntil(() => App.SceneLoader.NowSceneName == SceneType.Home && !App.SceneLoader.IsLoading);
            // Exiting a replay started from the manager asks for the manager to reopen; Replay in
            // the other test gives false.
            Assert.True(Assert.Single(exits).ReopenManageView);

            var bytes = File.ReadAllBytes(header.FilePath);
            // Flipping the last byte makes the body no longer match the hash at the file's start,
            // so the player refuses the file and Home stays.
            bytes[bytes.Length - 1] ^= 0xff;
            File.WriteAllBytes(header.FilePath, bytes);
            Assert.False(App.GlobalSceneCtrler.GameRecordCtrler.TryPlayRecord(header));
            RunUntil(() => MessageShown() == "录像文件已损坏！");
            Assert.Equal(SceneType.Home, App.SceneLoader.NowSceneName);
        }

        [Fact]
        public void The_manager_collects_a_record_lists_the_cloud_ones_with_their_likes_shares_one_and_drops_those_the_cloud_lost()
        {
            // Saved at minute 0, this record is the single temp row the manager shows first.
            SaveRecord();
            // A record collected on another device: the service has it, liked by the user; this device has not.
            var elsewhere = SaveRecord(5);
            var uploaded = Await(GameRecordComm.UploadRecord(elsewhere));
            Assert.True(Await(GameRecordComm.LikeRecord(uploaded.ID)));
            File.Delete(elsewhere.FilePath);

            OpenManager(1);
            // Collecting moves the record out of the temp tab, which then shows no rows.
            Rows().Single().transform.Find("OnClickCollect").GetComponent<Button>().onClick.Invoke();
            RunUntil(() => Rows().Length == 0);
            Click(Manager + "/OnClickCollectedTab");
            // Opening the collected tab syncs with the service, which brings the record from the
            // other device into the store: two rows.
            RunUntil(() => Rows().Length == 2);

            // Newest first: the one from the cloud, now in the store, then the one collected here.
            var stored = GameRecordHelper.GetStoredRecordList(user).ToList();
            // Both id lists are sorted so the check is about the same set of ids, not their order.
            var ids = Await(GameRecordComm.GetUploadedRecord(user)).Select(r => r.id).OrderBy(id => id).ToList();
            Assert.Equal(ids, stored.Select(h => h.ID).OrderBy(id => id));
            var rows = Rows();
            // Newest first: the liked cloud record shows 1 like, the one collected here shows 0.
            Assert.Equal(new[] { "1", "0" }, rows.Select(r => TextOf(r, "PraiseCountTextColumn/PraiseCountText")));
            // The collected one is the only stored record that is not the uploaded one.
            var collected = stored.Single(h => h.ID != uploaded.ID).ID;
            // A like on the second row goes to the service, which then reports one like from this
            // user.
            rows[1].transform.Find("OnClickPraise").GetComponent<Button>().onClick.Invoke();
            RunUntil(() => TextOf(Rows()[1], "PraiseCountTextColumn/PraiseCountText") == "1");
            Assert.Equal((1, true), (Await(GameRecordComm.GetRecordInfo(collected)).like_count, Await(GameRecordComm.GetRecordInfo(collected)).i_like_it));

            // Shared on a desktop, a platform's share shows the record's page as a code to scan.
            var shares = new List<Components.Share.ShareSelectViewModel>();
            // Sharing publishes the platform choice first; picking a platform publishes a second
            // model whose code to scan is the record's share url for the record id, user and game
            // sign.
            App.viewModelPubsub.Subscribe<Components.Share.ShareSelectViewModel>(shares.Add);
            rows[1].transform.Find("OnClickShare").GetComponent<Button>().onClick.Invoke();
            RunUntil(() => shares.Count == 1);
            shares[0].onSelect(Components.UniShare.SocialPlatform.WeChat);
            RunUntil(() => shares.Count == 2);
            Assert.Equal(ShareSDKWrapper.buildShareRecordUrl(collected, user, "3DGD"), shares[1].toEncodingCode);

            // A stored record the service no longer lists leaves the store at the next sync.
            Assert.True(Await(GameRecordComm.RemoveRecord(uploaded.ID)));
            // Leaving the collected tab and coming back is what starts that sync.
            Click(Manager + "/OnClickNotCollectedTab");
            Click(Manager + "/OnClickCollectedTab");
            RunUntil(() => Rows().Length == 1);
            Assert.Equal(collected, GameRecordHelper.GetStoredRecordList(user).Single().ID);
        }

        [Fact]
        public void A_share_code_pasted_in_the_manager_downloads_and_plays_its_record_and_one_outside_the_share_folder_is_refused()
        {
            // The local file is deleted so playing by code must download the record.
            var shared = Await(GameRecordComm.UploadRecord(SaveRecord()));
            File.Delete(shared.FilePath);
            OpenManager(0);
            Click(Manager + "/OnClickPlayerShareTab");
            const string input = Manager + "/RecordCodeInputObj/SearchInput";

            // Pasting the whole share text leaves only the code in the input; a code with "../"
            // parts is refused, and the error text replaces it in red.
            Type(input, "#NORNERIO#home.replay.play#../../temp/x#");
            Assert.Equal("../../temp/x", Find(input).GetComponent<InputField>().text);
            Click(Manager + "/RecordCodeInputObj/SearchAndPlayBtn");
            RunUntil(() => Find(input).GetComponent<InputField>().text == "口令码有误，请输入正确的口令码");
            Assert.Equal(Color.red, Find(input).GetComponent<InputField>().textComponent.color);

            // A code that the service holds no record for is refused the same way.
            Type(input, "#NORNERIO#home.replay.play#" + shared.ID + "0#");
            Click(Manager + "/RecordCodeInputObj/SearchAndPlayBtn");
            RunUntil(() => Find(input).GetComponent<InputField>().text == "口令码有误，请输入正确的口令码");

            // The right code downloads the record into the shared list and replays it.
            Type(input, "#NORNERIO#home.replay.play#" + shared.ID + "#");
            Click(Manager + "/RecordCodeInputObj/SearchAndPlayBtn");
            RunReplay();
            Assert.Single(GameRecordHelper.GetSharedRecordList(user));
            // The replayed header is the uploaded one, with this user's name.
            Assert.Equal(user, GameRecordPlayer.Instance.Record.Header.UserName);
        }

        static void Open(string hyperlink)
        {
            // Runs a frame before the dispatch, then passes the hyperlink map as EDN text.
            StandInPlayer.RunFrame();
            App.CljSystem.Dispatch(Nornerio.ClojureTool.Clj.Read("{:event-id :event-id/open-hyperlink :hyperlink " + hyperlink + "}"));
        }

        [Fact]
        public void The_record_manager_link_opens_a_tab_or_closes_and_the_record_link_collects_or_plays_a_record()
        {
            // Links are dispatched only once a record hyperlink opener is registered.
            RunUntil(() => App.openerHub.Opens(typeof(Nornerio.CoreData.Hyperlink.Extends.Types.RecordHyperlink)));
            // The player-share view id opens the manager at the tab with the code input; the close
            // view id closes it.
            Open("{:hyperlink/type :hyperlink.type/record-manager :view-id :view-id/player-share}");
            RunUntil(() => Find(Manager + "/RecordCodeInputObj") != null);
            Open("{:hyperlink/type :hyperlink.type/record-manager :view-id :view-id/close}");
            RunUntil(() => Find(Manager) == null);

            // The user's last temp record is collected: uploaded to the service.
            SaveRecord();
            // The temp target with the collect action uploads the user's last temp record; the
            // test polls until the service lists it.
            Open("{:hyperlink/type :hyperlink.type/record :record/target :record.target/temp :record/action :record.action/collect}");
            RunUntil(() => Await(GameRecordComm.GetUploadedRecord(user)).Any());
            var id = Await(GameRecordComm.GetUploadedRecord(user)).Single().id;

            // Viewing by code downloads and replays the record; its score 6000 is the one
            // SaveRecord wrote.
            Open("{:hyperlink/type :hyperlink.type/record :record/code \"" + id + "\" :record/action :record.action/view}");
            RunReplay();
            Assert.Single(GameRecordHelper.GetSharedRecordList(user));
            Assert.Equal(6000, GameRecordPlayer.Instance.Record.Header.Score);
        }

        [Fact]
        public void A_record_sent_to_support_is_uploaded_a_failed_send_is_told_and_the_customer_service_chat_opens()
        {
            var header = SaveRecord();
            OpenManager(1);
            const string ask = Manager + "/ServiceView/AskDlgObj";
            // Publishes the ask dialog with a confirm action that uploads the record and reports
            // success or failure through done, then clicks confirm.
            void AskToSend()
            {
                App.viewModelPubsub.Publish(new ContactCustomerServiceView.Model
                {
                    isShowAskDlg = true, record = header,
                    confirmAction = (record, done) => GameRecordComm.UploadRecord(record).Subscribe(_ => done(true), _ => done(false)),
                });
                RunUntil(() => Find(ask) != null);
                Click(ask + "/OnClickConfirm");
            }

            AskToSend();
            // On success the tips show, the ask dialog closes and the service holds one upload.
            RunUntil(() => Find(Manager + "/ServiceView/TipsObj") != null);
            Assert.Null(Find(ask));
            Assert.Single(Await(GameRecordComm.GetUploadedRecord(user)));

            // No server listens on the free port, so the upload fails and the failure message
            // shows.
            Settings.Hosts["gamerecord.example"] = "http://127.0.0.1:" + FreePort() + "/gamerecord";
            AskToSend();
            RunUntil(() => MessageShown() == "上传牌局数据失败，有问题请联系客服！");

            var logged = new List<string>();
            // The app's OpenURL calls are seen here as log lines.
            Action<string, string> onLog = (level, text) => logged.Add(text);
            Debug.LogWritten += onLog;
            try
            {
                // The pay host is set from the game host, and the customer service url must carry
                // the user and the mobile platform.
                Settings.Hosts["pay.example"] = Settings.Hosts["game.example"] + "/qa";
                Click(Manager + "/customerServiceEntry/OnClickContactCustomerService");
                RunUntil(() => logged.Contains($"OpenURL: https://service.platform-host.example/customer-service?user={user}&platform=mobile"));
            }
            finally
            {
                // Removed in finally so the handler does not stay attached, even when the wait
                // times out.
                Debug.LogWritten -= onLog;
            }
        }
    }
}
