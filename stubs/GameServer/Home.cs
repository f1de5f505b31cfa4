// The game server stand-in's services of the home and the entrance, on its pull API (/api) as the signed-in caller:
//   game-server/list                 -> {&? [{:game/type :game/name :game/player-count} ..]}, a game for each type of
//                                       the fields served
//   game-server/fields-by-types      {:game/types [..]} -> {&? [field ..]} the fields of those games (Entrances)
//   card-game/start-multi-queue      at a field that waits for several players (Entrance.Players > 1): the caller
//                                       waits in the queue of each field named until the first of them has its
//                                       players, who get its game; {&? {:field-ids .. :queue-length n}}, n the
//                                       players waiting with the caller (0 when the game was made)
//   card-game/stop-multi-queue       {:field-ids ..} -> the caller leaves the queues; {&? {:field-ids ..}}
//   user/property                    {:target/user u} -> u's properties {:user/name .. :user/wuxing ..} (Wallets)
//   user/exchange-coins              {:coins n} (-1: all) -> the caller's coins for wuxing, 100 each:
//                                       {:user/wuxing .. :user/coins ..}; 400 {:reason :no-coins} without coins
//   seed/for-sale                    {:seed/selector {:reward/type ..}} -> the recharge packs of that reward
// and the home config (GET /vol/androidApk/HomeConfig.json, the host vol.example): the local notifications, JSON.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using clojure.lang;

namespace GameServer
{
    /// <summary>How the entrance shows a field, and how many players its queue waits for.</summary>
    public sealed class Entrance
    {
        public string Name;
        public long BetCount = 1;
        public double MinWuxing;
        public int Players = 1;
        public bool GlobalQueue = true;
        public bool AutoQueue = true;
    }

    /// <summary>A user's balances and stored items (EDN, [{:item/id .. :item/seed {..}} ..]).</summary>
    public sealed class Wallet
    {
        public string NickName;
        public long Wuxing = 1000;
        public long Gem = 10;
        public long Coins;
        public string Items = "[]";
    }

    public static partial class Server
    {
        /// <summary>The entrance of each field served; a field without one shows under its id.</summary>
        public static readonly Dictionary<string, Entrance> Entrances = new Dictionary<string, Entrance>
        {
            ["big-two"] = new Entrance { Name = "新手区", BetCount = 1 },
            ["guandan"] = new Entrance { Name = "新手区", BetCount = 1 },
            ["guandan-high"] = new Entrance { Name = "高手入门", BetCount = 10, MinWuxing = 2000 },
        };

        /// <summary>
        /// The users' balances; a user without one gets the default one when first asked for, a robot's holding a host
        /// room, the sample user's (player1) a few coins.
        /// </summary>
        public static readonly Dictionary<string, Wallet> Wallets = new Dictionary<string, Wallet>();

        static readonly Dictionary<string, List<string>> waiting = new Dictionary<string, List<string>>();

        const long WuxingPerCoin = 100;

        const string RobotItems = "[{:item/id \"robot-host-room\" :item/seed {:seed/id \"host-room-garden\" :seed/type \"host-room\"}}]";

        static readonly Dictionary<string, (string name, int players)> GameNames = new Dictionary<string, (string, int)>
        {
            ["big-two"] = ("锄大地", 4),
            ["gd"] = ("掼蛋", 4),
        };

        static Keyword Kns(string ns, string name) => Keyword.intern(ns, name);

        /// <summary>Empties the queues and forgets the balances, as a new server has none.</summary>
        public static void ResetHome()
        {
            lock (gate)
            {
                waiting.Clear();
                Wallets.Clear();
            }
        }

        static Wallet WalletOf(string user)
        {
            if (!Wallets.TryGetValue(user, out var wallet))
                Wallets[user] = wallet = new Wallet { Items = user.StartsWith("robot-") ? RobotItems : "[]", Coins = user == "player1" ? 8 : 0 };
            return wallet;
        }

        /// <summary>Takes the cost off the user's wuxing; false, taking nothing, when the wallet holds less.</summary>
        internal static bool Charge(string user, long cost)
        {
            lock (gate)
            {
                var wallet = WalletOf(user);
                if (wallet.Wuxing < cost) return false;
                wallet.Wuxing -= cost;
                return true;
            }
        }

        static Entrance EntranceOf(string fieldId) => Entrances.TryGetValue(fieldId, out var e) ? e : new Entrance { Name = fieldId };

        static object FieldData(string id, Field field)
        {
            var e = EntranceOf(id);
            return Map(Kns("field", "id"), id, Kns("game", "type"), field.GameType, Kns("field", "name"), e.Name,
                Kns("field", "entrance-name"), e.Name, Kns("field", "bet-count"), e.BetCount,
                Kns("field", "min-wuxing"), e.MinWuxing, Kns("field", "global-queue?"), e.GlobalQueue,
                Kns("field", "auto-queue?"), e.AutoQueue, Kns("server", "host"), field.Host, Kns("server", "port"), 443L);
        }

