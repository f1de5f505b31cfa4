// Stand-in for the guild service (https://guild-service.example/api/, which settings.json maps to this server's
// /guild/ path): the EDN pulls of the client's TeamComm (:op/name :team/...) answered in JSON by the names the
// client binds. It keeps the guilds, their members, logs and join requests; a user is in one guild at most, only
// the leader reviews requests, kicks and edits the notices, and the leader cannot leave. A creation costs its creator
// CreateCost wuxing, taken from the wallet (Server.Wallets); one the wallet cannot pay is refused.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using clojure.lang;

namespace GameServer
{
    public static class Guild
    {
        sealed class Member
        {
            public string Name;
            public long JoinTime;
            public int Prestige;
            public long Money;
        }

        sealed class Request
        {
            public int Id;
            public string Name;
            public string Content;
            public long Time;
        }

        sealed class Team
        {
            public int Id;
            public string Name;
            public string Creator;
            public string Leader;
            public string Description;
            public string Board = "";
            public long CreateDate;
            public int Level = 1;
            public int Prestige;
            public int Money;
            public readonly List<Member> Members = new List<Member>();
            public readonly List<Request> Requests = new List<Request>();
            public readonly List<(int id, string text, long time)> Logs = new List<(int, string, long)>();
        }

        /// <summary>The creation cost, as team/config gives it; more than a new wallet's 1000 wuxing.</summary>
        public const int CreateCost = 1500;

        static readonly object gate = new object();
        static readonly List<Team> teams = new List<Team>();
        static int ids;

        static Keyword K(string ns, string name) => Keyword.intern(ns, name);
        static long Now() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        /// <summary>Forgets every guild.</summary>
        public static void Clear()
        {
            lock (gate) teams.Clear();
        }

        /// <summary>A guild led by leader, with the other members given, as one the leader made.</summary>
        public static void Add(string name, string leader, params string[] members)
        {
            lock (gate)
            {
                var team = Create(name, leader, "");
                foreach (var m in members) Join(team, m);
            }
        }

        /// <summary>The name of the guild the user is in; null when none.</summary>
        public static string TeamOf(string user)
        {
            lock (gate) return Of(user)?.Name;
        }

        /// <summary>The members of the guild.</summary>
        public static string[] MembersOf(string teamName)
        {
            lock (gate) return Find(teamName)?.Members.Select(m => m.Name).ToArray() ?? new string[0];
        }

        /// <summary>The reply to a pull: its status and JSON.</summary>
        public static (int, string) Api(string user, object body)
        {
            lock (gate)
            {
                var op = ((Keyword)RT.get(body, K("op", "name"))).Name;
                string S(string ns, string name) => RT.get(body, K(ns, name)) as string;
                int N(string ns, string name) => RT.intCast(RT.get(body, K(ns, name)) ?? 0L);
                switch (op)
                {
                    case "config":
                        return Json(new Dictionary<string, object> { ["team/config"] = Config() });
                    case "team-info":
                        var name = S("team", "name");
                        return Json(Info(name == null ? Of(user) : Find(name), PullOf(body), N("team-member", "rows"), N("team-logs", "rows")));
                    case "team-list":
                        return Json(new Dictionary<string, object>
                        {
                            ["team/team-list"] = teams.OrderByDescending(t => t.Level).ThenByDescending(t => t.Prestige)
                                .Take(N("query", "rows")).Select(TeamInfo).ToArray()
                        });
                    case "ask-join-team":
                        return Result(AskJoin(user, Find(S("team", "name")), S("team", "content")));
                    case "ask-join-team-list":
                        var asked = Find(S("team", "name"));
                        if (asked == null || asked.Leader != user) return (403, JsonSerializer.Serialize(new { error = "not the leader" }));
                        return Json(new Dictionary<string, object>
                        {
                            ["team/ask-join-team-list"] = asked.Requests.Take(N("ask-join", "rows")).Select(r => new Dictionary<string, object>
                                { ["id"] = r.Id, ["member-name"] = r.Name, ["content"] = r.Content, ["ask-join-time"] = r.Time }).ToArray()
                        });
                    case "approve-join-team":
                        return Result(Approve(user, Find(S("team", "name")), N("ask-join", "id"), S("ask-join", "member-name"),
                            RT.booleanCast(RT.get(body, K("ask-join", "accept?")))));
                    case "del-team-member":
                        return Result(Remove(user, Find(S("team", "name")), S("team", "member-name")));
                    case "create-team":
                        return Result(CreateBy(user, S("team", "name"), S("team", "description")));
                    case "change-team-description":
                        return Result(Edit(user, Find(S("team", "name")), t => t.Description = S("team", "description")));
                    case "change-team-board":
                        return Result(Edit(user, Find(S("team", "name")), t => t.Board = S("team", "board")));
                    default:
                        return (400, JsonSerializer.Serialize(new { error = "unknown op " + op }));
                }
            }
        }

