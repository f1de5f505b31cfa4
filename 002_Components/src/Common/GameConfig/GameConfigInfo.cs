/*
 * Holds one game's configuration values as plain public fields with no behaviour.
 */
namespace Common.GameConfig
{
    /// <summary>One game's configuration (Components.Configs.GetGameConfig).</summary>
    public class GameConfigInfo
    {
        public string GameName;
        public string ShortGameName;
        public string Version;
        public long RecordBigWinThreshold;
    }
}
