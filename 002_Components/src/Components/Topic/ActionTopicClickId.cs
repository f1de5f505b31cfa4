namespace Components.Topic
{
    /// <summary>The app's actions the analytics report.</summary>
    public static partial class ActionTopic
    {
        /// <summary>The clicks the app reports.</summary>
        public enum ClickId
        {
            ClickGameRecordEntry,
            ClickGameRecordLike,
            ClickGameRecordPlay,
            ClickGameRecordShare,
            ClickGemPropStore,
            ClickMoreGame,
            ClickQuickNextGame,
            ClickSetting,
            ClickSettingBindPhone,
            ClickWuxingPropStore,
        }
    }
}
