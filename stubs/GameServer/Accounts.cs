// The game server stand-in's account, app-event, prop and report services, each under the path prefix the settings
// file maps its host to (AccountHosts): the account server (image and SMS codes, sign-in by an SMS code, password
// reset, third-party binding), the app's event stream and event queries, the client's events, the property server
// and the network reports. Codes that would go out by SMS, image or mail, and the client's events, are written to the
// console.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using clojure.lang;

namespace GameServer
{
    /// <summary>An account: its password, bound phone and mail, and its third-party accounts by provider.</summary>
    public sealed class Account
    {
        public string Password;
        public string Phone;
        public string Mail;
        public readonly Dictionary<string, string> Third = new Dictionary<string, string>();
        public bool DeletionRequested;
    }

    public static partial class Server
    {
        /// <summary>The hosts these services answer for, and the path prefix each is mapped to on this server.</summary>
        public static readonly Dictionary<string, string> AccountHosts = new Dictionary<string, string>
        {
            ["auth.platform-host.example"] = "/auth",
            ["prop.platform-host.example"] = "/prop",
            ["sse.events.example"] = "/sse-events",
            ["app.events.example"] = "/app-events",
            ["report1.platform-host.example"] = "/report",
        };

        /// <summary>The accounts by user name; a user who signs in gets an empty one.</summary>
        public static readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>
        {
            ["player1"] = new Account { Password = "123456", Phone = "13800000000", Mail = "player1@mail.example" },
        };

        /// <summary>The image codes by key and the SMS codes by phone number, until used.</summary>
        public static readonly Dictionary<string, string> ImageCodes = new Dictionary<string, string>();
        public static readonly Dictionary<string, string> SmsCodes = new Dictionary<string, string>();

        /// <summary>The events clients sent: the user and the event (EDN).</summary>
        public static readonly ConcurrentQueue<(string user, object evt)> ClientEvents = new ConcurrentQueue<(string, object)>();

        /// <summary>The state each event query answers, by query name and user (JSON); none is an empty reply.</summary>
        public static readonly Dictionary<(string query, string user), string> EventQueries = new Dictionary<(string, string), string>();

        /// <summary>The props and seeds the property server has, by :prop/id and :seed/id.</summary>
        public static readonly Dictionary<object, IPersistentMap> Props = new Dictionary<object, IPersistentMap>();

        /// <summary>The network reports received.</summary>
        public static readonly List<string> NetworkReports = new List<string>();

        /// <summary>The comm settings the event stream gives each client when it opens.</summary>
        const string DynamicConfigEvent = "{:event/when-received [{:db/update {:dynamic-config {:comm {:event-protocol \"sse\"}}}}]}";

        static readonly Dictionary<string, List<Stream>> appStreams = new Dictionary<string, List<Stream>>();
        static readonly Random random = new Random();
        static Timer appHeartbeat;

        /// <summary>The opened app event streams, counted.</summary>
        public static int AppStreamsOpened;

        /// <summary>Sends an event (EDN) on the user's app event streams.</summary>
        public static void PushAppEvent(string user, string edn)
        {
            lock (gate) WriteApp(user, "data: " + edn.Replace("\n", "\ndata: ") + "\n\n");
        }

        /// <summary>Closes every open app event stream, as a dropped connection does.</summary>
        public static void DropAppEventStreams()
        {
            lock (gate)
            {
                foreach (var s in appStreams.Values.SelectMany(l => l)) s.Dispose();
                appStreams.Clear();
            }
        }

        static bool HandleAccounts(HttpListenerContext ctx)
        {
            var path = ctx.Request.Url.AbsolutePath;
            var prefix = AccountHosts.Values.FirstOrDefault(p => path.StartsWith(p + "/"));
            if (prefix == null) return false;
            var rest = path.Substring(prefix.Length + 1);
            var body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            var auth = ctx.Request.Headers["authorization"] ?? "";
            string user;
            lock (gate) users.TryGetValue(auth.StartsWith("Bearer ") ? auth.Substring(7) : "", out user);
            lock (gate)
            {
                switch (prefix)
                {
                    case "/auth": AuthServer(ctx, rest, body, user); break;
                    case "/prop": PropServer(ctx, body, user); break;
                    case "/sse-events": OpenAppStream(ctx, Uri.UnescapeDataString(rest.Replace('+', ' ')), user); break;
                    case "/app-events": AppEvents(ctx, rest, body, user); break;
                    default:
                        NetworkReports.Add(body);
                        Json(ctx, 200, new { });
                        break;
                }
            }
            return true;
        }

        static Account AccountOf(string user)
        {
            if (!Accounts.TryGetValue(user, out var account)) Accounts[user] = account = new Account();
            return account;
        }

