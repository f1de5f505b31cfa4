// Stand-in for the game's server, as notes on the client's protocol describe it: the pull API (POST /api), the
// stream of the user's game events (POST /events) and a sign-in (POST /token), over HttpListener on 127.0.0.1.
// Its games are computed by the program's own rules engines through norsavel.game-protocols.game; the server
// plays the robots' and the admin seat's moves, and a managed user's; records travel as nornerio.sync-game
// compressed strings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using clojure.lang;

namespace GameServer
{
    /// <summary>A field games are made at: the game type and the rules given to setup-game (EDN).</summary>
    public sealed class Field
    {
        public Keyword GameType;
        public string Rules;
        /// <summary>The host its players connect to: the games' own, or chat.example for a hall of the legacy socket.</summary>
        public string Host = "game.example";
    }

    public static partial class Server
    {
        /// <summary>The public address games carry; the settings file maps its host to this server.</summary>
        const string PublicUrl = "https://game.example/api";

        /// <summary>The fields served; a test may put one with rules of its own (a fixed deck).</summary>
        public static readonly Dictionary<string, Field> Fields = new Dictionary<string, Field>
        {
            ["big-two"] = new Field { GameType = K("big-two"), Rules = "{:nb-players 4}" },
            ["guandan"] = new Field { GameType = K("gd"), Rules = "{:fast-robot? true}" },
            ["guandan-high"] = new Field { GameType = K("gd"), Rules = "{:fast-robot? true}" },
        };

        /// <summary>Serves the legacy socket's hall as the MultiChat field "hall" at chat.example.</summary>
        public static void ServeHall() => Fields["hall"] = new Field { GameType = K("MultiChat"), Host = "chat.example" };

        sealed class Game
        {
            public string Id;
            public string FieldId;
            public Keyword GameType;
            public string[] Seats;
            public object State;
            public readonly List<object> Ops = new List<object>();
            public readonly HashSet<long> Managed = new HashSet<long>();
            public bool Started;
        }

        static readonly object gate = new object();
        static readonly Dictionary<string, string> users = new Dictionary<string, string>();
        static readonly Dictionary<string, List<Stream>> streams = new Dictionary<string, List<Stream>>();
        static readonly Dictionary<string, Game> games = new Dictionary<string, Game>();
        static HttpListener listener;
        static Timer heartbeat;
        static int gameCount;

        static Keyword K(string name) => Keyword.intern(null, name);
        static object Edn(string text) => RT.var("clojure.edn", "read-string").invoke(text);
        static object Call(string ns, string fn, params object[] args) => RT.var(ns, fn).applyTo(RT.seq(args));
        static object Rules(string fn, params object[] args) => Call("norsavel.game-protocols.game", fn, args);
        static IPersistentMap Map(params object[] kvs) => RT.mapUniqueKeys(kvs);

        /// <summary>Loads the rules engines and the record coders, then serves http://127.0.0.1:port/.</summary>
        public static void Start(int port)
        {
            NamespaceInitializers.Register();
            foreach (var ns in new[] { "norsavel.big-two-api", "nornerio.gd-api", "nornerio.sync-game" })
                RT.var("clojure.core", "require").invoke(Symbol.intern(ns));
            lock (gate)
            {
                users.Clear();
                games.Clear();
                streams.Clear();
            }
            listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            heartbeat = new Timer(_ => { lock (gate) foreach (var user in streams.Keys.ToList()) Write(user, ":\n\n"); }, null, 3000, 3000);
            _ = Serve(listener);
        }

        public static void Stop()
        {
            heartbeat?.Dispose();
            DropStreams();
            listener?.Close();
            listener = null;
        }

        /// <summary>Closes every open event stream, as a dropped connection does.</summary>
        public static void DropStreams()
        {
            lock (gate)
            {
                foreach (var s in streams.Values.SelectMany(l => l)) s.Dispose();
                streams.Clear();
            }
        }

        /// <summary>Forgets a game, as the server does with an expired one.</summary>
        public static void Forget(string gameId)
        {
            lock (gate) games.Remove(gameId);
        }

