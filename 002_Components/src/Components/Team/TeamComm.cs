/*
 * Static client for the team service. Each public call builds an EDN pull payload that names a
 * server operation, the fields to return and keyword pairs for its arguments; ednReqJsonResp then
 * posts it to the base URL and parses the reply as JSON into the typed result. Two static values
 * carry state between calls: the caller's own team name, filled from a GetTeam request sent with
 * an empty name, and the team config cached after GetTeamConfig first succeeds.
 * CreateTeamNeedWuxing and SelfHasTeam read these caches, so their values depend on those requests
 * having run.
 */
using UniRx;
using Components.Parsers.EDN;
using Nornerio.Bamboo.EDN;
using Nornerio.Protocol.HTTP;
using System;
using UnityEngine;
using Components.Parsers.Json;
using System.Linq;
using Nornerio.CoreData.Pattern.Extends;
using GameBase.Http;
using static Robertluo.Edn;

namespace Components.Team
{
    public class TeamComm
    {
        /// <summary>
        /// Until the config has been cached this reports 1000000; afterwards it reports the
        /// config's NeedMoneyCreateTeam.
        /// </summary>
        public static int CreateTeamNeedWuxing => s_cacheConfig == null ? 1000000 : s_cacheConfig.NeedMoneyCreateTeam;

        public static bool SelfHasTeam => !string.IsNullOrEmpty(SelfTeamName);

        /// <summary>
        /// Set only by the own-team request in GetTeam; it is null while that request is in flight,
        /// and stays null when it fails or returns no TeamInfo.
        /// </summary>
        static string selfTeamName;
        public static string SelfTeamName => selfTeamName;
        public static string SelfUserName => Common.AppController.Instance.getUserLoginInfo().userName;

        public static IObservable<Team> GetTeamInfo(string teamName)
        {
            // Asks for team-info and need-pretige only, so both list row counts are passed as 0.
            var pulls = new string[]{
                "team/team-info",
                "team/need-pretige"
            };
            return GetTeam(teamName, pulls, 0, 0);
        }

        public static IObservable<Team> GetTeamMemberList(string teamName, int maxMemberCount)
        {
            var pulls = new string[] {
                "team/team-member-list",
            };
            return GetTeam(teamName, pulls, maxMemberCount, 0);
        }

        public static IObservable<Team> GetTeamLogList(string teamName, int maxLogCount)
        {
            var pulls = new string[] {
                "team/team-log-list",
            };
            return GetTeam(teamName, pulls, 0, maxLogCount);
        }

        /// <summary>
        /// Shared by the three team getters: pulls picks the fields, and the member and log lists
        /// are always requested from page 0 with the given row counts.
        /// </summary>
        static IObservable<Team> GetTeam(string teamName, string[] pulls, int maxMemberCount, int maxLogCount)
        {
            // Every caller-supplied string in this class goes through ConvertStringToEscapeLiteral
            // before it is placed in an EDN string value.
            teamName = EdnStringConverter.ConvertStringToEscapeLiteral(teamName);
            var obs = ednReqJsonResp<Team>(
                Pull.Payload.Create("team/team-info",
                    pulls.KwVector(),
                    new Pair(Kw("team-member", "start-page"), NewEInteger(0)),
                    new Pair(Kw("team-member", "rows"), NewEInteger(maxMemberCount)),
                    new Pair(Kw("team-logs", "start-page"), NewEInteger(0)),
                    new Pair(Kw("team-logs", "rows"), NewEInteger(maxLogCount)),
                    string.IsNullOrEmpty(teamName) ? null : new Pair(Kw("team", "name"), NewEString(teamName))
                    ), longTimeoutOption
                );
            // With an empty name, the team/name pair is passed as null and the reply is taken as
            // the caller's own team. The name is cleared first and then set from
            // TeamInfo.TeamName; a failure is logged and the name stays null.
            if (string.IsNullOrEmpty(teamName))
            {
                selfTeamName = null;
                // Share lets the name-capturing subscription below and the caller's subscription
                // use one shared source subscription while both are attached.
                obs = obs.Share();
                obs.Where(t => t != null && t.TeamInfo != null).Select(t => t.TeamInfo.TeamName)
                    .Subscribe(n => selfTeamName = n, err =>
                DebugWrapper.LogExceptionWithExtraMessage(err, "获取公会信息失败")
                    );
            }
            return obs;
        }

        static TeamConfig s_cacheConfig;