        static void AuthServer(HttpListenerContext ctx, string op, string body, string user)
        {
            var q = ctx.Request.QueryString;
            switch (op)
            {
                case "image-code":
                    var code = ImageCodes[q["key"]] = random.Next(10000).ToString("D4");
                    Console.WriteLine($"image code {q["key"]}: {code}");
                    Bytes(ctx, 200, "image/png", CodeImage(code));
                    return;
                case "nornerio-info":
                    if (!TakeImageCode(q["image-key"], q["image-code"])) Json(ctx, 200, new { bound = false, message = "图片验证码错误" });
                    else if (!Accounts.TryGetValue(q["username"] ?? "", out var account)) Json(ctx, 200, new { bound = false, message = "账号不存在" });
                    else Json(ctx, 200, BindReply(q["username"], null, null, account.Phone));
                    return;
                case "send-reset-mail":
                    var owner = Accounts.FirstOrDefault(a => a.Value.Mail != null && a.Value.Mail == q["mail"]).Key;
                    if (!TakeImageCode(q["image-key"], q["image-code"])) Json(ctx, 200, new { bound = false, message = "图片验证码错误" });
                    else if (owner == null) Json(ctx, 200, new { bound = false, message = "该邮箱未绑定账号" });
                    else
                    {
                        Console.WriteLine($"mail to {q["mail"]}: the link that resets the password of {owner}");
                        Json(ctx, 200, new { bound = true, username = owner });
                    }
                    return;
                case "send-phone-token":
                    var sms = SmsCodes[q["phone-number"]] = random.Next(1000000).ToString("D6");
                    Console.WriteLine($"SMS to {q["phone-number"]}: {sms}");
                    Json(ctx, 200, new { });
                    return;
                case "phone-token":
                    var form = ParseForm(body);
                    var phone = form.GetValueOrDefault("phone-number");
                    var holder = Accounts.FirstOrDefault(a => phone != null && a.Value.Phone == phone).Key;
                    if (phone == null || !SmsCodes.TryGetValue(phone, out var sent) || sent != form.GetValueOrDefault("code") || holder == null)
                    {
                        Text(ctx, 401, "验证码错误");
                        return;
                    }
                    SmsCodes.Remove(phone);
                    var token = Guid.NewGuid().ToString("N");
                    users[token] = holder;
                    Text(ctx, 200, token);
                    return;
            }
            if (user == null)
            {
                Json(ctx, 401, new { message = "unauthorized" });
                return;
            }
            var self = AccountOf(user);
            switch (op)
            {
                case "reset-password":
                    self.Password = JsonDocument.Parse(body).RootElement.GetProperty("password").GetString();
                    Console.WriteLine($"password of {user} reset");
                    Json(ctx, 200, new { });
                    return;
                case "third-info":
                    var provider = q["provider"];
                    if (q["username"] != user) Json(ctx, 403, new { message = "not your account" });
                    else Json(ctx, 200, self.Third.TryGetValue(provider, out var bound)
                        ? BindReply(user, provider, bound, self.Phone)
                        : new Dictionary<string, object> { ["bound"] = false, ["username"] = user, ["provider"] = provider });
                    return;
                case "bind":
                {
                    var (third, account) = ThirdAccount(body);
                    var other = Accounts.FirstOrDefault(a => a.Key != user && a.Value.Third.TryGetValue(third, out var id) && id == account).Key;
                    if (other != null)
                    {
                        Json(ctx, 200, new { bound = false, message = "该账号已绑定其他用户" });
                        return;
                    }
                    self.Third[third] = account;
                    if (third == "phone") self.Phone = account;
                    Json(ctx, 200, BindReply(user, third, account, self.Phone));
                    return;
                }
                case "unbind":
                {
                    var (third, account) = ThirdAccount(body);
                    if (!self.Third.TryGetValue(third, out var id) || id != account)
                    {
                        Json(ctx, 200, new Dictionary<string, object> { ["result"] = false, ["error-type"] = "not-bound", ["message"] = "未绑定该账号" });
                        return;
                    }
                    self.Third.Remove(third);
                    if (third == "phone") self.Phone = null;
                    Json(ctx, 200, new { result = true });
                    return;
                }
                default:
                    Json(ctx, 404, new { message = "not found" });
                    return;
            }
        }

        /// <summary>The provider and the provider's account of a bind request: its code is "provider:account:nonce".</summary>
        static (string provider, string account) ThirdAccount(string body)
        {
            var request = JsonDocument.Parse(body).RootElement;
            var parts = request.GetProperty("code").GetString().Split(':');
            if (parts.Length != 3 || parts[0] != request.GetProperty("provider").GetString())
                throw new InvalidOperationException("not an authorization code of the provider");
            return (parts[0], parts[1]);
        }

        static Dictionary<string, object> BindReply(string user, string provider, string openid, string phone)
        {
            var reply = new Dictionary<string, object> { ["bound"] = true, ["username"] = user };
            if (provider != null) reply["provider"] = provider;
            if (openid != null) reply["openid"] = openid;
            if (phone != null) reply["phone"] = new { number = phone };
            return reply;
        }

        static bool TakeImageCode(string key, string code) =>
            key != null && ImageCodes.TryGetValue(key, out var expected) && expected == code && ImageCodes.Remove(key);

        static Dictionary<string, string> ParseForm(string body) =>
            body.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
                .ToDictionary(p => Uri.UnescapeDataString(p[0]), p => p.Length > 1 ? Uri.UnescapeDataString(p[1]) : "");

