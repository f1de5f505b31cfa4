/*
 * Talks to the game-record service through EDN pull requests sent by RootTokenComm and exposes
 * each call as an observable. Listing, detail and download queries parse the JSON reply into
 * RecordData. Upload base64-encodes a local record file and writes the returned id back into the
 * header. Like, unlike and remove all go through MarkRecord, which adds or deletes a label and
 * maps the reply's result field to a bool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Robertluo;
using UniRx;
using System.IO;
using GameBase.Http;
using Components.Parsers.Json;
using Common;
using Components;
using Components.GameRecord;
using static Components.Parsers.EDN.Pull;
using Nornerio.Bamboo;
using Nornerio.CoreData.Pattern;
using Nornerio.CoreData.Pattern.Extends;
using Nornerio.Protocol.HTTP;
using LitJson;

namespace Home
{
    public class GameRecordComm
    {
        private const string host = "https://gamerecord.example";

        /// <summary>
        /// Both options share a first limit of 2 s. The long one (15 s) serves listing, download
        /// and upload; the short one (5 s) serves detail queries and label changes.
        /// </summary>
        private static HttpTimeoutOption longTimeoutOption = new HttpTimeoutOption(TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(15));
        private static HttpTimeoutOption shortTimeoutOption = new HttpTimeoutOption(TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(5));

        /// <summary>
        /// Lists the user's records that are of the game-video type and carry the upload label.
        /// </summary>
        public static IObservable<IEnumerable<RecordData>> GetUploadedRecord(string userName)
        {
            var pull = ListPullStr(userName);
            return RootTokenComm.PostEdnRequest(host, pull,
                isAbsoluteToken: true, timeoutOption: longTimeoutOption).Select(ret =>
                {
                    // A null parse result becomes an empty array, so subscribers never receive
                    // null.
                    return JsonSmartParser.Parse<RecordData[]>(ret) ?? Array.Empty<RecordData>();
                });
        }

        /// 返回记录详情
        public static IObservable<RecordData> GetRecordInfo(string record_id)
        {
            return QueryRecordInfo(record_id, new[] { "record/label-count", "record/labels"}, shortTimeoutOption);
        }

        public static IObservable<RecordData> DownloadRecord(string record_id)
        {
            return QueryRecordInfo(record_id, new[] { "video/data"}, longTimeoutOption);
        }

        /// <summary>
        /// Always appends record/id to the requested fields and targets the logged-in user's name
        /// rather than a caller-supplied one.
        /// </summary>
        static IObservable<RecordData> QueryRecordInfo(string record_id, string[] query_info, HttpTimeoutOption timeoutOption = null)
        {
            var token = AppController.Instance.getUserLoginInfo().userName; //获取当前玩家信息
            //获取云端数据
            var pull = Payload.Create("record-by-id", EdnHelper.KwVector(query_info.Concat(new[] { "record/id" }).ToArray()),
                new Pair(Edn.Kw("record", "id"), Edn.NewEString(record_id)),
                new Pair(Edn.Kw("target-user", "name"), Edn.NewEString(token)));

            return RootTokenComm.PostEdnRequest(host, pull,
                isAbsoluteToken: true, timeoutOption: timeoutOption).Select(JsonSmartParser.Parse<RecordData>);
        }

        public static IObservable<GameRecordHeader> UploadRecord(GameRecordHeader recordHeader)
        {
            // Reads the whole file into memory before base64 encoding, so the request grows to
            // about 4/3 of the file size.
            byte[] bytes = File.ReadAllBytes(recordHeader.FilePath);
            var code = Convert.ToBase64String(bytes);
            var pull = Payload.Create("upload-record", EdnHelper.KwVector(new[] { "record/id" }), new Pair(Edn.Kw(null, "record"), UploadRecordPull(recordHeader.UserName, sign_c2s(recordHeader.GameSign), recordHeader.Score, recordHeader.SaveTime, code)));
            return RootTokenComm.PostEdnRequest(host, pull,
                isAbsoluteToken: true, timeoutOption: longTimeoutOption).Select(ret =>
                {
                    // Mutates the header passed in and emits that same instance with the
                    // server-assigned id.
                    recordHeader.ID = (string)JsonMapper.ToObject(ret)["record/id"];
                    return recordHeader;
                });
        }

        public static IObservable<bool> RemoveRecord(string record_id)
        {
            return MarkRecord(record_id, false, "label.type/upload");
        }

        public static IObservable<bool> LikeRecord(string record_id)
        {
            return MarkRecord(record_id, true, "label.type/star");
        }

        public static IObservable<bool> UnlikeRecord(string record_id)
        {
            return MarkRecord(record_id, false, "label.type/star");
        }


        /// <summary>
        /// mark {bool}: true -> [add]; false -> [delete]
        /// </summary>
        /// <param name="record_id">ID.</param>
        /// <param name="mark">If set to <c>true</c> mark.</param>
        /// <param name="label">Label.</param>
        public static IObservable<bool> MarkRecord(string record_id, bool mark, string label)
        {
            // The add-label call sends the record id and the parsed label keyword, with ENull as
            // the pull pattern.
            var pull = Payload.Create(mark ? "add-label" : "delete-label", Edn.ENull,
                new Pair(Edn.Kw("label", "type"), EdnHelper.ParseKw(label)),
                new Pair(Edn.Kw("record", "id"), Edn.NewEString(record_id)));
            return RootTokenComm.PostEdnRequest(host, pull,
                isAbsoluteToken: true, timeoutOption: shortTimeoutOption).Select(r =>
                {
                    // Compares case-insensitively, so "SUCCESS" also yields true; any other value
                    // yields false.
                    return string.Equals((string)JsonMapper.ToObject(r)["result"], "success", StringComparison.OrdinalIgnoreCase);
                });
        }

        /// <summary>
        /// Removes every "3D" substring and lowercases the rest; for example "ABC3D" becomes "abc",
        /// which is then used as a game.type keyword name.
        /// </summary>
        static string sign_c2s(string gamesign) => gamesign.Replace("3D", "").ToLower();

        /// <summary>
        /// Finish time is sent as epoch-based integer seconds through ToEpochTime.
        /// </summary>
        static Edn UploadRecordPull(string player, string game, long wuxing, DateTime finishTime, string data)
        {
            return Edn.MapOf(
                Tuple.Create(Edn.Kw("record", "type"), Edn.Kw("record.type", "game-video")),
                Tuple.Create(Edn.Kw("video", "data"), Edn.NewEString(data)),
                Tuple.Create(Edn.Kw("game", "type"), Edn.Kw("game.type", game)),
                Tuple.Create(Edn.Kw("game", "wuxing"), Edn.NewEInteger(wuxing)),
                Tuple.Create(Edn.Kw("game", "finish-time"), Edn.NewEInteger(finishTime.ToEpochTime())),
                Tuple.Create(Edn.Kw("game", "player"), Edn.NewEString(player))
                );
        }
        /// <summary>
        /// Returns the pull as a string, which GetUploadedRecord posts directly.
        /// </summary>
        static string ListPullStr(string userName)
        {
            return Payload.Create("record-list", EdnHelper.KwVector("record/id", "record/label-count", "record/labels"),
                new Pair(Edn.Kw("target-user", "name"), Edn.NewEString(userName)),
                new Pair(Edn.Kw("record", "type"), Edn.Kw("record.type", "game-video")),
                new Pair(Edn.Kw("label", "type"), Edn.Kw("label.type", "upload")));
        }
    }
}