        static async Task Serve(HttpListener on)
        {
            while (on.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await on.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Handle(ctx));
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            try
            {
                if (HandleAccounts(ctx)) return;
                var text = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                var body = text.Trim().Length == 0 ? null : Edn(text);
                var path = ctx.Request.Url.AbsolutePath;
                if (path == "/token")
                {
                    var token = Guid.NewGuid().ToString("N");
                    var user = (string)RT.get(body, K("username"));
                    lock (gate) users[token] = user;
                    Reply(ctx, 200, RT.printString(Map(K("username"), user, K("oauth"), token)));
                    return;
                }
                var auth = ctx.Request.Headers["authorization"] ?? "";
                string username;
                lock (gate) users.TryGetValue(auth.StartsWith("Bearer ") ? auth.Substring(7) : "", out username);
                if (username == null) Reply(ctx, 401, Refusal("unauthorized"));
                else if (path == "/events") OpenStream(ctx, username);
                else if (HomeRoute(path, username, body) is { } home) Reply(ctx, home);
                else if (path == "/api") lock (gate) Reply(ctx, Api(username, body));
                else if (path.StartsWith("/gamerecord")) Reply(ctx, RecordService.Handle(username, body));
                else if (path.StartsWith("/qa")) Reply(ctx, CustomerService.ChatUrl(username, ctx.Request.Url));
                else if (path.StartsWith("/guild/")) Reply(ctx, Guild.Api(username, body));
                else Reply(ctx, 404, Refusal("not-found"));
            }
            catch (Exception e)
            {
                Reply(ctx, 500, RT.printString(Map(K("reason"), K("server-error"), K("message"), e.Message)));
            }
        }

        static void Reply(HttpListenerContext ctx, (int status, string body) reply) => Reply(ctx, reply.status, reply.body);