        static void OpenAppStream(HttpListenerContext ctx, string streamUser, string user)
        {
            if (user == null || user != streamUser)
            {
                Json(ctx, 401, new { message = "unauthorized" });
                return;
            }
            ctx.Response.StatusCode = 200;
            ctx.Response.ContentType = "text/event-stream";
            ctx.Response.SendChunked = true;
            if (!appStreams.TryGetValue(user, out var open)) appStreams[user] = open = new List<Stream>();
            open.Add(ctx.Response.OutputStream);
            AppStreamsOpened++;
            appHeartbeat ??= new Timer(_ => { lock (gate) foreach (var u in appStreams.Keys.ToList()) WriteApp(u, ":\n\n"); }, null, 3000, 3000);
            WriteApp(user, ":open\n\ndata: " + DynamicConfigEvent + "\n\n");
        }

        static void WriteApp(string user, string text) => Write(appStreams, user, text);

        static void AppEvents(HttpListenerContext ctx, string op, string body, string user)
        {
            if (user == null)
            {
                Json(ctx, 401, new { message = "unauthorized" });
                return;
            }
            if (op == "client-events")
            {
                var evt = Edn(body);
                ClientEvents.Enqueue((user, evt));
                Console.WriteLine($"client event from {user}: {body}");
                if (Equals(RT.get(evt, K("type")), Keyword.intern("action", "delete-account"))) AccountOf(user).DeletionRequested = true;
                Json(ctx, 200, new { });
                return;
            }
            var parts = op.Split('/', 2);
            var who = parts.Length > 1 ? WebUtility.UrlDecode(parts[1]) : "";
            if (parts[0] == "player-location")
            {
                var game = games.Values.FirstOrDefault(g => g.Seats.Contains(who) && !Ended(g));
                Text(ctx, 200, game == null ? "" : JsonSerializer.Serialize(new { game = game.GameType.Name, server = game.FieldId }));
                return;
            }
            Text(ctx, 200, EventQueries.TryGetValue((parts[0], who), out var state) ? state : "");
        }

        /// <summary>The pull API of the property server: a prop or seed by its lookup ref, and the use of a prop.</summary>
        static void PropServer(HttpListenerContext ctx, string body, string user)
        {
            if (user == null)
            {
                Reply(ctx, 401, "{:errorTip \"请先登录\"}");
                return;
            }
            var request = Edn(body);
            var op = (Keyword)RT.get(request, Keyword.intern("op", "name"));
            var key = op.Name == "entity-by-id" ? RT.nth(RT.get(request, Keyword.intern("entity", "id")), 1) : RT.get(request, Keyword.intern("prop", "id"));
            if (key == null || !Props.TryGetValue(key, out var entity))
            {
                Reply(ctx, 404, "{:errorTip \"道具不存在\"}");
                return;
            }
            if (op.Name == "use") Props[key] = entity = (IPersistentMap)entity.assoc(Keyword.intern("prop", "used-at"), DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            Reply(ctx, 200, RT.printString(entity));
        }

        static void Json(HttpListenerContext ctx, int status, object value) =>
            Bytes(ctx, status, "application/json", Encoding.UTF8.GetBytes(JsonSerializer.Serialize(value)));

        static void Text(HttpListenerContext ctx, int status, string text) =>
            Bytes(ctx, status, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text));

        static void Bytes(HttpListenerContext ctx, int status, string contentType, byte[] bytes)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType;
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        /// <summary>The digits of the code drawn in a 3x5 font, four pixels a dot, as a grey PNG.</summary>
        static byte[] CodeImage(string code)
        {
            string[] font = { "111101101101111", "010110010010111", "111001111100111", "111001111001111", "101101111001001",
                "111100111001111", "111100111101111", "111001001001001", "111101111101111", "111101111001111" };
            const int dot = 4;
            int width = code.Length * 4 * dot, height = 7 * dot;
            var raw = new MemoryStream();
            for (var y = 0; y < height; y++)
            {
                raw.WriteByte(0);
                for (var x = 0; x < width; x++)
                {
                    int cx = x / dot % 4, cy = y / dot - 1;
                    var on = cx < 3 && cy >= 0 && cy < 5 && font[code[x / dot / 4] - '0'][cy * 3 + cx] == '1';
                    raw.WriteByte(on ? (byte)0 : (byte)255);
                }
            }
            var idat = new MemoryStream();
            using (var z = new ZLibStream(idat, CompressionLevel.Optimal, true)) raw.WriteTo(z);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(0), width);
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", idat.ToArray());
            Chunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            var typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            var length = new byte[4];
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(length, data.Length);
            png.Write(length);
            png.Write(typed);
            var crc = new byte[4];
            System.Buffers.Binary.BinaryPrimitives.WriteUInt32BigEndian(crc, Crc32(typed));
            png.Write(crc);
        }

        static uint Crc32(byte[] data)
        {
            var crc = 0xFFFFFFFFu;
            foreach (var b in data)
            {
                crc ^= b;
                for (var k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            return ~crc;
        }
    }
}
