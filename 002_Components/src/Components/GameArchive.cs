namespace Components
{
    /// <summary>
    /// What the app was built as (App.gameArchive).
    /// </summary>
    public class GameArchive
    {
        /// <summary>The channel the app is delivered through; this build has the one.</summary>
        public string GameChannelInfo => "default";
    }
}
