using System.IO;
using UnityEngine;

namespace GameBase
{
    /// <summary>The app's files under its data folder.</summary>
    public static class CacheHelper
    {
        /// <summary>The path of the file in the folder of the app's data (made if missing).</summary>
        public static string GetFullPath(string fileName, string folder)
        {
            var dir = Path.Combine(Application.persistentDataPath, folder);
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, fileName);
        }
    }
}
