// Stand-in for the game records service (the host gamerecord.example, which settings.json maps to this server's
// /gamerecord path): it keeps uploaded records in memory with the labels users put on them. A request is an EDN
// pull ({:op/name .. :op/pull [..] & args}, as the client's Pull.Payload builds it), signed as the caller; the
// reply is JSON keyed by the attribute names ("record/id", "record/label-count", "record/labels", "video/data").
//   upload-record  {:record {:record/type :video/data :game/type :game/wuxing :game/finish-time :game/player}}
//                  -> {"record/id": id}; the uploader's upload label goes on the record
//   record-list    {:target-user/name :record/type :label/type} -> the records the user put that label on
//   record-by-id   {:record/id :target-user/name} -> the record, with the pulled attributes; {} when unknown
//   add-label / delete-label {:label/type :record/id} -> {"result": "success"}, or "not-found"
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using clojure.lang;

namespace GameServer
{
    public static class RecordService
    {
        sealed class Record
        {
            public string Id;
            public string Type;
            public string VideoData;
            public object Game;
            /// <summary>The labels each user put on the record.</summary>
            public readonly Dictionary<string, HashSet<string>> Labels = new Dictionary<string, HashSet<string>>();
        }

        static readonly Dictionary<string, Record> records = new Dictionary<string, Record>();

        static Keyword K(string ns, string name) => Keyword.intern(ns, name);

        static string Name(object keyword) => keyword is Keyword k ? (k.Namespace == null ? k.Name : k.Namespace + "/" + k.Name) : (string)keyword;

        /// <summary>Forgets every record.</summary>
        public static void Clear()
        {
            lock (records) records.Clear();
        }

        /// <summary>The reply to a request of the signed-in user.</summary>
        public static (int, string) Handle(string user, object body)
        {
            lock (records)
            {
                switch (((Keyword)RT.get(body, K("op", "name"))).Name)
                {
                    case "upload-record": return Ok(Upload(user, RT.get(body, K(null, "record"))));
                    case "record-list": return Ok(List(body));
                    case "record-by-id": return Ok(ById(user, body));
                    case "add-label": return Ok(Label(user, body, true));
                    case "delete-label": return Ok(Label(user, body, false));
                    default: return (400, JsonSerializer.Serialize(new Dictionary<string, string> { ["reason"] = "unknown-op" }));
                }
            }
        }

        static (int, string) Ok(object reply) => (200, JsonSerializer.Serialize(reply));

        static object Upload(string user, object record)
        {
            var rec = new Record
            {
                Id = Guid.NewGuid().ToString("N").Substring(0, 12),
                Type = Name(RT.get(record, K("record", "type"))),
                VideoData = (string)RT.get(record, K("video", "data")),
                Game = RT.printString(record),
            };
            rec.Labels[user] = new HashSet<string> { "label.type/upload" };
            records[rec.Id] = rec;
            return new Dictionary<string, object> { ["record/id"] = rec.Id };
        }

        static object List(object body)
        {
            var target = (string)RT.get(body, K("target-user", "name"));
            var type = Name(RT.get(body, K("record", "type")));
            var label = Name(RT.get(body, K("label", "type")));
            return records.Values
                .Where(r => r.Type == type && r.Labels.TryGetValue(target, out var ls) && ls.Contains(label))
                .Select(r => Pulled(r, target, RT.get(body, K("op", "pull"))))
                .ToList();
        }

        static object ById(string user, object body)
        {
            if (!records.TryGetValue((string)RT.get(body, K("record", "id")) ?? "", out var rec))
            {
                return new Dictionary<string, object>();
            }
            return Pulled(rec, (string)RT.get(body, K("target-user", "name")) ?? user, RT.get(body, K("op", "pull")));
        }

        /// <summary>The attributes the pull names; the labels are those the viewer put on the record.</summary>
        static Dictionary<string, object> Pulled(Record rec, string viewer, object pull)
        {
            var reply = new Dictionary<string, object>();
            for (var s = RT.seq(pull); s != null; s = s.next())
            {
                switch (Name(s.first()))
                {
                    case "record/id": reply["record/id"] = rec.Id; break;
                    case "video/data": reply["video/data"] = rec.VideoData; break;
                    case "record/labels":
                        reply["record/labels"] = rec.Labels.TryGetValue(viewer, out var mine) ? mine.OrderBy(l => l).ToArray() : new string[0];
                        break;
                    case "record/label-count":
                        reply["record/label-count"] = rec.Labels.Values.SelectMany(l => l).GroupBy(l => l).ToDictionary(g => g.Key, g => g.Count());
                        break;
                }
            }
            return reply;
        }

        static object Label(string user, object body, bool add)
        {
            if (!records.TryGetValue((string)RT.get(body, K("record", "id")) ?? "", out var rec))
            {
                return new Dictionary<string, string> { ["result"] = "not-found" };
            }
            var label = Name(RT.get(body, K("label", "type")));
            if (!rec.Labels.TryGetValue(user, out var labels))
            {
                rec.Labels[user] = labels = new HashSet<string>();
            }
            if (add) labels.Add(label);
            else labels.Remove(label);
            return new Dictionary<string, string> { ["result"] = "success" };
        }
    }
}