        public static IObservable<TeamConfig> GetTeamConfig()
        {
            // A cached config returns at once without a request; callers arriving before the first
            // reply each build their own request observable.
            if (s_cacheConfig != null)
            {
                return Observable.Return(s_cacheConfig);
            }
            // The reply wraps the config under team/config, which TeamConfigResp maps and Select
            // unwraps.
            var configObs = ednReqJsonResp<TeamConfigResp>(
                Pull.Payload.Create("team/config", new string[] { "team/config" }.KwVector()),
                longTimeoutOption
                ).Select(resp => resp.Config).Share();
            // This subscription fills the cache on success and logs on failure; an error leaves
            // the cache null, so a later call asks again.
            configObs.Subscribe(resp => s_cacheConfig = resp, exp =>
                DebugWrapper.LogExceptionWithExtraMessage(exp, "获取公会配置失败")
                );
            return configObs;
        }

        public static IObservable<TeamBaseResp> AskJoinTeam(string teamName, string reqContent = "")
        {
            teamName = EdnStringConverter.ConvertStringToEscapeLiteral(teamName);
            reqContent = EdnStringConverter.ConvertStringToEscapeLiteral(reqContent);
            // The pull asks only for succ?, which TeamBaseResp maps to Succ; the request text,
            // empty by default, goes under team/content.
            return ednReqJsonResp<TeamBaseResp>(
                Pull.Payload.Create("team/ask-join-team",
                    eVecIsSucc,
                    new Pair(ednTeamName, NewEString(teamName)),
                    new Pair(Kw("team", "content"), NewEString(reqContent))
                    ), shortTimeoutOption
                );
        }

        public static IObservable<AskJoinTeamList> GetJoinTeamRequests(string teamName, int maxCount)
        {
            teamName = EdnStringConverter.ConvertStringToEscapeLiteral(teamName);
            // Join requests are paged under the ask-join namespace, from page 0 with maxCount
            // rows.
            return ednReqJsonResp<AskJoinTeamList>(
                Pull.Payload.Create("team/ask-join-team-list",
                    new string[] { "team/ask-join-team-list" }.KwVector(),
                    new Pair(Kw("ask-join", "start-page"), NewEInteger(0)),
                    new Pair(Kw("ask-join", "rows"), NewEInteger(maxCount)),
                    new Pair(ednTeamName, NewEString(teamName))
                    ), longTimeoutOption
                );
        }

        public static IObservable<TeamLeaderboard> GetTeamLeaderboard(int maxCount)
        {
            // The leaderboard uses query/page and query/rows rather than the start-page keys the
            // other lists use.
            return ednReqJsonResp<TeamLeaderboard>(
                Pull.Payload.Create("team/team-list",
                    new string[] { "team/team-list" }.KwVector(),
                    new Pair(Kw("query", "page"), NewEInteger(0)),
                    new Pair(Kw("query", "rows"), NewEInteger(maxCount))
                    ), longTimeoutOption
                );
        }

        public static IObservable<TeamBaseResp> RespJoinTeamRequest(string teamName, int reqId, string reqUserName, bool accept)
        {
            teamName = EdnStringConverter.ConvertStringToEscapeLiteral(teamName);
            reqUserName = EdnStringConverter.ConvertStringToEscapeLiteral(reqUserName);

            // accept is sent as ask-join/accept? alongside the request id and the member name.
            return ednReqJsonResp<TeamBaseResp>(
                Pull.Payload.Create("team/approve-join-team",
                    eVecIsSucc,
                        new Pair(ednTeamName, NewEString(teamName)),
                        new Pair(Kw("ask-join", "id"), NewEInteger(reqId)),
                        new Pair(Kw("ask-join", "member-name"), NewEString(reqUserName)),
                        new Pair(Kw("ask-join", "accept?"), NewEBool(accept))
                    ), shortTimeoutOption
                );
        }

        /// <summary>
        ///team/del-team-member → 请求踢出战队成员
        ///	参数:team/name 战队名 team/member-name 被踢出成员昵称
        /// </summary>
        public static IObservable<TeamBaseResp> KickoutTeamMember(string teamName, string userName)
        {
            teamName = EdnStringConverter.ConvertStringToEscapeLiteral(teamName);
            userName = EdnStringConverter.ConvertStringToEscapeLiteral(userName);
            return ednReqJsonResp<TeamBaseResp>(
                Pull.Payload.Create("team/del-team-member",
                    eVecIsSucc,
                    new Pair(ednTeamName, NewEString(teamName)),
                    new Pair(Kw("team", "member-name"), NewEString(userName))
                    ), shortTimeoutOption);
        }

