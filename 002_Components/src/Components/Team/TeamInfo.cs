/*
 * Data shapes for team records, filled from JSON by matching each field's CommField key. Outer
 * types such as Team, AskJoinTeamList and TeamLeaderboard use "team/..." path keys. Nested records
 * such as TeamInfo, TeamMember and TeamLog use flat keys. Only AskJoinTeamList has its own Parse
 * entry point.
 */
using Nornerio.CoreData.Pattern;
using Components.Parsers.Json;

namespace Components.Team
{
    public class TeamInfo
    {
        [CommField("create-date")] public long CreateDate;
        [CommField("inviter-count")] public int InviterCount;
        [CommField("money")] public int Money;
        [CommField("member-count")] public int MemberCount;
        [CommField("creator")] public string Creator;
        [CommField("team-leader")] public string TeamLeader;
        [CommField("team-name")] public string TeamName;
        [CommField("level")] public int Level;
        /// <summary>
        /// Keys are the literal names looked up in the data, so spellings like this one and
        /// "need-pretige" must stay as written for the fields to fill.
        /// </summary>
        [CommField("decription")] public string Decription;
        [CommField("prestige")] public int Prestige;
        [CommField("board")] public string Board;
        [CommField("id")] public int Id;
        /// <summary>
        /// The key includes the trailing question mark.
        /// </summary>
        [CommField("disabled?")] public bool Disabled;
    }

    public class Team
    {
        [CommField("team/team-info")] public TeamInfo TeamInfo;
        [CommField("team/team-member-list")] public TeamMember[] TeamMemberList;
        [CommField("team/team-log-list")] public TeamLog[] TeamLogList;
        [CommField("team/need-pretige")] public int NeedPretige;
    }

    public class TeamMember
    {
        [CommField("team-name")] public string TeamName;
        [CommField("member-name")] public string MemberName;
        [CommField("prestige")] public int Prestige;
        [CommField("rights")] public int[] Rights;
        [CommField("join-time")] public long JoinTime;
        [CommField("level")] public int Level;
        [CommField("money")] public long Money;
    }

    public class TeamLog
    {
        [CommField("id")]public int Id;
        [CommField("contents")]public string Contents; 
        [CommField("create-time")]public long CreateTime;
    }

    public class AskJoinTeamItem
    {
        [CommField("id")] public int Id;
        [CommField("member-name")] public string MemberName;
        [CommField("content")] public string Content;
        [CommField("ask-join-time")] public long AskJoinTime;
    }
    public class AskJoinTeamList
    {
        [CommField("team/ask-join-team-list")] public AskJoinTeamItem[] AskJoinList;

        /// <summary>
        /// Delegates to the generic JSON parser, which matches the path key of AskJoinList.
        /// </summary>
        public static AskJoinTeamList Parse(string jsonStr)
        {
            return JsonSmartParser.Parse<AskJoinTeamList>(jsonStr);
        }
    }

    public class TeamLeaderboard
    {
        [CommField("team/team-list")] public TeamInfo[] TeamList;
    }
}
