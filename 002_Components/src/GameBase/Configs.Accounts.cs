using UnityEngine;

namespace GameBase
{
    /// <summary>
    /// The app's built-in settings. Partial: each part adds the settings it reads.
    /// </summary>
    public static partial class Configs
    {
        public static string AppVersion => Application.version;
    }
}