        /// <summary>
        ///team/create-team → 创建战队
        ///	参数:team/name战队名 team/description 描述
        ///	@return succ? true/false
        /// </summary>
        public static IObservable<TeamBaseResp> CreateTeam(string teamName, string description)
        {
            teamName = EdnStringConverter.ConvertStringToEscapeLiteral(teamName);
            description = EdnStringConverter.ConvertStringToEscapeLiteral(description);
            return ednReqJsonResp<TeamBaseResp>(
                Pull.Payload.Create("team/create-team",
                    eVecIsSucc,
                    new Pair(ednTeamName, NewEString(teamName)),
                    new Pair(Kw("team", "description"), NewEString(description))
                    ), longTimeoutOption);
        }

        /// <summary>
        ///退出战队(将自己从战队中踢出)
        ///	参数:战队名
        ///	@return succ? true/false
        /// </summary>
        public static IObservable<TeamBaseResp> ExitTeam(string teamName)
        {
            // Leaving reuses the kick operation with the logged-in user's name; escaping happens
            // inside KickoutTeamMember.
            return KickoutTeamMember(teamName, SelfUserName);
        }

        /// <summary>
        ///team/change-team-description → 更改战队描述
        ///	参数:team/name战队名 team/description 描述
        ///	@return succ? true/false
        /// </summary>
        public static IObservable<TeamBaseResp> SetTeamDescription(string teamName, string description)
        {
            teamName = EdnStringConverter.ConvertStringToEscapeLiteral(teamName);
            description = EdnStringConverter.ConvertStringToEscapeLiteral(description);
            return ednReqJsonResp<TeamBaseResp>(
                Pull.Payload.Create("team/change-team-description",
                    eVecIsSucc,
                    new Pair(ednTeamName, NewEString(teamName)),
                    new Pair(Kw("team", "description"), NewEString(description))
                    ), longTimeoutOption);
        }

        /// <summary>
        ///team/change-team-board → 更改战队公告
        ///	参数:team/name战队名 team/board公告
        ///	@return succ? true/false
        /// </summary>
        public static IObservable<TeamBaseResp> SetTeamBoard(string teamName, string description)
        {
            teamName = EdnStringConverter.ConvertStringToEscapeLiteral(teamName);
            description = EdnStringConverter.ConvertStringToEscapeLiteral(description);
            // The text parameter is named description here but is sent as team/board.
            return ednReqJsonResp<TeamBaseResp>(
                Pull.Payload.Create("team/change-team-board",
                    eVecIsSucc,
                    new Pair(ednTeamName, NewEString(teamName)),
                    new Pair(Kw("team", "board"), NewEString(description))
                    ), longTimeoutOption);
        }

        const string csBaseUrl = "https://guild-service.example/api/";

        /// <summary>
        /// Both options use 2 s for the first span; the long one allows 10 s for the second and the
        /// short one 5 s. Join, approve and kick calls use the short option, while queries, create
        /// and text edits use the long one.
        /// </summary>
        static Nornerio.Protocol.HTTP.HttpTimeoutOption longTimeoutOption = new Nornerio.Protocol.HTTP.HttpTimeoutOption(TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(10));
        static Nornerio.Protocol.HTTP.HttpTimeoutOption shortTimeoutOption = new Nornerio.Protocol.HTTP.HttpTimeoutOption(TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(5));
        /// <summary>
        /// Pull vector asking for just the succ? field, used by every call that returns
        /// TeamBaseResp.
        /// </summary>
        static readonly Robertluo.Edn eVecIsSucc = EdnHelper.KwVector("succ?");
        static readonly Robertluo.Edn ednTeamName = Kw("team", "name");

        /// <summary>
        /// Posts the EDN body to csBaseUrl with the given timeouts and maps each response through
        /// JsonSmartParser.Parse into T.
        /// </summary>
        static IObservable<T> ednReqJsonResp<T>(string body, Nornerio.Protocol.HTTP.HttpTimeoutOption timeoutOption)
        {
            return RootTokenComm.PostEdnRequest(csBaseUrl, body, false, timeoutOption, false).Select(JsonSmartParser.Parse<T>);
        }
    }
}
