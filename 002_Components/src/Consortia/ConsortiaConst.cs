/*
 * Holds the length limits, list sizes and Chinese user messages for the guild feature. The two URL
 * properties are not constants: each read looks the value up in the game config held by
 * App.database.
 */
using Components;

namespace Consortia
{
    public class ConsortiaConst
    {
        /// <summary>
        /// The TEAM_NAME_TOO_LONG message describes this limit to the user, so change the two
        /// together.
        /// </summary>
        public const int TEAM_NAME_LIMIT = 12; // 公会名字最长长度
        public const int IN_NOTICE_LIMIT = 80; // 会内广播最长长度
        public const int OUT_NOTICE_LIMIT = 40; // 会外广播最长长度

        public const string NOT_EXIST = "该公会不存在！";
        public const string GET_TEAM_ERROR = "拉取公会信息失败！";
        public const string ASK_JOIN_TEAM_SUCC = "申请成功！";
        public const string ASK_JOIN_TEAM_ERROR = "申请失败！";
        public const string CREATE_TEAM_ERROR = "创建公会失败！";
        public const string GET_TEAM_MEMBER_LIST_ERROR = "拉取成员列表信息失败！";
        public const string GET_TEAM_LOG_LIST_ERROR = "拉取公会日志失败！";
        public const string GET_JOIN_TEAM_REQUESTS_ERROR = "拉取申请列表信息失败！";
        public const string EXIT_TEAM_ERROR = "退出公会失败";
        public const string GET_TEAM_LEADER_BOARD_ERROR = "获取公会列表失败！";

        public const string IS_GETTING_DATA = "正在获取数据,请稍候...";
        public const string IS_DOING = "正在处理,请稍候...";
        public const string TEAM_NAME_TOO_LONG = "公会名须少于6个汉字或12个英文字母、数字";
        public const string RETURN_GAME = "返回游戏";

        /// <summary>
        /// Sets how many guilds are pulled for the guild list and the best-rank history.
        /// </summary>
        public const int TEAM_RANK_AMOUNT = 30; // // 拉取公会列表及历史最高排名
        public const int JOIN_TEAM_REQUESTS_AMOUNT = 100; // 拉取申请列表数量
        public const int CONSORTIA_LOG_AMOUNT = 100; // 公会日志记录保留条数
        public const int TEAM_MEMBER_AMOUNT = 100; // 最大成员数量

        public const string NAME_NOTICE_CANT_EMPTY = "公会名及公告内容不能为空";
        public const string CONTENT_CANT_EMPTY = "内容不能为空";

        /// <summary>
        /// Evaluated on every access, so it returns whatever the currently loaded game config
        /// holds, not a value captured at startup.
        /// </summary>
        public static string HELP_URL
        {
            get { return App.database.gameConfig.App.SubConfig.teamHelpUrl; }
        }

        public static string AGREEMENT_URL
        {
            get { return App.database.gameConfig.App.SubConfig.teamAgreementUrl; }
        }
    }
}