        /// <summary>The reply of the home's routes and ops; null for a request of another service.</summary>
        static (int, string)? HomeRoute(string path, string user, object body)
        {
            if (path == "/vol/androidApk/HomeConfig.json")
                return (200, "{\"localnotification\":[{\"title\":\"开局提醒\",\"content\":\"今天的牌局开始了\",\"hour\":20,\"minute\":0}]}");
            if (path != "/api" || !(RT.get(body, Kns("op", "name")) is Keyword op)) return null;
            lock (gate)
                switch (op.Namespace + "/" + op.Name)
                {
                    case "game-server/list":
                        return Ok(RT.vector(Fields.Values.Select(f => f.GameType).Distinct().Select(type =>
                        {
                            var (name, players) = GameNames.TryGetValue(type.Name, out var g) ? g : (type.Name, 4);
                            return (object)Map(Kns("game", "type"), type, Kns("game", "name"), name, Kns("game", "player-count"), (long)players);
                        }).ToArray()));
                    case "game-server/fields-by-types":
                        var types = RT.get(body, Kns("game", "types"));
                        return Ok(RT.vector(Fields.Where(f => RT.booleanCast(RT.var("clojure.core", "some").invoke(RT.set(f.Value.GameType), types)))
                            .Select(f => FieldData(f.Key, f.Value)).ToArray()));
                    case "card-game/start-multi-queue":
                        return StartQueue(user, RT.get(body, K("field-ids")));
                    case "card-game/stop-multi-queue":
                        foreach (var queue in waiting.Values) queue.Remove(user);
                        return Ok(Map(K("field-ids"), RT.get(body, K("field-ids"))));
                    case "user/property":
                        var target = (string)RT.get(body, Kns("target", "user")) ?? user;
                        var wallet = WalletOf(target);
                        return (200, RT.printString(Map(Kns("user", "name"), target, Kns("user", "nick-name"), wallet.NickName,
                            Kns("user", "wuxing"), wallet.Wuxing, Kns("user", "gem"), wallet.Gem, Kns("user", "coins"), wallet.Coins,
                            Kns("user", "items"), Edn(wallet.Items))));
                    case "user/exchange-coins":
                        return ExchangeCoins(WalletOf(user), RT.longCast(RT.get(body, K("coins")) ?? -1L));
                    case "seed/for-sale":
                        var reward = ((string)RT.get(RT.get(body, Kns("seed", "selector")), Kns("reward", "type")) ?? "Wuxing").ToLowerInvariant();
                        return (200, RT.printString(RT.vector(new[] { 6, 30, 98 }.Select(price =>
                            (object)Map(Kns("seed", "id"), reward + "-pack-" + price)).ToArray())));
                    default:
                        return null;
                }
        }

        /// <summary>
        /// A queue at fields that wait for one player goes on to the game made at once; otherwise the caller waits at
        /// each field named, and the first that has its players makes their game.
        /// </summary>
        static (int, string)? StartQueue(string user, object fieldIds)
        {
            var ids = RT.seq(fieldIds) == null ? new string[0] : RT.seqToArray(RT.seq(fieldIds)).OfType<string>().ToArray();
            if (ids.Length == 0 || ids.Any(id => !Fields.ContainsKey(id))) return (400, Refusal("invalid-field"));
            if (EntranceOf(ids[0]).Players <= 1) return null;
            foreach (var id in ids)
            {
                if (!waiting.TryGetValue(id, out var queue)) waiting[id] = queue = new List<string>();
                if (!queue.Contains(user)) queue.Add(user);
                if (queue.Count < EntranceOf(id).Players) continue;
                var players = queue.Take(EntranceOf(id).Players).ToArray();
                foreach (var q in waiting.Values) q.RemoveAll(players.Contains);
                MakeGame(players, id);
                return Ok(Map(K("field-ids"), fieldIds, K("queue-length"), 0L));
            }
            return Ok(Map(K("field-ids"), fieldIds, K("queue-length"), (long)waiting[ids[0]].Count));
        }

        /// <summary>A game at the field with the players at the first seats and robots at the others.</summary>
        static void MakeGame(string[] players, string fieldId)
        {
            var field = Fields[fieldId];
            var state = Rules("setup-game", Map(K("type"), field.GameType, K("rules"), Edn(field.Rules)));
            var count = RT.intCast(Rules("-player-count", state));
            var game = new Game
            {
                Id = "game-" + Interlocked.Increment(ref gameCount),
                FieldId = fieldId,
                GameType = field.GameType,
                Seats = Enumerable.Range(0, count).Select(i => i < players.Length ? players[i] : "robot-" + i).ToArray(),
                State = state,
            };
            games[game.Id] = game;
            game.Ops.Add(Map(K("op"), K("setup"), K("opts"), Map(K("state"), state)));
            Deal(game);
            Push(game, Map(K("game-id"), game.Id, K("queue-succ"), Stage(game, false)));
        }

        static (int, string) ExchangeCoins(Wallet wallet, long coins)
        {
            if (coins < 0) coins = wallet.Coins;
            if (coins <= 0 || coins > wallet.Coins)
                return (400, Refusal("no-coins", K("message"), "没有可兑换的金币"));
            wallet.Coins -= coins;
            wallet.Wuxing += coins * WuxingPerCoin;
            return (200, RT.printString(Map(Kns("user", "wuxing"), wallet.Wuxing, Kns("user", "coins"), wallet.Coins)));
        }
    }
}