        static Team Find(string name) => name == null ? null : teams.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));

        static Team Of(string user) => teams.FirstOrDefault(t => t.Members.Any(m => m.Name == user));

        static HashSet<string> PullOf(object body) =>
            new HashSet<string>(((System.Collections.IEnumerable)RT.get(body, K("op", "pull")) ?? new object[0]).Cast<Keyword>()
                .Select(k => k.Namespace + "/" + k.Name));

        static Team Create(string name, string leader, string description)
        {
            var team = new Team { Id = ++ids, Name = name, Creator = leader, Leader = leader, Description = description, CreateDate = Now() };
            teams.Add(team);
            Join(team, leader);
            Log(team, leader + " 创建了公会");
            return team;
        }

        static void Join(Team team, string user)
        {
            team.Members.Add(new Member { Name = user, JoinTime = Now() });
            foreach (var t in teams) t.Requests.RemoveAll(r => r.Name == user);
            Log(team, user + " 加入了公会");
        }

        static void Log(Team team, string text) => team.Logs.Add((team.Logs.Count + 1, text, Now()));

        static string CreateBy(string user, string name, string description)
        {
            if (string.IsNullOrEmpty(name)) return "公会名不能为空";
            if (Of(user) != null) return "你已加入公会";
            if (Find(name) != null) return "公会名已存在";
            if (!Server.Charge(user, CreateCost)) return "悟性不足，创建公会需要" + CreateCost + "悟性";
            Create(name, user, description ?? "");
            return null;
        }

        static string AskJoin(string user, Team team, string content)
        {
            if (team == null) return "该公会不存在";
            if (Of(user) != null) return "你已加入公会";
            if (team.Requests.Any(r => r.Name == user)) return "已申请过该公会";
            team.Requests.Add(new Request { Id = ++ids, Name = user, Content = content ?? "", Time = Now() });
            return null;
        }

        static string Approve(string user, Team team, int id, string member, bool accept)
        {
            if (team == null) return "该公会不存在";
            if (team.Leader != user) return "只有会长可以审核";
            var request = team.Requests.FirstOrDefault(r => r.Id == id && r.Name == member);
            if (request == null) return "申请不存在";
            team.Requests.Remove(request);
            if (!accept) return null;
            if (Of(member) != null) return "对方已加入公会";
            Join(team, member);
            return null;
        }

        static string Remove(string user, Team team, string member)
        {
            if (team == null) return "该公会不存在";
            var target = team.Members.FirstOrDefault(m => m.Name == member);
            if (target == null) return "不是公会成员";
            if (member == team.Leader) return "会长不能退出公会";
            if (member != user && team.Leader != user) return "只有会长可以清退成员";
            team.Members.Remove(target);
            Log(team, member == user ? member + " 退出了公会" : member + " 被会长清退");
            return null;
        }

        static string Edit(string user, Team team, Action<Team> edit)
        {
            if (team == null) return "该公会不存在";
            if (team.Leader != user) return "只有会长可以修改公告";
            edit(team);
            Log(team, user + " 修改了公告");
            return null;
        }

        static Dictionary<string, object> Info(Team team, HashSet<string> pull, int memberRows, int logRows)
        {
            var reply = new Dictionary<string, object>();
            if (team == null) return reply;
            if (pull.Contains("team/team-info")) reply["team/team-info"] = TeamInfo(team);
            if (pull.Contains("team/need-pretige")) reply["team/need-pretige"] = 1000 * team.Level;
            if (pull.Contains("team/team-member-list"))
                reply["team/team-member-list"] = team.Members.Take(memberRows).Select(m => new Dictionary<string, object>
                {
                    ["team-name"] = team.Name, ["member-name"] = m.Name, ["prestige"] = m.Prestige, ["rights"] = new int[0],
                    ["join-time"] = m.JoinTime, ["level"] = 1, ["money"] = m.Money,
                }).ToArray();
            if (pull.Contains("team/team-log-list"))
                reply["team/team-log-list"] = team.Logs.AsEnumerable().Reverse().Take(logRows)
                    .Select(l => new Dictionary<string, object> { ["id"] = l.id, ["contents"] = l.text, ["create-time"] = l.time }).ToArray();
            return reply;
        }

        static Dictionary<string, object> TeamInfo(Team t) => new Dictionary<string, object>
        {
            ["create-date"] = t.CreateDate, ["inviter-count"] = 0, ["money"] = t.Money, ["member-count"] = t.Members.Count,
            ["creator"] = t.Creator, ["team-leader"] = t.Leader, ["team-name"] = t.Name, ["level"] = t.Level,
            ["decription"] = t.Description, ["prestige"] = t.Prestige, ["board"] = t.Board, ["id"] = t.Id, ["disabled?"] = false,
        };

        static Dictionary<string, object> Config() => new Dictionary<string, object>
        {
            ["need-money-create-team"] = CreateCost, ["team-member-limit"] = new[] { 20, 30, 40 }, ["max-team-level"] = 3,
            ["need-pretige-of-upgrade"] = new[] { 1000, 2000, 3000 }, ["max-log-count-every-team"] = 100,
        };

        static (int, string) Json(object reply) => (200, JsonSerializer.Serialize(reply));

        /// <summary>{"succ?": true}, or false with the refusal's message.</summary>
        static (int, string) Result(string refusal) =>
            Json(new Dictionary<string, object> { ["succ?"] = refusal == null, ["error-msg"] = refusal });
    }
}
