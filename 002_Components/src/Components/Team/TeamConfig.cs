/*
 * Data shapes for the team configuration reply: TeamConfig holds the limits and costs, each bound
 * by its CommField key, and TeamConfigResp wraps it under the team/config key that GetTeamConfig
 * requests and unwraps.
 */
using Nornerio.CoreData.Pattern;
using UnityEngine;

namespace Components.Team
{
    public class TeamConfig
    {
        /// <summary>
        /// The CommField strings, not the C# names, are the keys, so their spellings, such as
        /// pretige and pretiage, must stay exactly as written.
        /// </summary>
        [CommField("team-pay-limit-every-man-every-day")]
        public int TeamPayLimitEveryManEveryDay;

        [CommField("team-member-limit")]
        public int[] TeamMemberLimit;

        [CommField("team-cost-pretige-every-man-every-day")]
        public int[] TeamCostPretigeEveryManEveryDay;

        [CommField("pretiage-in-create-team")]
        public int PretiageInCreateTeam;

        [CommField("team-level-member-limit")]
        public int[] TeamLevelMemberLimit;

        [CommField("inviter-count-in-create-team")]
        public int InviterCountInCreateTeam;

        /// <summary>
        /// Read by TeamComm.CreateTeamNeedWuxing once the config is cached.
        /// </summary>
        [CommField("need-money-create-team")]
        public int NeedMoneyCreateTeam;

        [CommField("min-pretige-limit-of-destroy")]
        public int MinPretigeLimitOfDestroy;

        [CommField("ask-level-of-join-team")]
        public int AskLevelOfJoinTeam;

        [CommField("need-money-every-inviter")]
        public int NeedMoneyEveryInviter;

        [CommField("max-team-level")]
        public int MaxTeamLevel;

        [CommField("team-dynamic-limit")]
        public int[] TeamDynamicLimit;

        [CommField("need-pretige-of-upgrade")]
        public int[] NeedPretigeOfUpgrade;

        [CommField("ask-level-of-create-team")]
        public int AskLevelOfCreateTeam;

        [CommField("max-log-count-every-team")]
        public int MaxLogCountEveryTeam;

        [CommField("limit-per-person")]
        public int[] LimitPerPerson;

        /// <summary>
        /// The only floating-point setting; the rest are int or int[].
        /// </summary>
        [CommField("reserved-pretiage-after-upgrade")]
        public double ReservedPretiageAfterUpgrade;
    }

    public class TeamConfigResp
    {
        [CommField("team/config")]
        public TeamConfig Config;
    }
}
