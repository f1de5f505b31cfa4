using System.IO;
using UnityEngine;

namespace GameBase
{
    /// <summary>
    /// Where the app keeps its files: folders under the persistent data path.
    /// </summary>
    public static class CacheHelper
    {
        /// <summary>The path of the file name in folder, the folder made when missing.</summary>
        public static string GetFullPath(string name, string folder)
        {
            var dir = Path.Combine(Application.persistentDataPath, folder);
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }
    }
}
