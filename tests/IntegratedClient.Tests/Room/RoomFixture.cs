using System;
using System.Collections.Generic;
using System.Linq;
using clojure.lang;
using Common;
using GameServer;
using Nornerio.ClojureTool;
using UnityEngine;
using UnityEngine.UI;
using static IntegratedClient.Tests.DataSync.DataSyncTests;

namespace IntegratedClient.Tests.Room
{
    /// <summary>
    /// The program from its start under the host's scenes, signed in with the game server stand-in: the room is
    /// played as the host plays it, by clicking its views.
    /// </summary>
    public sealed class RoomClient : IDisposable
    {
        public readonly List<object> Heard = new List<object>();

        public RoomClient()
        {
            StartGameServer();
            Server.Fields["room-big-two"] = new Field { GameType = K("big-two"), Rules = "{:nb-players 4 :shuffle? false}" };
            Server.Fields["big-two-hand"] = Server.Fields["room-big-two"]; // the same deal, with no countdown
            // The finish order of each seat in the last hand: seat 2 first, seat 3 last, who pays seat 2 its tribute (seat 2
            // holds both big jokers, so seat 3 cannot refuse it).
            Server.Fields["guandan-tribute"] = new Field { GameType = K("gd"),
                Rules = "{:fast-robot? true :progress {:curr-camp #{0 2} :camps-level {#{0 2} :5 #{1 3} :3} :pre-finish-orders [2 1 0 3]} :assign-str-cards {2 \"jr jr\"}}" };
            // A turn left unplayed for 2 s (1 s at Big Two) makes the seat managed; the server plays a managed seat's turns after 0.2 s.
            Server.TurnMilliseconds["guandan-tribute"] = 2000;
            Server.TurnMilliseconds["room-big-two"] = 1000;
            Server.ManagedMilliseconds = 200;
            new GameObject("AppController").AddComponent<AppController>();
            var connected = Listen("event-id", "sse-connection-state-change");
            RunUntil(() => DbKv(K("in-games")) != null && connected.Count > 0);
            foreach (var id in new[] { "game-flow/game-joined-and-scene-ready", "game-flow/game-end", "game-flow/game-show-finish", "game-move/play",
                         "game-move/declare-level", "game-move/pay-tribute", "game-move/repay-tribute", "event-id/advance-game", "op-id/advance-game" })
                App.CljSystem.ListenEvent(Clj.Keyword(id.Split('/')[0], id.Split('/')[1]), (ctx, e) => Heard.Add(e));
        }

        public void Dispose()
        {
            StopGameServer();
            Server.TurnMilliseconds.Remove("guandan-tribute");
            Server.TurnMilliseconds.Remove("room-big-two");
            Server.ManagedMilliseconds = 0;
        }

        public static object Ctx(string name) => App.CljSystem.Context.Get(Clj.Keyword("design", name));

        public static object Game(string fn, params object[] args) => RT.var("norsavel.game-protocols.game", fn).applyTo(RT.seq(args));

        public IEnumerable<object> HeardOf(string ns, string name) => Heard.Where(e => Clj.Keyword(ns, name).Equals(e.Get(K("event-id"))));

        /// <summary>Queues at the field as the entrance does, and runs until the room shows its game.</summary>
        public string Join(string field)
        {
            var shown = HeardOf("game-flow", "game-joined-and-scene-ready").Count();
            StandInPlayer.RunFrame(0f);
            var id = Clj.Keyword("event-id", "queue-" + Guid.NewGuid().ToString("N"));
            App.CljSystem.ListenEvent(id, (ctx, e) => Clj.Read("{:data-sync [{:op-id :op-id/start-multi-queue :field-ids [\"" + field + "\"]}]}"));
            App.CljSystem.Dispatch(Clj.Map(K("event-id"), id));
            RunUntil(() => HeardOf("game-flow", "game-joined-and-scene-ready").Count() > shown && Ctx("showed-game-state") != null);
            return (string)Ctx("showing-game-id");
        }

        public static GameObject Find(string path) => StandInPlayer.Roots.Select(r => path.StartsWith(r.name + "/") ? r.transform.Find(path.Substring(r.name.Length + 1)) : null)
            .FirstOrDefault(t => t != null)?.gameObject;

        /// <summary>Clicks the button at the path, as the host's click command does.</summary>
        public static void Click(string path)
        {
            var go = Find(path) ?? throw new InvalidOperationException("no object at " + path);
            go.GetComponent<Button>().onClick.Invoke();
        }

        public static string Text(string path) => Find(path).GetComponent<TMPro.TMP_Text>().text;

        /// <summary>The ids of the cards of a card area of the table (e.g. "Hand_0"), in order.</summary>
        public static string[] Area(string area) =>
            Find("Table/Cards/" + area)?.transform.Cast<Transform>().Select(t => t.name).ToArray() ?? Array.Empty<string>();

        public static bool TurnShown => Find("Room UI/CardSelect")?.activeSelf ?? false;

        public static bool Mine() => TurnShown && (Find("Room UI/CardSelect/playBtn").activeSelf || Find("Room UI/CardSelect/passBtn").activeSelf);

        public static string CardId(object card) => (string)card.Get(K("id"));

        /// <summary>The frames of that many seconds, at 20 frames a second.</summary>
        public static void Frames(float seconds)
        {
            for (var t = 0f; t < seconds; t += 0.05f) StandInPlayer.RunFrame(0.05f);
        }
    }
}
