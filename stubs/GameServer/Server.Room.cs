// The game server stand-in's part of the room: a Big Two game's deal, the turns the server plays for a human seat,
// and the countdown of a human's turn, after which the seat is managed and the server plays its turns.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using clojure.lang;

namespace GameServer
{
    public static partial class Server
    {
        /// <summary>
        /// The event of new ops; the ops that end the game come with its settlement (the money change), so
        /// that the table settles the game as it shows its end.
        /// </summary>
        static object OpsEvent(Game game, IPersistentMap ops)
        {
            var e = Map(K("game-id"), game.Id, K("ops"), ops);
            return Ended(game) ? RT.assoc(e, K("game-money-change"), RT.first(SettledMoneyChange(game))) : e;
        }

        /// <summary>
        /// A Big Two game, which the engine deals at its setup, logs that deal as its first move: an :advance op
        /// {:act :deal :state ..} carrying the dealt state, the move the room deals the hands on.
        /// </summary>
        static void Deal(Game game)
        {
            if (game.GameType.Name == "big-two")
                game.Ops.Add(Map(K("op"), K("advance"), K("opts"), Map(K("act"), K("deal"), K("state"), game.State)));
        }

        static readonly Dictionary<string, IPersistentMap> settlements = new Dictionary<string, IPersistentMap>();

        /// <summary>
        /// A game's money changes: none before its end; at the end its settlement, {:score-type :game-finish
        /// :timestamp .. :everyone-tax 0 :users-change [{:username :score :before-balance :real-delta :after-balance}
        /// ...]}, each seat's score paid into its user's wuxing (Wallets) once.
        /// </summary>
        static IPersistentVector SettledMoneyChange(Game game)
        {
            if (!Ended(game)) return PersistentVector.EMPTY;
            if (!settlements.TryGetValue(game.Id, out var settlement))
            {
                var scores = RT.get(Rules("-score", game.State), K("final"));
                var changes = game.Seats.Select((u, seat) =>
                {
                    var score = RT.longCast(RT.nth(scores, seat));
                    var wallet = WalletOf(u);
                    var before = wallet.Wuxing;
                    wallet.Wuxing = before + score;
                    return Map(K("username"), u, K("score"), score, K("before-balance"), before, K("real-delta"), score, K("after-balance"), before + score);
                }).ToArray();
                settlements[game.Id] = settlement = Map(K("score-type"), K("game-finish"), K("timestamp"), DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                    K("everyone-tax"), 0L, K("users-change"), RT.vector(changes));
            }
            return RT.vector(settlement);
        }

        /// <summary>The time a human has for a turn at a field, in ms; at a field not named here a turn waits for its human.</summary>
        public static readonly Dictionary<string, long> TurnMilliseconds = new Dictionary<string, long>();

        /// <summary>Matches the user into a game at the field, as a queue there does; false for no such field.</summary>
        public static bool Match(string user, string fieldId)
        {
            lock (gate)
            {
                if (!Fields.ContainsKey(fieldId)) return false;
                StartGame(user, fieldId);
                return true;
            }
        }

        static readonly List<Timer> countdowns = new List<Timer>();

        /// <summary>The pause before the server plays a managed seat's turn, in ms (none unless set).</summary>
        public static long ManagedMilliseconds;

        /// <summary>
        /// Whether the server plays a human seat's turn now: a turn no player makes (every move of the seat is
        /// :act-type :non-interact, e.g. a Guandan hint of the cards left), as it plays the admin seat's. A managed
        /// seat's turn is played a moment later, unless its user takes the turns back before; a turn left to the
        /// human starts its countdown, when the field has one.
        /// </summary>
        static bool ServerPlays(Game game, long pos)
        {
            var moves = RT.seqToArray(RT.seq(Rules("-possible-moves", game.State, pos)));
            if (moves.Length > 0 && moves.All(m => RT.get(m, K("act-type")) == (object)K("non-interact"))) return true;
            if (game.Managed.Contains(pos)) PlayWhenDue(game, pos, ManagedMilliseconds, () => game.Managed.Contains(pos));
            else StartCountdown(game, pos);
            return false;
        }

        /// <summary>
        /// Tells the game's humans the countdown of the turn after the last op ({:countdown {sn {:timestamp :start-at
        /// :countdown-ms :poss}}}); when it runs out with the turn unplayed, the seat is managed: the game's humans are
        /// told so, and the server plays the seat's turns from then on.
        /// </summary>
        static void StartCountdown(Game game, long pos)
        {
            if (!TurnMilliseconds.TryGetValue(game.FieldId, out var ms)) return;
            var sn = (long)game.Ops.Count - 1;
            var now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            Push(game, Map(K("game-id"), game.Id, K("countdown"), Map(sn, Map(K("timestamp"), now, K("start-at"), now, K("countdown-ms"), ms, K("poss"), RT.vector(pos)))));
            PlayWhenDue(game, pos, ms, () =>
            {
                game.Managed.Add(pos);
                Push(game, Map(K("game-id"), game.Id, K("managed"), ManagedSeats(game)));
                return true;
            });
        }

        /// <summary>The managed state of each human seat, {seat {:managed? ..}}.</summary>
        static IPersistentMap ManagedSeats(Game game) =>
            (IPersistentMap)RT.map(Enumerable.Range(0, game.Seats.Length).Where(s => !game.Seats[s].StartsWith("robot-"))
                .SelectMany(s => new object[] { (long)s, Map(K("managed?"), game.Managed.Contains(s)) }).ToArray());

        /// <summary>After ms, plays the seat's robot move if the turn is still its own and unplayed and due() says so.</summary>
        static void PlayWhenDue(Game game, long pos, long ms, Func<bool> due)
        {
            var sn = game.Ops.Count - 1;
            Timer timer = null;
            timer = new Timer(_ =>
            {
                lock (gate)
                {
                    countdowns.Remove(timer);
                    if (!games.ContainsKey(game.Id) || game.Ops.Count - 1 != sn || OnTurn(game) != pos || !due()) return;
                    try
                    {
                        Publish(game, PlayOthers(game, Play(game, Rules("-robot-move", game.State, pos, null), PersistentArrayMap.EMPTY)));
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine("GameServer: the move it played for a human seat failed: " + e.Message);
                    }
                }
            }, null, ms, Timeout.Infinite);
            countdowns.Add(timer);
        }
    }
}
