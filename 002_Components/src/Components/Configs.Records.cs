using System.Collections.Generic;
using Common.GameConfig;
using UnityEngine;

namespace Components
{
    /// <summary>
    /// The app's fixed configuration: its version and each game's names, version and record thresholds. Partial:
    /// each part adds what it reads beside this.
    /// </summary>
    public static partial class Configs
    {
        /// <summary>The games the app plays, by their sign.</summary>
        static readonly Dictionary<string, GameConfigInfo> s_games = new Dictionary<string, GameConfigInfo>
        {
            ["3DGD"] = new GameConfigInfo { GameName = "掼蛋", ShortGameName = "掼蛋", Version = "1.0", RecordBigWinThreshold = 50 },
            ["3DCDD"] = new GameConfigInfo { GameName = "锄大地", ShortGameName = "锄大地", Version = "1.0", RecordBigWinThreshold = 50 },
        };

        public static string AppVersion => Application.version;

        /// <summary>The game's configuration, or null for a sign the app does not know.</summary>
        public static GameConfigInfo GetGameConfig(string gameSign) =>
            gameSign != null && s_games.TryGetValue(gameSign, out var config) ? config : null;

        /// <summary>How many times the stake a record's score must reach to count as a big win; 50 for a game
        /// the app does not know.</summary>
        public static long GetRecordBigWinThreshold(string gameSign) => GetGameConfig(gameSign)?.RecordBigWinThreshold ?? 50;
    }
}
