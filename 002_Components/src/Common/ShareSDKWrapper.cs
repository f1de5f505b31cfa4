using Components;
using Components.UniShare;

namespace Common
{
    /// <summary>The contents the app shares to the social platforms.</summary>
    public static class ShareSDKWrapper
    {
        private const string RecordShareUrl = "https://gamerecord.example/share";

        /// <summary>The share code of a record, as the record manager's search box reads it.</summary>
        private const string RecordCodeFormat = "#NORNERIO#home.replay.play#{0}#";

        /// <summary>The page of an uploaded record, by its id, its player and its game.</summary>
        public static string buildShareRecordUrl(string recordId, string userName, string gameSign) =>
            string.Format("{0}?code={1}&user={2}&game={3}", RecordShareUrl, System.Uri.EscapeDataString(recordId),
                System.Uri.EscapeDataString(userName ?? ""), System.Uri.EscapeDataString(gameSign ?? ""));

        /// <summary>A record's share: its game and score, its share code and its page.</summary>
        public static ShareContent buildShareRecord(string recordId, string userName, string gameSign, long score) =>
            new ShareContent
            {
                title = string.Format("{0}的{1}牌局", userName, Configs.GetGameConfig(gameSign)?.GameName ?? gameSign),
                text = string.Format("{0}{1} " + RecordCodeFormat, score >= 0 ? "+" : "", score, recordId),
                url = buildShareRecordUrl(recordId, userName, gameSign),
            };
    }
}