        static void Reply(HttpListenerContext ctx, int status, string body)
        {
            var bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/edn";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        static string Refusal(string reason, params object[] more) =>
            RT.printString(RT.assoc(Map(more), K("reason"), K(reason)));

        /// <summary>{&amp;? result} as printed EDN; with records, through record-in-form->string.</summary>
        static (int, string) Ok(object result, bool records = false)
        {
            object form = Map(Symbol.intern(null, "&?"), result);
            return (200, records ? RT.printString(Call("nornerio.sync-game", "record-in-form->string", form)) : RT.printString(form));
        }

        static (int, string) Api(string user, object body)
        {
            var op = ((Keyword)RT.get(body, Keyword.intern("op", "name"))).Name;
            if (op == "in-games")
                return Ok(RT.vector(games.Values.Where(g => g.Seats.Contains(user) && !Ended(g)).Select(g => Stage(g, true)).ToArray()));
            if (op == "start-multi-queue")
            {
                var fieldIds = RT.get(body, K("field-ids"));
                if (!(RT.first(fieldIds) is string fieldId) || !Fields.ContainsKey(fieldId)) return (400, Refusal("invalid-field"));
                StartGame(user, fieldId);
                return Ok(Map(K("field-ids"), fieldIds));
            }
            var gameId = RT.get(body, K("game-id")) as string;
            if (gameId == null || !games.TryGetValue(gameId, out var game)) return (404, Refusal("game-not-exist"));
            switch (op)
            {
                case "ready":
                    if (!game.Started) Begin(game);
                    return Ok(Map(K("ready?"), true));
                case "game-money-changes": return Ok(MoneyChange(game));
                case "game-ops":
                    var from = RT.intCast(RT.get(body, K("sn")) ?? 0L);
                    return Ok(Ops(game, from), true);
                case "game-latest": return Ok(Map(K("sn"), (long)game.Ops.Count - 1, K("state"), game.State), true);
                case "managed":
                    var managed = RT.booleanCast(RT.get(body, K("managed")));
                    foreach (var seat in Enumerable.Range(0, game.Seats.Length).Where(s => game.Seats[s] == user))
                        if (managed) game.Managed.Add(seat);
                        else game.Managed.Remove(seat);
                    Publish(game, PlayOthers(game, PersistentArrayMap.EMPTY));
                    return Ok(Map(K("managed"), ManagedSeats(game)));
                case "advance-game": return Advance(user, game, body);
                default: return (400, Refusal("unknown-op"));
            }
        }

        /// <summary>A game at the field with the user at the first seat and robots at the others.</summary>
        static void StartGame(string user, string fieldId) => MakeGame(new[] { user }, fieldId);

        /// <summary>A matched game starts when its player is ready: the start, then its first ops.</summary>
        static void Begin(Game game)
        {
            game.Started = true;
            Push(game, Map(K("game-id"), game.Id, K("game-start"), Stage(game, false)));
            Publish(game, PlayOthers(game, (IPersistentMap)Ops(game, 0)));
        }

        static (int, string) Advance(string user, Game game, object body)
        {
            var sn = RT.get(body, K("sn"));
            if (!(sn is long n) || n != game.Ops.Count) return (400, Refusal("invalid-sn"));
            var pos = RT.longCast(RT.get(body, K("pos")) ?? -1L);
            if (pos < 0 || pos >= game.Seats.Length || game.Seats[pos] != user || OnTurn(game) != pos) return (400, Refusal("not-your-turn"));
            try
            {
                var ops = PlayOthers(game, Play(game, RT.get(body, K("move")), PersistentArrayMap.EMPTY));
                Publish(game, ops);
                return Ok(Map(K("ops"), ops));
            }
            catch (ExceptionInfo e)
            {
                return (400, Refusal("invalid-move", K("message"), $"{e.Message}: {RT.get(e.getData(), K("reason"))}"));
            }
        }

        /// <summary>
        /// Advances the game by move and logs it as the next op. Every logged move names its act, as
        /// the client's table reads it; a Big Two move, which has none, is a play.
        /// </summary>
        static IPersistentMap Play(Game game, object move, IPersistentMap ops)
        {
            game.State = Rules("-advance", game.State, move);
            if (RT.get(move, K("act")) == null) move = RT.assoc(move, K("act"), K("play"));
            var op = Map(K("op"), K("advance"), K("opts"), move);
            game.Ops.Add(op);
            return ops.assoc((long)game.Ops.Count - 1, op);
        }

        /// <summary>Plays the robot move of every seat on turn that no playing human holds, until the end; a managed seat's turn waits.</summary>
        static IPersistentMap PlayOthers(Game game, IPersistentMap ops)
        {
            for (long? pos = OnTurn(game); pos != null && !IsPlayingHuman(game, pos.Value); pos = OnTurn(game))
                ops = Play(game, Rules("-robot-move", game.State, pos.Value, null), ops);
            return ops;
        }

        static bool Ended(Game game) => RT.booleanCast(Rules("-end?", game.State));

        /// <summary>The seat on turn: -next-pos, or the first seat of -next-acts for engines with acts (Guandan); none at the end.</summary>
        static long? OnTurn(Game game)
        {
            if (Ended(game)) return null;
            return game.GameType.Name == "big-two"
                ? RT.longCast(Rules("-next-pos", game.State))
                : RT.longCast(RT.first(RT.first(RT.seq(Rules("-next-acts", game.State)))));
        }

        static bool IsPlayingHuman(Game game, long pos) =>
            pos < game.Seats.Length && !game.Seats[pos].StartsWith("robot-") && !ServerPlays(game, pos);

        static object Stage(Game game, bool inGame)
        {
            var stage = Map(K("game-id"), game.Id, K("game-type"), game.GameType, K("field-id"), game.FieldId,
                K("server-url"), PublicUrl, K("usernames"), RT.vector(game.Seats));
            return inGame ? RT.assoc(RT.assoc(stage, K("game-started?"), game.Started), K("dissolved?"), false) : stage;
        }

        static object Ops(Game game, int from)
        {
            IPersistentMap ops = PersistentArrayMap.EMPTY;
            for (var sn = Math.Max(0, from); sn < game.Ops.Count; sn++) ops = ops.assoc((long)sn, game.Ops[sn]);
            return ops;
        }

        static object MoneyChange(Game game) => SettledMoneyChange(game);

        /// <summary>New ops go to the game's humans, and at the end its money change.</summary>
        static void Publish(Game game, IPersistentMap ops)
        {
            if (ops.count() > 0) Push(game, OpsEvent(game, ops));
        }

        static void Push(Game game, object e)
        {
            var data = "data: " + RT.printString(Call("nornerio.sync-game", "record-in-form->string", e)).Replace("\n", "\ndata: ") + "\n\n";
            foreach (var user in game.Seats.Where(s => !s.StartsWith("robot-")).Distinct()) Write(user, data);
        }

        static void OpenStream(HttpListenerContext ctx, string user)
        {
            ctx.Response.StatusCode = 200;
            ctx.Response.ContentType = "text/event-stream";
            ctx.Response.SendChunked = true;
            lock (gate)
            {
                if (!streams.TryGetValue(user, out var open)) streams[user] = open = new List<Stream>();
                open.Add(ctx.Response.OutputStream);
                Write(user, ":open\n\n");
            }
        }

        /// <summary>Writes to each open stream of the user; a stream that fails is dropped.</summary>
        static void Write(string user, string text) => Write(streams, user, text);

        static void Write(Dictionary<string, List<Stream>> streamsOf, string user, string text)
        {
            if (!streamsOf.TryGetValue(user, out var open)) return;
            var bytes = Encoding.UTF8.GetBytes(text);
            foreach (var s in open.ToList())
            {
                try
                {
                    s.Write(bytes, 0, bytes.Length);
                    s.Flush();
                }
                catch (Exception)
                {
                    open.Remove(s);
                    s.Dispose();
                }
            }
        }
    }
}
