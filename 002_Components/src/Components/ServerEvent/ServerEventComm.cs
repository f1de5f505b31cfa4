/*
 * Fetches per-user server event state by joining a fixed endpoint name and the URL-escaped user
 * name into a slash-separated path. That path is read either from the local event source or over
 * HTTP against the query host. The generic overload parses the reply text into the requested type,
 * while the location query reads the raw JSON itself and builds a UserActivity from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Components.LocalEventSystem;
using Components.User;
using GameBase;
using GameBase.Http;
using Nornerio.Bamboo.Debug;
using Nornerio.Bamboo.Event;
using Nornerio.Bamboo.IO;
using Nornerio.ClojureTool;
using Nornerio.CoreData.Games;
using Nornerio.CoreData.Hyperlink.Extends.Types;
using Nornerio.CoreData.Pattern.Clojure;
using Nornerio.Protocol;
using Nornerio.Protocol.HTTP.HTTPMT;
using LitJson;
using Servers;
using UniRx;
using HttpRequestExtensions = Nornerio.Protocol.HTTP.HttpRequestExtensions;
using static GameBase.Http.ObservableHttp;
using static Nornerio.ClojureTool.Clj;
using static Nornerio.ClojureTool.ClojureObjectConverter;
using static App;
using Components.ExceptionUtils;
using Components.Parsers.Json;
using Components.ServerEvent.WebSocket;
using Components.User.Extends;

namespace Components.ServerEvent {
    public static class ServerEventComm {
        private const string QueryApiUrl = "https://app.events.example";

        /// <summary>
        /// Queries the path "prop-task/&lt;escaped name&gt;" and parses the reply as a string
        /// through JsonSmartParser; the other task queries differ only in their first path segment.
        /// </summary>
        public static IObservable<string> QueryTask(string userName) {
            return QueryServerEvent<string>(new[] {
                "prop-task",
                WWW.EscapeURL(userName),
            });
        }

        public static IObservable<string> QueryExchangeTask(string userName) {
            return QueryServerEvent<string>(new[] {
                "exchange-state",
                WWW.EscapeURL(userName),
            });
        }

        public static IObservable<string> QueryTeamTask(string userName) {
            return QueryServerEvent<string>(new[] {
                "team-task",
                WWW.EscapeURL(userName),
            });
        }

        /// <summary>
        /// An empty or null reply yields an activity with a null Location and Type left unset. Only
        /// a "game" value that parses case-insensitively to ServerGameType makes the user InGame.
        /// </summary>
        public static IObservable<UserActivity> QueryUserLocation(string userName) {
            return QueryServerEvent(new[] {
                "player-location",
                WWW.EscapeURL(userName),
            }).Select(msg => {
                var user = new UserActivity {
                    UserName = userName,
                    Location = null,
                };
                if (string.IsNullOrEmpty(msg))
                    return user;
                var jsonData = JsonMapper.ToObject(msg);
                if (jsonData.ContainsKey("game") &&
                    Enum.TryParse((string)jsonData["game"], true, out ServerGameType gameType)) {
                    var location = new GameHyperlink {
                        gameType = gameType,
                        serverName = jsonData.ContainsKey("server")
                            ? (string)jsonData["server"]
                            : ""
                    };
                    // Table and expiry details are copied only when the friend game names the same
                    // game and server as the top-level reply; otherwise only the game type and
                    // server name are kept.
                    if (jsonData.ContainsKey("friend-game")) {
                        var friendGame = jsonData["friend-game"];
                        if (friendGame.ContainsKey("game")
                            && friendGame.ContainsKey("server")
                            && friendGame["game"].Equals(jsonData["game"])
                            && friendGame["server"].Equals(jsonData["server"])) {
                            location.serverTable = friendGame.ContainsKey("table")
                                ? JsonSmartParser.Parse<ServerTable>(friendGame["table"].ToJson())
                                : null;
                            // With no "expired-at" the expiry defaults to long.MaxValue.
                            location.expiredAt = friendGame.ContainsKey("expired-at")
                                ? (long)friendGame["expired-at"]
                                : long.MaxValue;
                            location.expiredTip = friendGame.ContainsKey("expired-tip")
                                ? (string)friendGame["expired-tip"]
                                : null;
                        }
                    }

                    user.Location = location;
                    user.Type = UserActivityType.InGame;
                }

                return user;
            }).CatchIgnore();
        }

        private static IObservable<T> QueryServerEvent<T>(IEnumerable<string> queryParams) {
            return QueryServerEvent(queryParams)
                .Select(JsonSmartParser.Parse<T>);
        }

        /// <summary>
        /// A null or empty sequence, or any null or empty segment, throws before any request is
        /// made. For example, ["team-task", "bob"] becomes "team-task/bob". That path is passed
        /// as-is to ExtendEvent.GetEdn when localEvent is set, and otherwise appended to
        /// QueryApiUrl.
        /// </summary>
        private static IObservable<string> QueryServerEvent(IEnumerable<string> queryParams) {
            if (queryParams == null || !queryParams.Any() || queryParams.Any(string.IsNullOrEmpty)
            ) throw new ArgumentException();
            if (localEvent) return ExtendEvent
                .GetEdn(queryParams.Aggregate((a, b) => $"{a}/{b}"));
            return GetJson($"{QueryApiUrl}/{queryParams.Aggregate((a, b) => $"{a}/{b}")}", true);
        }
    }
}
